/*
 * Starts each test on a freshly reset engine with registered scenes, resets it again on dispose,
 * and gives helpers to load levels, find objects, tap, step frames and read the log.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Builds example's scenes in a new world for each test, and plays them as a player would.
/// </summary>
public abstract class Play : IDisposable
{
	protected Play ()
	{
		Engine.Reset ();
		Scenes.Register ();
	}

	public void Dispose ()
	{
		Engine.Reset ();
	}

	protected static GameData Data { get { return Scenes.Data (); } }

	protected static void Load (string level)
	{
		Scenes.Data ();
		Application.LoadLevel (level);
		Engine.Run (0.1f);
	}

	protected static GameObject Find (string name)
	{
		return GameObject.Find (name);
	}

	protected static T Find<T> (string name) where T : Component
	{
		return Find (name).GetComponent<T> ();
	}

	protected static bool Tap (string name)
	{
		bool tapped = UICamera.Tap (name);
		// Every tap runs 0.3 s so its response settles, and it returns whether the tap landed.
		Engine.Run (0.3f);
		return tapped;
	}

	protected static bool Logged (string line)
	{
		return Engine.log.Contains (line);
	}

	protected static void Until (Func<bool> done)
	{
		// The loop stops after 1000 frames and then asserts, so a condition that never comes true
		// fails the test instead of hanging.
		for (int i = 0; i < 1000 && !done (); i++)
			Engine.Frame ();
		Assert.True (done ());
	}

	protected static string Texture (string mesh)
	{
		return Find<MeshRenderer> (mesh).material.mainTexture.name;
	}

	protected static ButtonEvent Events { get { return Find<ButtonEvent> ("UI"); } }
	protected static Player Player { get { return Find<Player> ("Player"); } }
	protected static ControllerSkills Skills { get { return Find<ControllerSkills> ("Player"); } }
}
