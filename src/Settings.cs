/*
 * Holds one value, the mouse-look sensitivity, as a public field.
 */
using UnityEngine;

public class Settings : MonoBehaviour
{
	public float mouseLookSensitivity;
}
