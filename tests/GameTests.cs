/*
 * Plays the example's levels through Example.Command, as the host would, then checks game objects,
 * art clips, stored ints and the console log. xUnit builds a new GameTests for each test, so the
 * constructor gives each test an empty PlayerPrefs file, a first game session, a 1280 by 720
 * screen and its own log. That log catches both Debug.Log and the host's messages, because both
 * write to Console. Time.time and other static state are not reset, and each test starts with
 * Load, which drops the previous level's objects.
 */
using System;
using System.IO;
using UnityEngine;
using pumpkin.display;
using pumpkin.events;
using pumpkin.text;
using Xunit;
using static Example;

// One test for each job of the game, played through the example's levels as a player would, then the rules they rest on.
public class GameTests
{
	StringWriter log = new StringWriter ();

	public GameTests ()
	{
		File.Delete (PlayerPrefs.file);
		GameData.isFirstGameSession = true;
		Screen.width = 1280;
		Screen.height = 720;
		Console.SetOut (log);
	}

	static void Run (params string[] commands)
	{
		foreach (string c in commands)
			Example.Command (c);
	}

	/// <summary>
	/// Throws NullReferenceException when no object has the name, which fails the test at that
	/// line.
	/// </summary>
	static T Get<T> (string name) where T : Component { return GameObject.Find (name).GetComponent<T> (); }
	static Vector3 Pos (string name) { return GameObject.Find (name).transform.position; }

	// level 1, with the cover faded out and the run on
	static void StartRun ()
	{
		Example.Load (1);
		Run ("frames 34");
	}

	// the char hits the wall after running the frames given and falls into the game over trigger; the cover is then opaque
	static void GameOver (int frames)
	{
		StartRun ();
		Run ("frames " + frames, "enter loseTrigger WallCollider", "enter gameOverTrig Char", "frames 34");
	}

	[Fact]
	public void PolicyScreenScalesTheUiAndOkLoadsTheRun ()
	{
		Example.Load (0);
		Run ("frames 1", "click policyDialog/noBtn");
		Assert.Contains ("screen ratio is: 1.13", log.ToString ());
		Assert.Equal (1.13f, Clip ("policyDialog").scaleX);
		// 640 is half of the 1280 screen width set in the constructor.
		Assert.Equal (640, Clip ("policyDialog").x);
		Assert.True (Clip ("cancelDialog").visible);
		Run ("click cancelDialog");
		Assert.False (Clip ("cancelDialog").visible);
		Run ("hover policyDialog/okBtn", "frames 1");
		Assert.Equal (0, PlayerPrefs.GetInt ("PolicyPass"));
		Assert.Equal (0, Application.loadedLevel);
		Run ("click policyDialog/okBtn");
		Assert.Equal (1, PlayerPrefs.GetInt ("PolicyPass"));
		// The click stores PolicyPass and shows nowLoading at once, but the level changes only
		// after the next frame, because LoadLevel just records the level and RunFrame opens it at
		// the frame's end.
		Assert.True (Clip ("nowLoading").visible);
		Run ("frames 1");
		Assert.Equal (1, Application.loadedLevel);
	}

	[Fact]
	public void AgreedPolicyLoadsTheRunAtOnce ()
	{
		PlayerPrefs.SetInt ("PolicyPass", 1);
		Example.Load (0);
		Run ("frames 1");
		Assert.Equal (1, Application.loadedLevel);
	}

	[Fact]
	public void PrivacyPagesGoOnWrapAndStopAtPageOne ()
	{
		Example.Load (0);
		Run ("frames 1", "click PrivacyBtn", "click PrivacyDialog/PrivacyPreviousBtn");
		MovieClip text = (MovieClip)Clip ("PrivacyDialog/PrivacyText");
		Assert.Equal (1, text.currentFrame);
		// Pages go 1, 2, 3, back to 2, then 3 and round to 1; Previous on page 1 leaves it at 1.
		Run ("click PrivacyDialog/PrivacyNextBtn", "click PrivacyDialog/PrivacyNextBtn", "click PrivacyDialog/PrivacyPreviousBtn");
		Assert.Equal (2, text.currentFrame);
		Run ("click PrivacyDialog/PrivacyNextBtn", "click PrivacyDialog/PrivacyNextBtn");
		Assert.Equal (1, text.currentFrame);
		Run ("click PrivacyBtn");
		Assert.False (Clip ("PrivacyDialog").visible);
		Run ("click PrivacyBtn", "click PrivacyDialog/ClosePrivacyBtn");
		Assert.False (Clip ("PrivacyDialog").visible);
	}

	[Fact]
	public void RunStartsOnceTheCoverFadesAndScoresEveryElevenFrames ()
	{
		PlayerPrefs.SetInt ("BestScore", 7);
		Example.Load (1);
		// After 33 frames the run is still off and the stored best shows as 7M; the 34th frame
		// starts the run and hides the title, start button and cover, and 22 more frames then show
		// 2M, one point for each eleven frames.
		Run ("frames 33");
		TextField txt = (TextField)Clip ("txt");
		Assert.Equal ("7M", txt.text);
		Assert.False (Get<charMovement> ("Char").isGame);
		Run ("frames 1");
		Assert.True (Get<charMovement> ("Char").isGame);
		Assert.False (Clip ("title").visible || Clip ("startBtn").visible || Clip ("cover").visible);
		Run ("frames 22");
		Assert.Equal ("2M", txt.text);
		Run ("frames 8");
		Assert.True (Clip ("guides").visible);
		Run ("frames 151");
		Assert.False (Clip ("guides").visible);
	}

