/*
 * Persistent volume control: M toggles mute, and the bracket keys step volume by 0.1 within 0 to
 * 1. Each change sets the global AudioListener volume and shows an overlay near the bottom of the
 * screen for five seconds.
 */
using UnityEngine;

public class VolumeControl : MonoBehaviour
{
	public float volume = 1.0f;
	public bool muted = false;
	
	public Texture2D barTexture = null;
	
	public GUISkin skin;
	
	private float showVolumeTimer = 0.0f;
	
	private void Start()
	{
		// Starts from the listener's current volume so the overlay matches what is playing.
		volume = AudioListener.volume;
		DontDestroyOnLoad(this);
	}
	
	private void Update()
	{
		// The timer keeps decreasing below zero; only its sign matters.
		showVolumeTimer -= Time.deltaTime;
		if (Input.GetKeyDown(KeyCode.M))
		{
			muted = !muted;
			SetVolume();
		}
		
		if (Input.GetKeyDown(KeyCode.LeftBracket))
		{
			volume -= 0.1f;
			if (volume < 0.0f)
			{
				volume = 0.0f;
			}
			SetVolume();
		}
		
		if (Input.GetKeyDown(KeyCode.RightBracket))
		{
			volume += 0.1f;
			if (volume > 1.0f)
			{
				volume = 1.0f;
			}
			SetVolume();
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
		
		GUI.depth = -10;
		
		if (showVolumeTimer > 0.0f)
		{
			// Shown as 0 to 10 and rounded by the format, so 0.7 shows as 7.
			float displayVolume = volume * 10;
			
			GUI.Label(new Rect(-160, 400, 320, 80), string.Empty, "textArea");
			
			if (muted)
			{
				GUI.Label(new Rect(-145, 415, 290, 40), "-Muted-", "LabelCenter");
			}
			else
			{
				GUI.Label(new Rect(-145, 415, 290, 40), "Volume", "LabelLeft");
			
				GUI.Label(new Rect(-145, 415, 290, 40), displayVolume.ToString("#,##0"), "LabelRight");
			}
			
			if (barTexture != null)
			{
				// The bar keeps showing the stored volume while muted.
				float barWidth = 290 * volume;
				GUI.DrawTexture(new Rect(-145, 460, barWidth, 10), barTexture);
			}
		}
	}

	private void SetVolume()
	{
		if (muted)
		{
			AudioListener.volume = 0.0f;
		}
		else
		{
			AudioListener.volume = volume;
		}
		showVolumeTimer = 5.0f;
	}
}
