/*
 * Drives the menu scenes: the loading scene's timed hand-off, the MenuUI Animator state as buttons
 * open and close panels, sound switches writing settings and volumes, the more-games list, store
 * purchases and trading candy for eggs. State reads the animator's current state name, and each
 * tap advances 0.3 s so animations and notices settle before the asserts.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	static string State { get { return Find<Animator> ("MenuUI").state; } }

	[Fact]
	public void LoadingLeadsToTheMenu ()
	{
		Application.LoadLevel ("MenuSceneLoading");
		// The loading scene switches to the menu after more than 0.4 s and by 0.7 s.
		Engine.Run (0.4f);
		Assert.Equal ("MenuSceneLoading", Application.loadedLevelName);
		Engine.Run (0.3f);
		Assert.Equal ("MenuScene", Application.loadedLevelName);
		Assert.NotNull (Find ("StartGame"));
	}

	[Fact]
	public void MenuOpensAndTheQuitButtonsCloseWhatIsOpen ()
	{
		Load ("MenuScene");
		// Menu toggles between MenuIntoLoop and MenuLoop, and it plays the button sound.
		Tap ("Menu");
		Assert.Equal ("MenuIntoLoop", State);
		Assert.True (Logged ("ButtonMusic plays button once"));
		Tap ("Menu");
		Assert.Equal ("MenuLoop", State);
		Tap ("Menu");
		Tap ("Sound");
		Tap ("MenuAndSoundQuit");
		Assert.Equal ("MenuIntoLoop", State);
		Tap ("Power");
		// MenuAndSoundQuit closes the sound panel but leaves Power open; AllButtonOut closes Power
		// first, then the menu.
		Tap ("MenuAndSoundQuit");
		Assert.Equal ("PowerInto", State);
		Tap ("AllButtonOut");
		Assert.Equal ("MenuIntoLoop", State);
		Tap ("AllButtonOut");
		Assert.Equal ("MenuLoop", State);
	}

	[Theory]
	[InlineData ("Shop", "ShopInto", true)]
	[InlineData ("Power", "PowerInto", true)]
	[InlineData ("Leaderboard", "LeaderboardInto", false)]
	public void PanelsOpenFromTheMenuAndCloseWithTheSameButton (string button, string panel, bool counts)
	{
		Data.candyNumber = 12;
		Data.easterEggsNumber = 3;
		Load ("MenuScene");
		// Panel buttons do nothing while the menu is closed.
		Tap (button);
		Assert.Equal ("MenuLoop", State);
		Tap ("Menu");
		Tap (button);
		Assert.Equal (panel, State);
		Assert.False (Find ("StartGame"));
		// Shop and Power show the 12 candies and 3 eggs, while Leaderboard shows no count label;
		// the same button closes the panel and brings StartGame back.
		if (counts) {
			Assert.Equal ("12", Find<UILabel> ("CandyNum").text);
			Assert.Equal ("3", Find<UILabel> ("EggNum").text);
		} else
			Assert.Null (Find ("EggCandyLable"));
		Tap (button);
		Assert.Equal ("MenuIntoLoop", State);
		Assert.True (Find ("StartGame"));
		Assert.Null (Find ("EggCandyLable"));
	}

	[Fact]
	public void SoundSwitchesSetTheTexturesSettingsAndVolumes ()
	{
		Data.audioSize = 0;
		Load ("MenuScene");
		Assert.Equal ("music_OFF", Texture ("MusicSwitch"));
		Assert.Equal ("soundFX_ON", Texture ("SoundSwitch"));
		Assert.Equal (0f, Find<AudioSource> ("ButtonMusic").volume);
		// With audioSize 0 the button volume starts at 0; turning music off writes 0 to musicSize
		// and mutes the background music.
		Tap ("MusicOFF");
		Assert.Equal ("music_ON", Texture ("MusicSwitch"));
		Assert.Equal (0, Data.musicSize);
		Assert.Equal (0f, Find<AudioSource> ("BackGroundMusic").volume);
		int lines = Engine.log.Count;
		Tap ("MusicOFF");
		Tap ("SoundOFF");
		// Repeating taps on switches that are already off add only one log line between them.
		Assert.Equal (lines + 1, Engine.log.Count);
		Tap ("SoundON");
		Assert.Equal ("soundFX_OFF", Texture ("SoundSwitch"));
		Assert.Equal (1, Data.audioSize);
		Assert.Equal (0.2f, Find<AudioSource> ("ButtonMusic").volume);
		Tap ("MusicON");
		Assert.Equal (0.2f, Find<AudioSource> ("BackGroundMusic").volume);
		Tap ("MusicOFF");
		Tap ("StartGame");
		Engine.Run (0.1f);
		// The muted music setting carries into the game scene.
		Assert.Equal (0f, Find<AudioSource> ("BackGroundMusic").volume);
	}

	[Fact]
	public void StartGameLeadsToTheGame ()
	{
		Load ("MenuScene");
		Tap ("StartGame");
		Assert.Equal ("GameScene", Application.loadedLevelName);
		Assert.True (Find ("Player"));
	}

	[Fact]
	public void MoreGameSlidesTheListAndItsButtonsOpenTheirLinks ()
	{
		Load ("MenuScene");
		// The list's Texture takes no tap until MoreGameButton slides MoreGame to x -453; tapping
		// it then slides the list back to 0.
		Assert.False (Tap ("Texture"));
		Tap ("MoreGameButton");
		Assert.Equal (-453f, Find ("MoreGame").transform.position.x);
		Assert.Null (Find ("MoreGameButton"));
		Tap ("MoreGameOne");
		Tap ("MoreGameTwo");
		Assert.True (Logged ("Opens https://play.google.com/store/apps/details?id=com.GARROMEX.ZergsComing"));
		Assert.True (Logged ("Opens https://play.google.com/store/apps/details?id=com.RalviNia.LuckyWord"));
		Tap ("Texture");
		Assert.Equal (0f, Find ("MoreGame").transform.position.x);
		Assert.NotNull (Find ("MoreGameButton"));
	}

	[Fact]
	public void BuyingAsksTheStoreOnlyWhenItCanPay ()
	{
		Load ("MenuScene");
		Tap ("BuyEasterEggButton2");
		// Without payment support, buying logs an analytics event with the price and a wait
		// notice, then reports that it cannot connect.
		Assert.True (Logged ("Umeng event candymonsterlegend_eggtwo $=4.99 1"));
		Assert.True (Logged ("Notice: Please Wait ..."));
		Assert.Equal ("Unable to connect", Find<UILabel> ("Notice").text);
		Find ("MenuUI").SendMessage ("CanMakePayments", "istrue");
		try {
			Tap ("BuyCandyButton1");
			Assert.Equal ("Pay for Failure", Find<UILabel> ("Notice").text);
			Assert.Equal (0, Data.candyNumber);
			GoogleInAppBilling.answersPaid = true;
			Tap ("Menu");
			Tap ("Shop");
			Tap ("BuyCandyButton1");
			Assert.Equal ("Pay for success", Find<UILabel> ("Notice").text);
			Assert.Equal (1500, Data.candyNumber);
			Assert.Equal ("1500", Find<UILabel> ("CandyNum").text);
			Assert.True (Data.RemoveAdd);
			Assert.Null (Find ("AdLable"));
		} finally {
			GoogleInAppBilling.answersPaid = false;
			Find ("MenuUI")?.SendMessage ("CanMakePayments", "isfale");
		}
		Engine.Run (2f);
		// The notice clears after two seconds.
		Assert.Equal ("", Find<UILabel> ("Notice").text);
	}

	[Fact]
	public void CandyBuysAnEggOnlyWithFourHundredCandies ()
	{
		Data.candyNumber = 799;
		Load ("MenuScene");
		Tap ("CandyBuyEggButton");
		// 799 candies buy one egg for 400, leaving 399; the second try is refused because 399 is
		// under 400.
		Assert.Equal (399, Data.candyNumber);
		Assert.Equal (1, Data.easterEggsNumber);
		Tap ("CandyBuyEggButton");
		Assert.Equal (399, Data.candyNumber);
		Assert.Equal ("Not enough candy", Find<UILabel> ("Notice").text);
	}

	[Fact]
	public void AdLableIsHiddenOnceAdsAreRemoved ()
	{
		Load ("MenuScene");
		Assert.NotNull (Find ("AdLable"));
		Data.RemoveAdd = true;
		// The flag is read on load, so the label disappears only after reloading.
		Load ("MenuScene");
		Assert.Null (Find ("AdLable"));
	}
}
