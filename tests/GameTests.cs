/*
 * Drives the game scene through the Play helpers: each test loads GameScene, sets movement, death,
 * skills or saved data, and advances the engine by fixed time or until a condition holds. It then
 * checks positions, textures, audio, labels and stored values. Die kills the player and runs 0.3 s
 * so the death screens are up before the caller asserts.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class GameTests : Play
{
	static float Y (string name)
	{
		return Find (name).transform.localPosition.y;
	}

	static bool Locked (string button)
	{
		return !Find (button).collider.enabled;
	}

	static void Die ()
	{
		Player.isdead = true;
		Engine.Run (0.3f);
	}

	[Fact]
	public void BackgroundScrollsAgainstThePlayerAndMovesCloudsOnly ()
	{
		Load ("GameScene");
		Assert.Equal ("map_001", Texture ("mesh"));
		Assert.Equal ("map_002", Texture ("mesh1"));
		Assert.Equal (23f, Y ("BackGround0"));
		Player.moveDirection = new Vector3 (0, 100, 0);
		// One second at upward speed 100 lowers BackGround0 from 23 to 22, a hundredth of the
		// travel, while Cloud reaches -100; Stars_popcorn and mesh keep their local height.
		Engine.Run (1);
		Assert.Equal (22f, Y ("BackGround0"), 3);
		Assert.Equal (-100f, Y ("Cloud"), 3);
		Assert.Equal (0f, Y ("Stars_popcorn"));
		Assert.Equal (0f, Y ("mesh"));
		Player.isdead = true;
		Engine.Run (1);
		Assert.Equal (22f, Y ("BackGround0"), 3);
	}

	[Fact]
	public void BackgroundLeapfrogsUpWithTheNextMapAndCountsTheTopMapOnce ()
	{
		// With the counter at 3 the tiles show map_004 and map_005, one and two past it.
		Data.BackgroundCirculeNum = 3;
		Load ("GameScene");
		Assert.Equal ("map_004", Texture ("mesh"));
		Assert.Equal ("map_005", Texture ("mesh1"));
		Assert.Equal (44.77f, Y ("BackGround1") - Y ("BackGround0"), 3);
		Player.moveDirection = new Vector3 (0, 10000, 0);
		// Waiting until mesh shows map_005 covers one leap; after it GameLevel is 1, the counter
		// is 5, and BackGround0 sits 29.77 above BackGround1.
		Until (() => Texture ("mesh") == "map_005");
		Assert.Equal (1, Data.GameLevel);
		Assert.Equal (5, Data.BackgroundCirculeNum);
		Assert.Equal (29.77f, Y ("BackGround0") - Y ("BackGround1"), 3);
		// A second leap, with BackGround1 back on top, leaves both values unchanged, so the top
		// map counts once.
		Until (() => Y ("BackGround1") > Y ("BackGround0"));
		Assert.Equal (1, Data.GameLevel);
		Assert.Equal (5, Data.BackgroundCirculeNum);
	}

	[Fact]
	public void BackgroundLeapfrogsDownWithThePreviousMapAndWrapsToTheLast ()
	{
		Load ("GameScene");
		// Falling from the first pair, BackGround1 drops 44.77 below and wraps back to map_005;
		// the next leap puts map_004 under it, sets the counter to 4 and keeps GameLevel at 0.
		Player.moveDirection = new Vector3 (0, -10000, 0);
		Until (() => Y ("BackGround1") < Y ("BackGround0"));
		Assert.Equal ("map_005", Texture ("mesh1"));
		Assert.Equal (44.77f, Y ("BackGround0") - Y ("BackGround1"), 3);
		Until (() => Y ("BackGround0") < Y ("BackGround1"));
		Assert.Equal ("map_004", Texture ("mesh"));
		Assert.Equal (4, Data.BackgroundCirculeNum);
		Assert.Equal (0, Data.GameLevel);
	}

	[Fact]
	public void MusicPlaysAtTheVolumeOfTheSetting ()
	{
		Load ("GameScene");
		AudioSource music = Find<AudioSource> ("BackGroundMusic");
		Assert.True (music.isPlaying);
		Assert.Equal ("game_music", music.clip.name);
		Assert.Equal (0.2f, music.volume);
	}

	[Fact]
	public void PauseStopsTimeAndContinueResumesTheMusicWhereItWas ()
	{
		Load ("GameScene");
		Tap ("LeftSkill_1");
		Tap ("PauseButton");
		AudioSource music = Find<AudioSource> ("BackGroundMusic"), skill = Find<AudioSource> ("LongSkillAudio");
		float at = music.time, skillAt = skill.time;
		Assert.True (Find ("PauseMenu"));
		Assert.Equal (0f, Time.timeScale);
		Assert.False (music.isPlaying || skill.isPlaying);
		Assert.True (Player.isPause);
		Tap ("Continue");
		Assert.Equal (1f, Time.timeScale);
		Assert.True (music.isPlaying && skill.isPlaying);
		// Clip times are read after the pause tap, and Continue's tap runs another 0.3 s, so each
		// clip moves on by about 0.3 s from where it stopped.
		Assert.InRange (music.time - at, 0.2f, 0.4f);
		Assert.InRange (skill.time - skillAt, 0.2f, 0.4f);
		Assert.Null (Find ("PauseMenu"));
	}

	[Fact]
	public void RestartAndBackToMenuKeepTheRunsCandiesAndBestHeight ()
	{
		Data.highScore = 30;
		Load ("GameScene");
		Player.moveDirection = new Vector3 (0, 20, 0);
		Skills.eatCandySum = 7;
		Engine.Run (1);
		Assert.InRange (int.Parse (Find<UILabel> ("HighlyLabel").text), 19, 20);
		Assert.Equal ("7", Find<UILabel> ("EatCandySumLabel").text);
		Tap ("PauseButton");
		Tap ("Restart");
		Assert.Equal ("GameScene", Application.loadedLevelName);
		// Restart banks the run's 7 candies but keeps the best of 30, since this run rose only
		// about 20.
		Assert.Equal (7, Data.candyNumber);
		Assert.Equal (30f, Data.highScore);
		Player.moveDirection = new Vector3 (0, 50, 0);
		Engine.Run (1);
		Tap ("PauseButton");
		Tap ("BackMenu");
		Assert.Equal ("MenuSceneLoading", Application.loadedLevelName);
		// The second run reached about 50, above 30, so leaving for the menu stores it; the
		// loading scene hands over within another 0.5 s.
		Assert.InRange (Data.highScore, 49, 51);
		Engine.Run (0.5f);
		Assert.Equal ("MenuScene", Application.loadedLevelName);
	}

	[Fact]
	public void LeftSkillFiresLocksAndUnlocksWhenTheMaskIsEaten ()
	{
		Load ("GameScene");
		Tap ("LeftSkill_1");
		Assert.Equal (2, Skills.currentBuffePriority);
		AudioSource skill = Find<AudioSource> ("LongSkillAudio");
		Assert.Equal ("MagnetCandy_music", skill.clip.name);
		Assert.True (skill.loop && skill.isPlaying);
		Assert.True (Locked ("LeftSkill_1"));
		Assert.Equal (1f, Events.skillMask.fillAmount);
		Skills.eatCandySum++;
		Engine.Frame ();
		// Each eaten candy lowers the mask by 0.005, so 1 becomes 0.995, and about 200 candies
		// empty it and unlock the button.
		Assert.Equal (0.995f, Events.skillMask.fillAmount, 4);
		Until (() => {
			Skills.eatCandySum++;
			return Events.skillMask.fillAmount == 0;
		});
		Assert.False (Locked ("LeftSkill_1"));
		// Ten more seconds end the effect, so priority returns to 0 and the clip stops looping.
		Engine.Run (10);
		Assert.Equal (0, Skills.currentBuffePriority);
		Assert.False (skill.loop);
	}

	[Fact]
	public void SkillsOfLowerPriorityAreRefusedAndFiveHoldsTheCooldown ()
	{
		Load ("GameScene");
		Tap ("LeftSkill_1");
		GameObject soda = new GameObject ("Soda") { tag = "Soda" };
		// The message makes the soda RightSkill_1's icon; the tap then fires priority 5 over the
		// running 2 and destroys the icon, which Unity's bool check reads as false.
		Events.SkillButtonChildGameObjectMessage (soda.transform, "RightSkill_1");
		Tap ("RightSkill_1");
		Assert.False (soda);
		Assert.Equal (5, Skills.currentBuffePriority);
		Assert.Equal ("Soda_music", Find<AudioSource> ("LongSkillAudio").clip.name);
		Skills.eatCandySum += 3;
		Engine.Run (1);
		// While priority 5 runs, three eaten candies leave the mask full, and the gum skill is
		// refused with its icon kept.
		Assert.Equal (1f, Events.skillMask.fillAmount);
		GameObject gum = new GameObject ("Gum") { tag = "BubbleGum" };
		Events.SkillButtonChildGameObjectMessage (gum.transform, "RightSkill_2");
		Tap ("RightSkill_2");
		Assert.True (gum);
		Assert.Equal (5, Skills.currentBuffePriority);
	}

	[Fact]
	public void NoSkillFiresWhileDeadOrWithoutAnIcon ()
	{
		Load ("GameScene");
		// With no icon under RightSkill_1 nothing fires; once the player is dead, the left tap
		// still lands but fires nothing.
		Tap ("RightSkill_1");
		Assert.Equal (0, Skills.currentBuffePriority);
		Player.isdead = true;
		Assert.True (UICamera.Tap ("LeftSkill_1"));
		Assert.Equal (0, Skills.currentBuffePriority);
	}

	[Fact]
	public void RevivalCostsOneThenTwoEggsAndTheThirdDeathEndsTheRun ()
	{
		Data.easterEggsNumber = 3;
		Load ("GameScene");
		// With 3 eggs the first death offers revival for one egg, shown by the One sprite, and
		// locks the skill and pause buttons.
		Die ();
		Assert.True (Find ("ContinueGame"));
		Assert.Equal ("One", Events.resetEggsUI.spriteName);
		Assert.True (Locked ("LeftSkill_1") && Locked ("PauseButton"));
		Tap ("Resurrection");
		Assert.False (Player.isdead);
		Assert.Equal (2, Data.easterEggsNumber);
		Assert.Null (Find ("ContinueGame"));
		Assert.False (Locked ("LeftSkill_1") || Locked ("PauseButton"));
		Engine.Run (6);
		Assert.Null (Find ("GameEnd"));
		// A second death costs two eggs, leaving 0; the third skips the offer and ends the run.
		Die ();
		Assert.Equal ("Two", Events.resetEggsUI.spriteName);
		Tap ("Resurrection");
		Assert.Equal (0, Data.easterEggsNumber);
		Die ();
		Assert.True (Find ("GameEnd"));
		Assert.Null (Find ("ContinueGame"));
	}

	[Fact]
	public void CountdownWithoutEnoughEggsReachesTheEndScreen ()
	{
		Load ("GameScene");
		Die ();
		// Without eggs set, revival is refused: about 4.6 s after death the offer remains, and by
		// 5.6 s the slider is 0 and the end screen replaces it.
		Tap ("Resurrection");
		Assert.True (Player.isdead);
		Engine.Run (4);
		Assert.True (Find ("ContinueGame"));
		Assert.Null (Find ("GameEnd"));
		Engine.Run (1);
		Assert.Equal (0f, Events.waitTimeslider.value);
		Assert.Null (Find ("ContinueGame"));
		Assert.True (Find ("GameEnd"));
	}

	[Fact]
	public void EndScreenShowsTheAdTheScoresAndTakesTheScreenshot ()
	{
		// Deleting the screenshot first makes the later File.Exists show that this run wrote it.
		string shot = Path.Combine (Application.persistentDataPath, "Highestscore.png");
		File.Delete (shot);
		Load ("GameScene");
		Player.moveDirection = new Vector3 (0, 30, 0);
		Skills.eatCandySum = 4;
		Engine.Run (1);
		Skills.resurrectionTimes = 2;
		Die ();
		Assert.True (Logged ("Ad: interstitial shown"));
		Assert.Equal (Find<UILabel> ("HighlyLabel").text, Find<UILabel> ("HighScore").text);
		Assert.Equal ("4", Find<UILabel> ("CandyNum").text);
		Assert.True (File.Exists (shot));
		Assert.True (Locked ("LeftSkill_1") && Locked ("PauseButton"));
		// QuitGameEnd toggles the end screen off and back on, and pausing under it leaves time
		// running at scale 1.
		Tap ("QuitGameEnd");
		Assert.Null (Find ("GameEnd"));
		Tap ("QuitGameEnd");
		Assert.True (Find ("GameEnd"));
		Events.ButtonPauseEvent ();
		Assert.Equal (1f, Time.timeScale);
	}

	[Fact]
	public void ShareShowsTheAnswerAsAToast ()
	{
		Load ("GameScene");
		Skills.resurrectionTimes = 2;
		Die ();
		// The first share logs its message and a success toast; with the screenshot removed, the
		// second share reports failure.
		Tap ("Facebook");
		Assert.True (Logged ("ShareSDK shares on Facebook: To have a try to see how much your dinosaur can eat! https://play.google.com/store/apps/details?id=com.example.CandyMonsterLegendUSA"));
		Assert.True (Logged ("ShortMessageDisplay: Share Success"));
		File.Delete (Path.Combine (Application.persistentDataPath, "Highestscore.png"));
		Tap ("Twitter");
		Assert.True (Logged ("ShortMessageDisplay: Share Failure"));
	}

	[Fact]
	public void ShareResultShowIgnoresUnknownStatusesAndBadJson ()
	{
		Load ("GameScene");
		GameObject camera = Find ("Main Camera");
		// Status 3 shows a cancel toast; status 4, broken JSON and an empty object add three log
		// lines in total.
		camera.SendMessage ("ShareResultShow", "{\"status\":3}");
		Assert.True (Logged ("ShortMessageDisplay: Share Cancle"));
		int lines = Engine.log.Count;
		camera.SendMessage ("ShareResultShow", "{\"status\":4}");
		camera.SendMessage ("ShareResultShow", "{status");
		camera.SendMessage ("ShareResultShow", "{}");
		Assert.Equal (lines + 3, Engine.log.Count);
	}
}
