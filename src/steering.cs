/*
 * Draws a steering-wheel texture with the immediate-mode GUI and lets a mouse drag turn it. The
 * resulting angle in degrees is kept in the static angle field, and it snaps to 0.1 when the
 * button is released.
 */
using UnityEngine;

public class steering : MonoBehaviour {
	public  Texture2D texture;
	public Vector2 size = new Vector2(128, 128);
	private Rect rect;
	private Vector2 pos = new Vector2(0, 0);
	private Vector2 pivot;
	private bool rotating = false;
	private float initialMouseAngle;
	private bool nowLerp = false;
	public static float angle =0;
	private void Start() {
		UpdateSettings();
	}

	private void UpdateSettings() {

		// The transform's localPosition x and y are read as GUI pixel coordinates for the wheel's
		// center.
		pos= new Vector2(transform.localPosition.x, transform.localPosition.y);     //values can be changed in inspector now
		rect = new Rect(pos.x - size.x * 0.5f, pos.y - size.y * 0.5f, size.x, size.y);
		pivot = new Vector2(rect.xMin + rect.width * 0.5f, rect.yMin + rect.height * 0.5f);
	}

	private void OnGUI() {

		if (Application.isEditor)	UpdateSettings(); // for real editor-time feedback

		Vector2 mousePos = Input.mousePosition;
		// Input.mousePosition counts y from the bottom and GUI counts from the top, so y is
		// flipped before testing rect.
		mousePos.y = Screen.height - mousePos.y;

		if (Input.GetMouseButtonDown(0) && rect.Contains(mousePos)) {
			Vector2 relPos = (mousePos - pivot);
			// Subtracting the current angle stops the wheel from jumping when grabbed; dragging
			// from right of the pivot to straight below it turns the wheel 90 degrees.
			initialMouseAngle = Mathf.Atan2(relPos.y, relPos.x) - angle * Mathf.Deg2Rad;
			rotating = true;
		}
		else if (Input.GetMouseButton(0) && rotating) {
			Vector2 relPos = (mousePos - pivot);
			angle = (Mathf.Atan2(relPos.y, relPos.x) - initialMouseAngle) * Mathf.Rad2Deg;
			print("value of angle"+angle);
		}
		else if (Input.GetMouseButtonUp(0)) {
			angle = 0.1f;
			rotating = false;
		}

		var savedMatrix = GUI.matrix;

		GUIUtility.RotateAroundPivot(angle, pivot);
		GUI.DrawTexture(rect, texture);

		// Restoring the matrix keeps later GUI drawing unrotated.
		GUI.matrix = savedMatrix;
	}


	void Update () {
	
	}
}
