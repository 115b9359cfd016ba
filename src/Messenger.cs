/*
 * Keeps one on-screen message: SetMessage restarts the scene Messenger's 5 second countdown,
 * Update spends it by scaled time, and OnGUI draws the shadowed text while any time remains.
 */
using UnityEngine;

public class Messenger : MonoBehaviour
{
	public GUISkin skin;
	
	private string message = string.Empty;
	private float showMessageTimer = 0.0f;
	
	/// <summary>
	/// Shows the text for 5 seconds; without a Messenger in the scene nothing is shown.
	/// </summary>
	public static void SetMessage(string text)
	{
		Messenger messenger = FindObjectOfType(typeof(Messenger)) as Messenger;
		if (messenger != null)
		{
			messenger.message = text;
			messenger.showMessageTimer = 5.0f;
		}
	}
	
	private void Update()
	{
		showMessageTimer -= Time.deltaTime;
	}
	
	private void OnGUI()
	{
		// Units become thousandths of the screen height, centred: at 1080 pixels the scale is
		// 1.08, so the 1000-wide label spans 1080 pixels.
		float scale = Screen.height * 0.001f;
        GUI.matrix = Matrix4x4.TRS(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0), Quaternion.identity, new Vector3(scale, scale, 1));
        
		if (skin)
		{
			GUI.skin = skin;
		}
		else
		{
			Debug.Log("GUI skin object missing.");
		}
		
		GUI.depth = -10;
		
		if (showMessageTimer > 0.0f)
		{
			SCGUIUtility.ShadowLabel(new Rect(-500, -300, 1000, 80), message, "LabelLargeCenter");
		}
	}
}
