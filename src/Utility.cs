using System;

public static class Utility
{
	// a at t <= 0, b at t >= 1, easing out between.
	public static float easeOut(float a, float b, float t)
	{
		t = Math.Clamp(t, 0f, 1f);
		return a + (b - a) * (1f - (1f - t) * (1f - t));
	}
}
