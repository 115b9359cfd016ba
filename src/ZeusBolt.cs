/*
 * A pickup that gives the player a bolt, then hides itself by disabling its collider, renderer and
 * particle emission, and reappears after 120 seconds.
 */
using UnityEngine;

public class ZeusBolt : MonoBehaviour
{
	public AudioClip collectSound;
	
	private float cooldown = 0.0f;
	
	private void Update()
	{
		// A hidden renderer marks the cooldown state.
		if (!renderer.enabled)
		{
			cooldown -= Time.deltaTime;
			if (cooldown <= 0.0f)
			{
				collider.enabled = true;
				renderer.enabled = true;
				particleSystem.enableEmission = true;
			}
		}
	}
	
	private void OnTriggerEnter(Collider other)
	{
		Player player = other.GetComponent<Player>();
		if (player != null)
		{
			player.GiveZeusBolt();
			AudioSource.PlayClipAtPoint(collectSound, transform.position);
			collider.enabled = false;
			renderer.enabled = false;
			particleSystem.enableEmission = false;
			cooldown = 120.0f;
		}
	}
}
