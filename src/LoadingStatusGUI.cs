/*
 * Draws loading overlays while content streams in: a bottom-left box with the streaming progress
 * of the last level in the build, and a centred panel for the scene named in statusScene, which
 * SceneManager sets while it waits for that scene. GUI coordinates are scaled so the screen is
 * 1000 units tall, with the origin at its centre.
 */
using UnityEngine;

public class LoadingStatusGUI : MonoBehaviour
{
	public bool showOverallStatus = true;
	
	public bool showSceneStatus = false;
	public Texture2D barTexture = null;
	public string statusScene = null;
	
	public GUISkin skin;
	
	const float _totalBytes = 20661774;
	
	void OnGUI()
	{
		float scale = Screen.height * 0.001f;
        GUI.matrix = Matrix4x4.TRS(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0), Quaternion.identity, new Vector3(scale, scale, 1));
        
		// Left screen edge in those units is -(width/height)*500, so 16:9 gives about -888.9, and
		// y 500 is the bottom edge.
		Vector2 barPosition = new Vector2(-(Screen.width / (float)Screen.height) * 500, 500);
		
		if (skin)
		{
			GUI.skin = skin;
		}
		else
		{
			Debug.Log("GUI skin object missing.");
		}
		
		GUI.depth = -10;
		
		int bytes = Application.streamedBytes;
		// Nothing is drawn until some bytes have been streamed.
		if (bytes > 0)
		{
			if (showOverallStatus)
			{
				float percent = Application.GetStreamProgressForLevel(Application.levelCount - 1) * 100;
				if (percent < 100)
				{
					// One to three dots cycle every second: at 4.2 seconds, 4.2 % 3 = 1.2 gives
					// two dots.
					string loadingMessage = "Loading" + string.Empty.PadRight((int)(Time.timeSinceLevelLoad % 3) + 1, '.');
					
					GUI.Label(new Rect(barPosition.x, barPosition.y - 80, 320, 80), string.Empty, "textArea");
					GUI.Label(new Rect(barPosition.x, barPosition.y - 80, 290, 40), loadingMessage, "LabelLeft");
					
					GUI.Label(new Rect(barPosition.x, barPosition.y - 80, 290, 40), percent.ToString("#,##0") + "%", "LabelRight");
					
					if (barTexture != null)
					{
						float barWidth = 290 * percent * 0.01f;
						GUI.DrawTexture(new Rect(barPosition.x, barPosition.y - 30, barWidth, 10), barTexture);
					}
				}
			}
			
			if (showSceneStatus)
			{
				float percent = Application.GetStreamProgressForLevel(statusScene) * 100;
				if (percent < 100)
				{
					GUI.Label(new Rect(-300, -80, 600, 160), string.Empty, "textArea");
					GUI.Label(new Rect(-300, -80, 600, 160), string.Empty, "textArea");
					GUI.Label(new Rect(-200, -80, 400, 80), "Loading...", "Title");
					
					GUI.Label(new Rect(-300, 10, 600, 40), percent.ToString("#,##0") + "%", "LabelCenter");
					
					if (barTexture != null)
					{
						float barWidth = 570 * percent * 0.01f;
						GUI.DrawTexture(new Rect(-285, 55, barWidth, 10), barTexture);
					}
				}
			}
		}

	}
}
