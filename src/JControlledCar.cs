using UnityEngine;

// The player's car. The level it drives is always the one that selectlevel has chosen.
public class JControlledCar : MonoBehaviour {
	public static float timeseconds;
	public static int currentlevel {
		get { return selectlevel.kkcurrentlevel; }
	}
}
