/*
 * Draws a full-screen texture whose alpha follows position. Once triggered, Update advances
 * position from 0 toward 1 at speed per second, then sets completed and clamps position at 1.
 * FadeIn goes from opaque to clear and stops drawing when done, while FadeOut goes to opaque and
 * stays drawn. Clear resets all of it for reuse.
 */
using UnityEngine;

public enum TransitionType
{
	FadeIn,
	FadeOut
}

public class SceneTransition : MonoBehaviour
{
	public Texture2D transitionTexture;
	
	public TransitionType transitionType = TransitionType.FadeIn;
	
	public bool triggered = false;
	public float speed = 1.0f;
	
	public bool runWhenPaused = false;
	
	internal bool completed = false;
	internal float position = 0.0f;
	
	private float triggerTime = 0.0f;
	
	private void OnGUI()
	{
		if (triggered)
		{
			switch (transitionType)
			{
			case TransitionType.FadeIn:
				if (!completed)
				{
					GUI.depth = -2; // Draw on top, less one step to avoid menu overlays.
					GUI.color = new Color(1, 1, 1, 1 - position);
					GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), transitionTexture);
				}
				
				break;
				
			case TransitionType.FadeOut:
				GUI.depth = -2; // Draw on top, less one step to avoid menu overlays.
				GUI.color = new Color(1, 1, 1, position);
				GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), transitionTexture);
				
				break;
			}
		}
	}
	
	private void Update()
	{
		if (triggered && !completed)
		{
			if (triggerTime == 0.0f)
			{
				triggerTime = Time.realtimeSinceStartup;
			}
			
			// With time scale 0, deltaTime is 0, so progress is measured instead from realtime
			// since the trigger, and only if runWhenPaused is set.
			if (Time.timeScale > 0.0f)
			{
				position += speed * Time.deltaTime;
			}
			else
			{
				if (runWhenPaused && triggerTime > 0.0f)
				{
					position = speed * (Time.realtimeSinceStartup - triggerTime);
				}
			}
			
			if (position >= 1.0f)
			{			
				position = 1.0f;
				
				completed = true;
			}
		}
	}
	
	public void Clear()
	{
		position = 0.0f;
		triggered = false;
		completed = false;
		triggerTime = 0.0f;
	}
}
