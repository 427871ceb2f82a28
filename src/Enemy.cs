/*
 * Holds an enemy's stats and keeps it in its hive's list while switched on.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
	public int health;

	public int attackStrength;

	public Hive hive;

	private void OnEnable()
	{
		hive.enemies.Add(this);
	}

	private void OnDisable()
	{
		hive.enemies.Remove(this);
	}
}
