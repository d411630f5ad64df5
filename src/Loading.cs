using UnityEngine;

// The "Loading" scene's script; levelName is the level it goes on to load.
public class Loading : MonoBehaviour {
	public static string levelName;
}
