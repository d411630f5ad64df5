using UnityEngine;

public class guiControl {
	public static float ydashval, zval;

	// Sets ydashval and zval so that Screen.width/ydashval and Screen.width/zval are the element's width and
	// height scaled from the reference screen to this one.
	public static void buttoncalculations(float width, float height, float referencewidth, float referenceheight) {
		ydashval = referencewidth / width;
		zval = Screen.width * referenceheight / (height * Screen.height);
	}
}
