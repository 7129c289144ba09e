/*
 * Smooths the frame time and, when ShowGui is set, draws it in the top-left corner as milliseconds
 * and frames per second.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour
{
	float deltaTime = 0.0f;

	void Update()
	{
		// A moving average that moves 10% toward each new delta; starting at 0, a 0.016 frame
		// gives 0.0016.
		deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
	}

	void OnGUI()
	{
		if (GameManager.instance.ShowGui)
		{

			int w = Screen.width, h = Screen.height;

			GUIStyle style = new GUIStyle();

			Rect rect = new Rect(0, 0, w, h * 2 / 100);
			style.alignment = TextAnchor.UpperLeft;
			// Integer maths gives one tenth of the screen height, e.g. 108 for 1080.
			style.fontSize = h * 2 / 20;
			style.normal.textColor = new Color(0.0f, 0.0f, 0.5f, 1.0f);
			float msec = deltaTime * 1000.0f;
			float fps = 1.0f / deltaTime;
			string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
			GUI.Label(rect, text, style);
		}
	}
}
