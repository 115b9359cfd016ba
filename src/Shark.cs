/*
 * Moves a shark that wanders toward the origin and chases the player. A chase starts when the
 * cooldown is over, the game is running, the player is no shark friend, is within 20 units and is
 * hit by a 20-unit raycast. It ends after those conditions have failed for one second in total,
 * followed by a ten-second cooldown. Contact eats the player or turns the shark around.
 */
using UnityEngine;


public class Shark : MonoBehaviour
{
	public float heading = 0.0f;
	public float speed = 5.0f;
	public float speedPursuitFactor = 2.0f;
	
	public Player player;
	public bool isPursuingPlayer = false;
	public float headingTime = 0.0f;
	public float pursuitCooldown = 0.0f;
	public float pursuitPersistence = 1.0f;
	
	public Transform eyes;

	private void Start()
	{
		
	}
	
	private void Update()
	{
        Vector3 targetDiff = player.transform.position + Vector3.up - transform.position;
		pursuitCooldown -= Time.deltaTime;
		// Starting a chase sets headingTime to 10, and the headingTime > 0 check then fails, so a
		// chase lasts at most about eleven seconds including the one-second persistence.
		if (pursuitCooldown <= 0.0f && !player.gameIsOver && !player.gameIsWon && !player.isSharkFriend && targetDiff.sqrMagnitude < 400.0f && headingTime > 0.0f && PlayerInLOS())
		{
			if (!isPursuingPlayer)
			{
				Messenger.SetMessage("The shark is after you!");
				isPursuingPlayer = true;
				headingTime = 10.0f;
				pursuitPersistence = 1.0f;
				audio.Play();
			}
		}
		else if (isPursuingPlayer)
		{
			pursuitPersistence -= Time.deltaTime;
			if (pursuitPersistence < 0.0f)
			{
				isPursuingPlayer = false;
				pursuitCooldown = 10.0f;
				audio.Stop();
			}
		}
		
		headingTime -= Time.deltaTime;
		
		if (isPursuingPlayer)
		{
			Vector2 targetXZDiff = new Vector2(targetDiff.x, targetDiff.z);
			heading = targetXZDiff.ToAngle();
		}
		else
		{
			if (headingTime < 0.0f)
			{
				Vector2 currentPositionXZDiff = new Vector2(transform.position.x, transform.position.z);
				// The angle of the shark's own XZ position from the origin, minus 180, points back
				// toward the origin, and the offset of up to 50 degrees spreads the wander.
				heading = currentPositionXZDiff.ToAngle() - 180.0f + Random.Range(-50.0f, 50.0f);
				headingTime = Random.Range(5.0f, 15.0f);
			}
			
			// The y part sinks the shark when it is above height 10 and raises it when below.
			targetDiff = new Vector3(Mathf.Sin(heading / 180 * Mathf.PI), transform.position.y > 10.0f ? -0.5f : 0.5f, Mathf.Cos(heading / 180 * Mathf.PI));
		}
		
		Vector3 movement = targetDiff.normalized * speed * (isPursuingPlayer ? speedPursuitFactor : 1.0f) * Time.deltaTime;
		
		transform.position += movement;
		transform.localRotation = Quaternion.Euler(0, heading, 0);
	}
	
	private void OnCollisionEnter(Collision collision)
	{
		Player player = collision.gameObject.GetComponent<Player>();
		if (player != null && !player.gameIsOver && !player.isSharkFriend)
		{
			player.GetEaten();
		}
		else
		{
			heading -= 180.0f + Random.Range(-50.0f, 50.0f);
		}
	}
	
	public bool PlayerInLOS()
	{
		Vector3 playerPosition = player.transform.position + Vector3.up;
		Vector3 playerDirectionVector = playerPosition - eyes.transform.position;
		Ray ray = new Ray(eyes.position, playerDirectionVector);
		RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 20.0f))
        {
            if (hit.collider.GetComponent<Player>() != null)
            {
                return true;
            }

        }
        return false;
	}
}
