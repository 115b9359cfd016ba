/*
 * Loads scenes by name and fades out first when a SceneManager exists. The static LoadScene
 * records the target on that instance. Update then waits until the scene's streamed data can be
 * loaded, showing progress through LoadingStatusGUI meanwhile. It then triggers a SceneTransition
 * fade and loads once the fade completes or when no transition is attached. Without an instance,
 * the scene loads at once. Either path can first destroy the MenuMusic object.
 */
using UnityEngine;

public class SceneManager : MonoBehaviour
{
	private bool isLoading = false;
	private bool fading = false;
	private bool destroyMusic = false;
	
	private string nextScene;
	public float faderSpeed = 1.0f;

	public static void LoadScene(string scene)
	{
		LoadScene(scene, false);
	}

	public static void LoadScene(string scene, bool destroyMusic)
	{
		SceneManager sceneManager = FindObjectOfType(typeof(SceneManager)) as SceneManager;
		if (sceneManager != null)
		{
			sceneManager.LoadSceneInternal(scene, destroyMusic);
		}
		else
		{
			if (destroyMusic)
			{
				MenuMusic menuMusic = FindObjectOfType(typeof(MenuMusic)) as MenuMusic;
				if (menuMusic != null)
				{
					Destroy(menuMusic.gameObject);
				}
			}
			LoadLevel(scene);
		}
	}
	
	private void Update()
	{
		if (isLoading)
		{
			// FadeOut sets fading, so this runs once; on later frames the else branch runs each
			// frame and keeps the scene progress shown.
			if (!fading && IsLevelReady(nextScene))
			{
				FadeOut();
			}
			else
			{
				LoadingStatusGUI loadingStatusGui = FindObjectOfType(typeof(LoadingStatusGUI)) as LoadingStatusGUI;
				if (loadingStatusGui != null)
				{
					loadingStatusGui.statusScene = nextScene;
					loadingStatusGui.showSceneStatus = true;
				}
			}
			
			if (fading)
			{
				SceneTransition transition = GetComponent<SceneTransition>();
				if (transition == null || transition.completed)
				{
					if (destroyMusic)
					{
						MenuMusic menuMusic = FindObjectOfType(typeof(MenuMusic)) as MenuMusic;
						// Destroys its whole GameObject, so the AudioSource there stops too.
						if (menuMusic != null)
						{
							Destroy(menuMusic.gameObject);
						}
					}
					LoadLevel(nextScene);
				}
			}
		}
	}
	
	private void LoadSceneInternal(string scene, bool destroyMusic)
	{
		nextScene = scene;
		this.destroyMusic = destroyMusic;
		isLoading = true;
	}
	
	private void FadeOut()
	{	
		fading = true;
		
		SceneTransition transition = GetComponent<SceneTransition>();
		if (transition != null)
		{
			transition.transitionType = TransitionType.FadeOut;
			transition.speed = faderSpeed;
			transition.Clear();
			transition.triggered = true;
		}
	}
	
	private static void LoadLevel(string sceneName)
	{
		// Does nothing when the scene's data cannot be loaded yet or the name is unknown.
		if (Application.CanStreamedLevelBeLoaded(sceneName))
		{
			Application.LoadLevel(sceneName);
		}
	}
	
	public static bool IsLevelReady(string sceneName)
	{
		return Application.CanStreamedLevelBeLoaded(sceneName);
	}
}
