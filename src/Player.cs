/*
 * Holds the player's health, seeds, equipped item and ammunition as plain numbers.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
	public int health;

	public int seedCount;

	public int seedType;

	public int equipIndex;

	public int gunMagAmmo;

	public int gunReserveAmmo;

	public int wateringCanAmmo;
}
