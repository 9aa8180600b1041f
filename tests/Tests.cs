/*
 * Each test builds a fresh scene, sends the fox's collision by hand and steps the engine for a
 * chosen real time to check the kill cam, score, texts and prey. Engine time, the species totals
 * and PlayerPrefs are static and are never reset, so tests compare against values they read first.
 * Game time is the real time multiplied by the time scale of 0.2 while the kill cam runs.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// One class, so that the tests run one after another on the engine's one scene.
public class FoxTests {
	StringWriter log = new StringWriter ();

	/// <summary>
	/// xUnit runs the constructor before every test, which restores a scale that an earlier test's
	/// kill cam may have left at 0.2.
	/// </summary>
	public FoxTests () {
		// PlayOneShot writes "sound: name" to the console, so the log records which clips played.
		Console.SetOut (log);
		Time.timeScale = 1;
	}

	[Fact]
	public void Update_ShowsAndSavesTheRunningScore () {
		PlayerPrefs.SetInt ("ScoreValue", 5);
		var fox = Scene.Build ("Chicken");
		// The saved score reads 0 after Build, even though 5 was stored before it.
		Assert.Equal (0, PlayerPrefs.GetInt ("ScoreValue"));
		Scene.Catch (fox, "Chicken");
		Engine.Run (0.02f);
		Assert.Equal (Scoring.ChickenScore.ToString (), fox.scoretextmesh.text);
		Assert.Equal (Scoring.ChickenScore, PlayerPrefs.GetInt ("ScoreValue"));
	}

	[Fact]
	public void CatchingAChicken_StartsTheKillCamAndCountsIt () {
		var fox = Scene.Build ("Chicken");
		// The total is read first because earlier tests have already raised it.
		int count = SetGameObjectives.total_Chicken_Count;
		var chicken = Scene.Catch (fox, "Chicken");
		Assert.False (fox.pauseBtn.activeSelf);
		Assert.False (fox.gameObject.GetComponentInParent<PlayerScript> ().enabled);
		Assert.False (fox.joystick1.renderer.enabled || fox.joystick2.renderer.enabled);
		Assert.Equal (0.2f, Time.timeScale);
		Assert.True (fox.SecondCam.enabled && !fox.MainCam.enabled);
		Assert.False (chicken.GetComponent<RandomMove> ().enabled);
		Assert.True (chicken.animation.IsPlaying ("death"));
		Assert.Equal ("Untagged", chicken.tag);
		Assert.Equal (count + 1, SetGameObjectives.total_Chicken_Count);
		Assert.Equal ("CHICKEN + " + Scoring.ChickenScore, fox.flash_text.text);
		Assert.Contains ("chickensound", log.ToString ());
	}

	[Fact]
	public void KillCam_EndsAfterOneSecondOfGameTime () {
		var fox = Scene.Build ("Chicken");
		Scene.Catch (fox, "Chicken");
		// The prey at (1, 0, 1) and the fox at the origin give a yaw of 45°.
		Assert.Equal (45, fox.transform.localRotation.eulerAngles.y, 3);
		Engine.Run (4.8f); // 0.96 s of game time at a time scale of 0.2
		Assert.False (fox.MainCam.enabled);
		// Twenty more frames of 0.004 s bring the game time to 1.04 s.
		Engine.Run (0.4f);
		Assert.True (fox.MainCam.enabled && !fox.SecondCam.enabled);
		Assert.True (fox.gameObject.GetComponentInParent<PlayerScript> ().enabled);
		Assert.True (fox.joystick1.renderer.enabled && fox.joystick2.renderer.enabled && fox.pauseBtn.activeSelf);
		Assert.Equal (0, fox.transform.localRotation.eulerAngles.y);
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void FlashText_IsClearedHalfASecondOfGameTimeAfterTheCatch () {
		var fox = Scene.Build ("Chicken");
		Scene.Catch (fox, "Chicken");
		Engine.Run (2.4f); // 0.48 s of game time
		Assert.NotEmpty (fox.flash_text.text);
		// Ten frames at 0.004 s take the game time from 0.48 s to 0.52 s.
		Engine.Run (0.2f);
		Assert.Empty (fox.flash_text.text);
	}

	[Fact]
	public void Critter_WalksOnPatrolThenDiesAfterItsKillTime () {
		Scene.Build ("Frog");
		var frog = Engine.objects.Find (o => o.name == "Frog");
		// At time scale 1 this is 45 frames, and the frog moves off z = 1.
		Engine.Run (0.9f);
		Assert.True (frog.animation.IsPlaying ("move"));
		Assert.NotEqual (1, frog.transform.position.z);
		Engine.Run (frog.GetComponent<EnAn_critterBehavior> ().killTime - 0.8f);
		Assert.True (frog.animation.IsPlaying ("die"));
		// The destroy time passes only between 3.8 and 4 seconds after the die clip started.
		Engine.Run (3.8f);
		Assert.Contains (frog, Engine.objects);
		Engine.Run (0.2f);
		Assert.DoesNotContain (frog, Engine.objects);
	}

	[Fact]
	public void Catch_OfTheSamePreyAgain_CountsNothing () {
		var fox = Scene.Build ("Chicken");
		int count = SetGameObjectives.total_Chicken_Count;
		Scene.Catch (fox, "Chicken");
		Scene.Catch (fox, "Chicken");
		Assert.Equal (count + 1, SetGameObjectives.total_Chicken_Count);
	}

	[Fact]
	public void Catch_OfARabbit_StopsRandomMove2AndPlaysTheRatSound () {
		var rabbit = Scene.Catch (Scene.Build ("Rabbit"), "Rabbit");
		Assert.False (rabbit.GetComponent<RandomMove2> ().enabled);
		Assert.Contains ("ratSound", log.ToString ());
	}

	[Fact]
	public void Catch_OfAnUnlistedPrey_StopsItsCritterAndScoresNothing () {
		// Wolf is neither Chicken nor Rabbit, so Build gives it the critter script.
		var fox = Scene.Build ("Wolf");
		fox.flash_text.text = "before";
		var wolf = Scene.Catch (fox, "Wolf");
		Engine.Run (0.02f);
		Assert.False (wolf.GetComponent<EnAn_critterBehavior> ().enabled);
		Assert.True (wolf.animation.IsPlaying ("die"));
		// After one Update the shown score is still 0, and the flash text keeps its value.
		Assert.Equal ("0", fox.scoretextmesh.text);
		Assert.Equal ("before", fox.flash_text.text);
	}
}
