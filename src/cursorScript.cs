/*
 * Sets cursorTexture as the mouse cursor when the object starts.
 */
using UnityEngine;

public class cursorScript : MonoBehaviour {
	
	public Texture2D cursorTexture;
	
	void Start () {
		Cursor.SetCursor(cursorTexture, Vector2.zero, CursorMode.Auto);
	}
}