	[Fact]
	public void GameOverShowsAnAdThenTheStartButtonWhichRestartsTheRun ()
	{
		GameOver (22);
		Run ("frames 15");
		Assert.DoesNotContain ("Appodeal", log.ToString ());
		// No ad appears in the 15 frames after the cover's 34; the 16th frame logs the
		// first-session message, followed directly by the ad.
		Run ("frames 1");
		Assert.Contains ("First Game Session, show ad" + Environment.NewLine + "Appodeal: interstitial shown", log.ToString ());
		Run ("frames 52");
		MovieClip startBtn = (MovieClip)Clip ("startBtn");
		Assert.False (startBtn.visible);
		Run ("frames 1");
		float pressed = 0;
		// Delegates joined with + run in the order they were added, so this listener runs after
		// any MOUSE_DOWN listener added before it and reads the scale that one left: 1.2 while
		// pressed, and 1 once the up has run.
		startBtn.addEventListener (MouseEvent.MOUSE_DOWN, e => pressed = startBtn.scaleX);
		Run ("click startBtn");
		Assert.Equal (1.2f, pressed);
		Assert.Equal (1, startBtn.scaleX);
		Assert.Equal (53, PlayerPrefs.GetInt ("GlobalAdTime"));
		Run ("frames 1");
		Assert.False (Get<charMovement> ("Char").isLose);
	}

	[Theory]
	[InlineData (0, 2)]
	[InlineData (1000, 1000)]
	public void GameOverKeepsTheBetterScore (int best, int kept)
	{
		// GameOver(22) scores 2, as in the run test, so a best of 0 becomes 2 while 1000 stays.
		PlayerPrefs.SetInt ("BestScore", best);
		GameOver (22);
		Assert.Equal (kept, PlayerPrefs.GetInt ("BestScore"));
	}

	[Theory]
	[InlineData (1700, "Game Session long enough to show ad")]
	[InlineData (0, "left 26 seconds to another ad")]
	public void LaterGameOversShowAnAdOnceAdSpacingTimeHasPassed (int adTime, string logged)
	{
		GameData.isFirstGameSession = false;
		PlayerPrefs.SetInt ("GlobalAdTime", adTime);
		GameOver (0);
		Run ("frames 16");
		Assert.Contains (logged, log.ToString ());
		// Only the stored 1700 shows an ad; 0 logs that 26 seconds are left and shows none.
		Assert.Equal (adTime > 0, log.ToString ().Contains ("Appodeal"));
	}

	[Fact]
	public void AdManagerShowsAnInterstitial ()
	{
		Example.Load (1);
		Get<AdEvent> ("AdManager").SetShowAd ();
		Assert.Contains ("Appodeal: interstitial shown", log.ToString ());
	}

	[Fact]
	public void CharRunsAndJumpsOnceMoreInTheAirUntilItLands ()
	{
		StartRun ();
		charMovement chr = Get<charMovement> ("Char");
		Rigidbody body = Get<Rigidbody> ("Char");
		float x = Pos ("Char").x;
		Run ("tap", "frames 1");
		// One frame at deltaTime 1/60 moves the char 5/60, so 5 units a second, compared to 4
		// decimals.
		Assert.Equal (x + 5f / 60, Pos ("Char").x, 4);
		Assert.Equal (10, body.velocity.y);
		// Entering the char's own collider does not count as landing: a touch still gives the one
		// air jump, 10 + 10 = 20, and the next tap gives none.
		Run ("exit footCollider Ground", "enter footCollider Char", "touch", "frames 1");
		Assert.Equal (20, body.velocity.y);
		Run ("tap", "frames 1");
		Assert.False (chr.isJump);
		Run ("enter footCollider Ground", "frames 1", "exit footCollider Ground", "tap", "frames 1");
		Assert.True (chr.isJump);
	}

	[Fact]
	public void WallStopsTheCharWhichTumblesUntilItPlaysOn ()
	{
		StartRun ();
		Run ("enter loseTrigger WallCollider", "frames 1");
		charMovement chr = Get<charMovement> ("Char");
		Assert.Contains ("Wall" + Environment.NewLine, log.ToString ());
		Assert.Equal ("Wall", chr.lastWallName);
		float x = Pos ("Char").x;
		Run ("frames 1");
		// After hitting the wall the char stops moving forward, is free to turn and spins at 20
		// about z; ContinuePlay puts it back at its start.
		Assert.Equal (x, Pos ("Char").x);
		Rigidbody body = Get<Rigidbody> ("Char");
		Assert.Equal (RigidbodyConstraints.None, body.constraints);
		Assert.Equal (20, body.angularVelocity.z);
		chr.ContinuePlay ();
		Assert.Equal (new Vector3 (-37, 3.7f, 0), Pos ("Char"));
	}

