/*
 * Counts frames in each Update and, once the summed delta time reaches _UpdateInerval, stores the
 * count as text and starts again. OnGUI then draws that text over a background texture.
 */
using UnityEngine;

public class FPS : MonoBehaviour {


	string mFPSText;
	int mFPS;
	float mElapsedTime;
	public bool _showFPS;
	public float _UpdateInerval = 1f; 
	public Texture2D _bkgnd;

	// Use this for initialization
	void Start () {
		// This overrides any value set in the inspector.
		_showFPS = true;
		mElapsedTime = 0;
		mFPS = 0;
	}
	
	// Update is called once per frame
	void Update () {
		if (_showFPS)
		{
			CalculateFPS();
		}
	}

	private void CalculateFPS()
	{
		mElapsedTime += Time.deltaTime;
		// The count covers the whole interval, so an interval of 2 shows about twice the
		// per-second rate.
		if (mElapsedTime >= _UpdateInerval)
		{
			mElapsedTime = 0;
			mFPSText = mFPS.ToString();
			mFPS = 0;
		}
		else
		{
			mFPS ++;
		}
	}

	// Display Frame rate
	private void OnGUI()
	{
		if (_showFPS)
		{
			Rect bkRect = new Rect(10, 100, 75, 20);
			GUI.DrawTexture(bkRect, _bkgnd);

			Rect rect = new Rect(10, 100, 75, 20); 
			GUI.Label(rect, "FPS : " + mFPSText);
		}
	}
}
