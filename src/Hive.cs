using System.Collections.Generic;
using UnityEngine;

public class Hive : MonoBehaviour
{
	// The enemies alive: each joins when it is switched on and leaves when switched off or destroyed.
	public List<Enemy> enemies = new List<Enemy>();
}
