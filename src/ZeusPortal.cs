/*
 * Teleports any player touching the trigger to a fixed point, turns it to heading 90, and plays a
 * sound at the portal.
 */
using UnityEngine;

public class ZeusPortal : MonoBehaviour
{
	public AudioClip collectSound;
	
	private void OnTriggerEnter(Collider other)
	{		
		Player player = other.GetComponent<Player>();
		if (player != null)
		{
			player.transform.position = new Vector3(-12.0f, -40.0f, 0.0f);
			player.heading = 90.0f;
			
			AudioSource.PlayClipAtPoint(collectSound, transform.position);
		}
	}
}
