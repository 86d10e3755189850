using UnityEngine;

public class UIGameCursor : MonoBehaviour 
{
	public Texture2D _cursor;
	
	Rect mMousePos;
	// Use this for initialization
	
	void Start () 
	{
	}
	
	void Awake()
	{
	}
	// Update is called once per frame
	void Update () 
	{
	}
	
	void OnGUI()
	{
		Vector3 lMousePos = Input.mousePosition;
		
		mMousePos.x = lMousePos.x;
		// Mouse Y counts up from the bottom of the screen, while GUI Y counts down from the top,
		// so the value is flipped. The width and height come from the cursor texture.
		mMousePos.y = Screen.height - lMousePos.y;
		mMousePos.width = _cursor.width;
		mMousePos.height = _cursor.height;
		
		GUI.DrawTexture(mMousePos,_cursor);
	}
}
