/*
 * Shows a logo and caption for splashTime seconds, then asks SceneManager to load the Title scene.
 * Until then, a completed SceneTransition on the same object is cleared.
 */
using UnityEngine;

public class SplashGUI : MonoBehaviour
{
	public GUISkin skin;
	public Texture2D logo;
	
	public float splashTime = 0.0f;
	private float splashTimer = 0.0f;
	
	public Texture2D backdrop = null;
	
	private bool activating = false;
	private bool activated = false;
	private string errorMsg;
	private bool switchModes = false;
	
	private void Start()
	{
		splashTimer = splashTime;
	}
	
	private void Update()
	{
		SceneTransition transition = GetComponent<SceneTransition>();
		
		splashTimer -= Time.deltaTime;
		
		if (splashTimer < 0.0f)
		{
			// This runs every frame once the timer is negative, so LoadScene is requested
			// repeatedly until the scene changes.
			SceneManager.LoadScene("Title");
		}
		else if (transition.completed)
		{
			transition.Clear();
		}
	}

	private void OnGUI()
	{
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

		// The logo spans y -340 to 260, with the caption under it.
		GUI.DrawTexture(new Rect(-300, -340, 600, 600), logo);
		GUI.Label(new Rect(-300, 260, 600, 80), "Presents", "LabelLargeCenter");
	}
}
