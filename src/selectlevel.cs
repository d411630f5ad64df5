using UnityEngine;

// The level data and the level chosen. Index n-1 holds level n.
public class selectlevel : MonoBehaviour {
	public static int[] maxgoods = { 3, 3, 4, 4, 5, 5, 6, 6, 7, 7 };
	public static float[] kkmaxtimearr = { 60, 70, 80, 90, 100, 110, 120, 130, 140, 150 };
	public static int goodscount = maxgoods[0];
	public static float kkmaxtime = kkmaxtimearr[0];
	public static int kkcurrentlevel = 1;
	public static string kklevelname = "LEVEL1";
}
