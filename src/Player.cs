using UnityEngine;

/// <summary>
/// The diver; its controls move the transform and set heading. Shark, ZeusBolt and ZeusPortal act
/// on it.
/// </summary>
public class Player : MonoBehaviour
{
	public float heading = 0.0f;
	public bool gameIsOver = false;
	public bool gameIsWon = false;
	public bool isSharkFriend = false;
	
	public int zeusBolts = 0;
	
	private void Update()
	{
		// Faces its heading, as Shark does with its own.
		transform.localRotation = Quaternion.Euler(0, heading, 0);
	}
	
	public void GetEaten()
	{
		gameIsOver = true;
		Messenger.SetMessage("The shark has eaten you! Game over.");
	}
	
	public void GiveZeusBolt()
	{
		zeusBolts++;
		Messenger.SetMessage("You have a Zeus bolt!");
	}
}
