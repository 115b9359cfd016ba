/*
 * Drives the game scripts through the engine frame by frame and checks their state, the text drawn
 * and the clips played. Each test begins from Engine.Reset with a Messenger, which SetMessage
 * needs to show anything, and a Player of radius 1.5 at (10,0,0). AddShark puts a shark of radius
 * 1 at (0,1,0), about 10.05 units from the player, seeing from its own centre.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
	readonly Player player;

	public GameTests()
	{
		Engine.Reset();
		new GameObject("Messenger").AddComponent<Messenger>();
		player = Place("Player", new Vector3(10, 0, 0), 1.5f).AddComponent<Player>();
	}

	static GameObject Place(string name, Vector3 position, float radius)
	{
		GameObject gameObject = new GameObject(name);
		gameObject.transform.position = position;
		gameObject.AddComponent<Collider>().radius = radius;
		return gameObject;
	}

	Shark AddShark()
	{
		Shark shark = Place("Shark", new Vector3(0, 1, 0), 1).AddComponent<Shark>();
		shark.gameObject.AddComponent<AudioSource>();
		shark.player = player;
		// Eyes at the shark's centre lie inside its own collider, which Physics.Raycast leaves
		// out.
		shark.eyes = shark.transform;
		return shark;
	}

	[Fact]
	public void SharkChasesVisiblePlayerAndEatsThem()
	{
		Shark shark = AddShark();
		SceneFlowTests.Run(0.2f);
		Assert.True(shark.isPursuingPlayer);
		Assert.True(shark.audio.isPlaying);
		Assert.True(SceneFlowTests.Shows("The shark is after you!"));
		SceneFlowTests.Run(0.2f);
		// Under 8 units apart, down from the starting √101 ≈ 10.05.
		Assert.True((player.transform.position - shark.transform.position).sqrMagnitude < 64);
		SceneFlowTests.Run(1);
		Assert.True(player.gameIsOver);
		Assert.True(SceneFlowTests.Shows("The shark has eaten you! Game over."));
	}

	[Theory]
	[InlineData("far")]
	[InlineData("hidden")]
	[InlineData("friend")]
	[InlineData("over")]
	public void SharkDoesNotChasePlayerItMayNotReach(string why)
	{
		Shark shark = AddShark();
		if (why == "far")
			player.transform.position = new Vector3(25, 0, 0);
		// The rock at (5,1,0) lies 0.5 off the straight line from shark to player, which crosses x
		// = 5 at y = 0.5, well inside the rock's 1.5 radius.
		if (why == "hidden")
			Place("Rock", new Vector3(5, 1, 0), 1.5f);
		player.isSharkFriend = why == "friend";
		player.gameIsOver = why == "over";
		SceneFlowTests.Run(0.3f);
		Assert.False(shark.isPursuingPlayer);
		Assert.False(SceneFlowTests.Shows("The shark is after you!"));
	}

	[Fact]
	public void SharkGivesUpAfterLosingSightAndWaitsTenSeconds()
	{
		Shark shark = AddShark();
		SceneFlowTests.Run(0.2f);
		// Out of sight from 0.2 s: still pursuing 0.8 s later, given up by 1.2 s.
		player.transform.position = new Vector3(100, 0, 0);
		SceneFlowTests.Run(0.8f);
		Assert.True(shark.isPursuingPlayer);
		SceneFlowTests.Run(0.4f);
		Assert.False(shark.isPursuingPlayer);
		Assert.False(shark.audio.isPlaying);
		int frames = 0;
		while (!shark.isPursuingPlayer && frames < 120)
		{
			// Kept 10 units off, in plain sight.
			player.transform.position = shark.transform.position + new Vector3(10, -1, 0);
			Engine.RunFrame(0.1f);
			frames++;
		}
		// 95 to 101 frames of 0.1 s is 9.5 to 10.1 s, the ten second wait with a frame or so of
		// slack.
		Assert.InRange(frames, 95, 101);
	}

	[Fact]
	public void SharkTurnsAroundOnTouchingAnythingButAnEdiblePlayer()
	{
		player.transform.position = new Vector3(100, 0, 0);
		Shark shark = AddShark();
		GameObject rock = Place("Rock", new Vector3(0, 100, 0), 1);
		SceneFlowTests.Run(0.2f);
		foreach (Transform other in new[] { rock.transform, player.transform })
		{
			player.isSharkFriend = true;
			float heading = shark.heading;
			other.position = shark.transform.position;
			Engine.RunFrame(0.1f);
			// The heading must drop by 130 to 230 degrees, a turn of roughly half a circle.
			Assert.InRange(heading - shark.heading, 130, 230);
			// Moving the object away ends the overlap, so the next touch sends a fresh enter
			// message.
			other.position = new Vector3(100, 100, 0);
			Engine.RunFrame(0.1f);
		}
		Assert.False(player.gameIsOver);
	}

	[Fact]
	public void ZeusBoltIsCollectedOnceAndReturnsAfter120Seconds()
	{
		ZeusBolt bolt = Place("Bolt", Vector3.zero, 1).AddComponent<ZeusBolt>();
		bolt.collider.isTrigger = true;
		bolt.gameObject.AddComponent<Renderer>();
		bolt.gameObject.AddComponent<ParticleSystem>();
		bolt.collectSound = new AudioClip("Thunder");
		// Runs the bolt's Start before the player first touches it.
		Engine.RunFrame(0.1f);
		for (int pass = 0; pass < 2; pass++)
		{
			player.transform.position = Vector3.zero;
			Engine.RunFrame(0.1f);
			player.transform.position = new Vector3(10, 0, 0);
			Engine.RunFrame(0.1f);
		}
		Assert.Equal(1, player.zeusBolts);
		Assert.True(SceneFlowTests.Shows("You have a Zeus bolt!"));
		Assert.Equal(new PlayedClip(bolt.collectSound, Vector3.zero), Engine.clipsPlayed.Single());
		Assert.False(bolt.renderer.enabled || bolt.collider.enabled || bolt.particleSystem.enableEmission);
		SceneFlowTests.Run(119, 1);
		Assert.False(bolt.renderer.enabled);
		Engine.RunFrame(1);
		Assert.True(bolt.renderer.enabled && bolt.collider.enabled && bolt.particleSystem.enableEmission);
	}

	[Fact]
	public void ZeusPortalSendsPlayerToFixedPointOnEveryEntry()
	{
		ZeusPortal portal = Place("Portal", new Vector3(20, 0, 0), 2).AddComponent<ZeusPortal>();
		portal.collider.isTrigger = true;
		portal.collectSound = new AudioClip("Portal");
		for (int entry = 0; entry < 2; entry++)
		{
			player.transform.position = new Vector3(20, 0, 0);
			player.heading = 0;
			// RunFrame calls Update before it checks contacts, so the portal acts after
			// Player.Update, and the rotation for heading 90 is set only in the second frame.
			Engine.RunFrame(0.1f);
			Engine.RunFrame(0.1f);
			Assert.Equal(new Vector3(-12, -40, 0), player.transform.position);
			Assert.Equal(90, player.heading);
			// Euler(0, 90, 0) has y = sin 45° and w = cos 45°, both about 0.7071.
			Assert.Equal(0.7071f, player.transform.localRotation.y, 3);
			Assert.Equal(0.7071f, player.transform.localRotation.w, 3);
		}
		// One sound per entry, at x = 20, where both the portal and the player stood.
		Assert.Equal(2, Engine.clipsPlayed.Count(c => c.clip == portal.collectSound && c.position.x == 20));
	}

	[Fact]
	public void MessageShowsForFiveSeconds()
	{
		Messenger.SetMessage("Hello");
		// The 5 second timer runs out between 4.9 and 5.1 s.
		SceneFlowTests.Run(4.9f);
		Assert.True(SceneFlowTests.Shows("Hello"));
		SceneFlowTests.Run(0.2f);
		Assert.False(SceneFlowTests.Shows("Hello"));
	}
}
