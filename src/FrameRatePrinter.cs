/*
 * Draws the current and running-average frame rate on screen. A coroutine samples every 0.2
 * seconds, and OnGUI redraws the label on each call.
 */
using System.Collections;
using UnityEngine;

public class FrameRatePrinter : MonoBehaviour {

	[Header("OnGUI for frame rate")]
	public Color textColor = Color.yellow;
	public int guiFontSize = 50;
	public Vector2 labelPosition;

	string label = string.Empty;
	GUIStyle style = new GUIStyle();

	float curFps;
	float avgFps;
	int calcCount;

	void Awake()
	{
	}

	IEnumerator Start()
	{
		while (true)
		{
			curFps = 1f / Time.deltaTime;
			// Incremental mean over the samples: an average of 60 after 3 samples, plus a new
			// sample of 30, gives (180+30)/4 = 52.5. Each sample uses only the last frame's
			// deltaTime.
			avgFps = (avgFps * calcCount + curFps) / (calcCount + 1);
			++calcCount;
			label = string.Format("Cur: {0:N2}\nAVG:{1:N2}", curFps, avgFps);
			yield return new WaitForSeconds(0.2f);
		}
	}

	void OnGUI() 
	{
		style.fontSize = guiFontSize;
		style.normal.textColor = textColor;

		GUI.Label (new Rect (labelPosition.x, labelPosition.y, 500, 300), label, style);
	}
}