	[Fact]
	public void StreetTilesLeapfrogAheadOfTheChar ()
	{
		Example.Load (1);
		GameObject.Find ("Char").transform.position = new Vector3 (600, 3.7f, 0);
		Run ("frames 1");
		// Each tile jumps ahead by twice its spacing: Floor1 0 + 798, Build1 0 + 360, Build3 90 +
		// 360, FarBuild 150 + 600; Floor2 399 + 798 moves only on the next frame.
		Assert.Equal (798, Pos ("Floor1").x);
		Assert.Equal (360, Pos ("Build1").x);
		Assert.Equal (450, Pos ("Build3").x);
		Assert.Equal (750, Pos ("FarBuild").x);
		Run ("frames 1");
		Assert.Equal (1197, Pos ("Floor2").x);
	}

	[Fact]
	public void JetLeadsTheCharAndItsMissileFliesAtItInTurns ()
	{
		Example.Load (1);
		Run ("frames 1");
		JetControl jet = Get<JetControl> ("Jet");
		Assert.Equal (Pos ("Char").x + 10, Pos ("Jet").x);
		Assert.Equal (19.4f, Pos ("Jet").y, 4);
		Assert.Equal (Pos ("MissilePt"), Pos ("Missile"));
		// After 600 frames the missile is in mode 1 and gets nearer the char each frame; 300
		// frames later it is back in mode 0.
		Run ("frames 600");
		Assert.Equal (1, jet.MissileMode);
		Vector3 gap = Pos ("Char") - Pos ("Missile");
		Run ("frames 1");
		Vector3 closer = Pos ("Char") - Pos ("Missile");
		Assert.True (closer.x * closer.x + closer.y * closer.y < gap.x * gap.x + gap.y * gap.y);
		Run ("frames 300");
		Assert.Equal (0, jet.MissileMode);
		Run ("collide Missile");
		Assert.Contains ("has exploded", log.ToString ());
		Assert.True (Get<ParticleSystem> ("Explosive").isPlaying);
		Assert.Equal (Pos ("Missile"), Pos ("Explosive"));
	}

	[Fact]
	public void GirlAndVincentAnimateTheCharsState ()
	{
		Example.Load (1);
		Run ("frames 1");
		Animation girl = Get<Animation> ("Girl");
		Animator vincent = Get<Animator> ("Vincent");
		Assert.True (girl.IsPlaying ("standing"));
		Assert.Equal (1.5f, girl ["run"].speed);
		Assert.False (vincent.GetBool ("isGame"));
		Run ("frames 33");
		Assert.True (girl.IsPlaying ("run"));
		Assert.True (vincent.GetBool ("isGame") && vincent.GetBool ("isGround"));
		Assert.Equal (Pos ("Char").y - .889f, Pos ("Vincent").y, 4);
		Run ("exit footCollider Ground", "frames 1");
		Assert.True (girl.IsPlaying ("jump"));
		Assert.False (vincent.GetBool ("isGround"));
		Run ("enter loseTrigger WallCollider", "frames 1");
		Assert.True (girl.IsPlaying ("fall"));
		Vector3 look = GameObject.Find ("Main Camera").transform.forward, toChar = Pos ("Char") - Pos ("Main Camera");
		// A zero z of the cross product means the camera's forward lies along the line to the char
		// in the xy plane, and the positive x product means it points toward the char, not away.
		Assert.Equal (0, look.x * toChar.y - look.y * toChar.x, 4);
		Assert.True (look.x * toChar.x > 0);
	}

	[Fact]
	public void CameraKeepsAheadOfTheChar ()
	{
		StartRun ();
		Run ("frames 1");
		Assert.Equal (Pos ("Char").x + 2, Pos ("Main Camera").x);
	}

	[Fact]
	public void SkyScrollsWithTime ()
	{
		Example.Load (1);
		Run ("frames 10");
		// Time.time advances after each frame's updates, so the offset set during the tenth frame
		// is 0.1 times the time one frame before the current value.
		Assert.Equal ((Time.time - Time.deltaTime) * 0.1f, Get<Renderer> ("Sky").material.GetTextureOffset ("_MainTex").x, 5);
	}

	[Fact]
	public void TapsReachNoHiddenOrMouseDisabledClip ()
	{
		Example.Load (1);
		GameObject chr = GameObject.Find ("Char");
		Run ("frames 1", "click cover", "click startBtn", "frames 1");
		// After the first frame the cover and start button refuse taps, and the same Char object
		// shows that no level was reloaded; on the policy screen the hidden privacy dialog keeps
		// its page at 1.
		Assert.Contains ("cover does not take the tap" + Environment.NewLine + "startBtn does not take the tap", log.ToString ());
		Assert.Same (chr, GameObject.Find ("Char"));
		Example.Load (0);
		Run ("frames 1", "click PrivacyDialog/PrivacyNextBtn");
		Assert.Equal (1, ((MovieClip)Clip ("PrivacyDialog/PrivacyText")).currentFrame);
	}
}
