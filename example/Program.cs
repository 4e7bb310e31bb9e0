// The host's part, which Unity and the scene files do in the game: the scene table that builds each
// level with the fields the scene files would set, and the input: a button's name taps it, `wait N`
// lets N seconds pass.
using System;
using System.Linq;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Each entry is the builder that Engine.LoadNextLevel runs after it has destroyed the root
	/// objects not kept by DontDestroyOnLoad, and a name with no entry loads an empty level. The
	/// GameSceneLoading builder only asks again. That works because LoadNextLevel clears its
	/// request before building, so GameScene is built at the end of the next frame.
	/// </summary>
	public static void Register ()
	{
		Engine.scenes ["MenuSceneLoading"] = MenuSceneLoading;
		Engine.scenes ["MenuScene"] = MenuScene;
		Engine.scenes ["GameSceneLoading"] = () => Application.LoadLevel ("GameScene");
		Engine.scenes ["GameScene"] = GameScene;
	}

	/// <summary>
	/// The stored game data, made once: it stays across levels.
	/// </summary>
	public static GameData Data ()
	{
		// FindWithTag only sees active objects. The new object survives a level load only once a
		// frame has run GameData's Awake, which calls DontDestroyOnLoad on it.
		GameObject data = GameObject.FindWithTag ("GamDatMan");
		if (data == null) {
			data = new GameObject ("GameData") { tag = "GamDatMan" };
			data.AddComponent<GameData> ();
		}
		return data.GetComponent<GameData> ();
	}

	public static void MenuSceneLoading ()
	{
		// Makes the stored data in the first level, so every later level finds it by its tag.
		Data ();
		new GameObject ("MenuSceneLoading").AddComponent<MenuSceneLoading> ();
	}

	/// <summary>
	/// With a null parent the object is a root, which the next level load destroys unless it is
	/// kept. A child is destroyed with its root.
	/// </summary>
	static GameObject Child (string name, GameObject parent)
	{
		GameObject go = new GameObject (name);
		if (parent != null)
			go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>
	/// A button: a collider for the tap, and the call its button message makes.
	/// </summary>
	static GameObject Button (string name, GameObject parent, Action click = null)
	{
		GameObject go = Child (name, parent);
		// UICamera.Tap only picks objects with an enabled Collider, so without one the button
		// could not be tapped.
		go.AddComponent<Collider> ();
		// Tap sends OnClick, which UIEventListener turns into onClick. With no click no listener
		// is added here, so a tap does nothing unless another script adds one.
		if (click != null)
			UIEventListener.Get (go).onClick += g => click ();
		return go;
	}

	static T Widget<T> (string name, GameObject parent) where T : Component, new()
	{
		return Child (name, parent).AddComponent<T> ();
	}

	static AudioSource Audio (string name)
	{
		// Audio objects are roots, so each level builds its own and the previous ones go with the
		// load.
		return Child (name, null).AddComponent<AudioSource> ();
	}

	static MeshRenderer Mesh (string name, GameObject parent, string texture)
	{
		MeshRenderer mesh = Widget<MeshRenderer> (name, parent);
		mesh.material.mainTexture = new Texture2D (texture);
		return mesh;
	}

	public static void MenuScene ()
	{
		GameObject ui = new GameObject ("MenuUI");
		MenuScene menu = ui.AddComponent<MenuScene> ();
		ShopAndPurches shop = ui.AddComponent<ShopAndPurches> ();
		// The animator starts in MenuLoop. SetTrigger only moves on a matching (state, trigger)
		// pair, so any other trigger leaves the state as it is.
		Animator animator = menu.menuUIAnimator = ui.AddComponent<Animator> ();
		animator.state = "MenuLoop";
		animator.transitions [("MenuLoop", "menuInto")] = "MenuIntoLoop";
		animator.transitions [("MenuIntoLoop", "menuOut")] = "MenuLoop";
		foreach (string panel in new[] { "Shop", "Leaderboard", "Power", "Sound" }) {
			// For "Shop" this adds MenuIntoLoop --shopInto--> ShopInto and ShopInto --shopOut-->
			// MenuIntoLoop. A panel therefore opens only from MenuIntoLoop and closes back to it.
			animator.transitions [("MenuIntoLoop", panel.ToLower () + "Into")] = panel + "Into";
			animator.transitions [(panel + "Into", panel.ToLower () + "Out")] = "MenuIntoLoop";
		}

		AudioSource music = Audio ("BackGroundMusic");
		// The chained assignment makes menuMusic the very clip object given to BackGroundMusic,
		// and clips[0] below holds that same object.
		AudioClip menuMusic = music.gameObject.AddComponent<BackGroundMusic> ().backGroundMusic = new AudioClip ("menu_music");
		AudioSource buttons = Audio ("ButtonMusic");
		buttons.gameObject.AddComponent<LongAudioSize> ();
		menu.backMusic = music;
		menu.buttonAudio = buttons;
		menu.clips = new[] { menuMusic, new AudioClip ("button") };
		// Both switches start on their ON textures, which are the first entries of the texture
		// pairs set below.
		menu.musicRender = Mesh ("MusicSwitch", ui, "music_ON");
		menu.soundRender = Mesh ("SoundSwitch", ui, "soundFX_ON");
		menu.musicTexture = new[] { new Texture2D ("music_ON"), new Texture2D ("music_OFF") };
		menu.soundTexture = new[] { new Texture2D ("soundFX_ON"), new Texture2D ("soundFX_OFF") };

		// Tap takes the first active, tappable object with the typed name. Each button name must
		// therefore differ from every other one that can be active at the same time.
		Button ("Menu", ui, menu.ButtonMenu);
		Button ("Shop", ui, menu.ButtonShop);
		Button ("Leaderboard", ui, menu.ButtonLeaderboard);
		Button ("Power", ui, menu.ButtonPower);
		Button ("Sound", ui, menu.ButtonSound);
		Button ("AllButtonOut", ui, menu.AllButtonAnimatorOut);
		Button ("MenuAndSoundQuit", ui, menu.MenuAndSoundAnimationQuit);
		Button ("MusicON", ui, menu.MusicSizeSetUpON);
		Button ("MusicOFF", ui, menu.MusicSizeSetUpOFF);
		Button ("SoundON", ui, menu.SoundSizeSetUpON);
		Button ("SoundOFF", ui, menu.SoundSizeSetUpOFF);
		menu.startGameButton = Button ("StartGame", ui, menu.LoadingScene);

		menu.moreGame = Child ("MoreGame", ui);
		// The Texture object's collider is switched off, so tapping Texture prints that there is
		// nothing to tap. MoreGameButton beside it reaches the same MoreGame call.
		Button ("Texture", menu.moreGame, menu.MoreGame).collider.enabled = false;
		Button ("MoreGameButton", menu.moreGame, menu.MoreGame);
		Button ("MoreGameOne", menu.moreGame, menu.MoreGameButtonOne);
		Button ("MoreGameTwo", menu.moreGame, menu.MoreGameButtonTwo);

		menu.uieggCandyLable = Child ("EggCandyLable", ui);
		menu.candyNum = Widget<UILabel> ("CandyNum", menu.uieggCandyLable);
		menu.eggNum = Widget<UILabel> ("EggNum", menu.uieggCandyLable);
		menu.noticeLable = Widget<UILabel> ("Notice", ui);
		shop.adlable = Child ("AdLable", ui);
		shop.buyCandyButton1 = Button ("BuyCandyButton1", ui);
		shop.buyCandyButton2 = Button ("BuyCandyButton2", ui);
		shop.buyCandyButton3 = Button ("BuyCandyButton3", ui);
		shop.buyEggButton1 = Button ("BuyEasterEggButton1", ui);
		shop.buyEggButton2 = Button ("BuyEasterEggButton2", ui);
		shop.buyEggButton3 = Button ("BuyEasterEggButton3", ui);
		shop.candyBuyEggButton = Button ("CandyBuyEggButton", ui);
	}

	public static void GameScene ()
	{
		// Data is fetched first so the GameData object exists even when GameScene is the first
		// level loaded. GameScene's and ControllerSkills' Awake look it up by the GamDatMan tag on
		// the next frame, after this builder has made every object.
		GameData data = Data ();
		GameObject camera = new GameObject ("Main Camera");
		GameScene scene = camera.AddComponent<GameScene> ();
		SocialShare share = camera.AddComponent<SocialShare> ();
		camera.AddComponent<AdMob> ();
		// The Player tag is set in the initializer because GameScene's Awake finds the player by
		// that tag.
		GameObject playerObject = new GameObject ("Player") { tag = "Player" };
		Player player = playerObject.AddComponent<Player> ();
		ControllerSkills skills = playerObject.AddComponent<ControllerSkills> ();

		BackGround background = new GameObject ("BackGround").AddComponent<BackGround> ();
		background.gamedata = data;
		// Range(1, 5) yields 1 to 5, so the textures are map_001 to map_005.
		background.backgroundtextures = Enumerable.Range (1, 5).Select (i => new Texture2D ("map_00" + i)).ToArray ();
		background.backGround0 = Child ("BackGround0", background.gameObject).transform;
		background.backGround1 = Child ("BackGround1", background.gameObject).transform;
		background.mesh0 = Mesh ("mesh", background.backGround0.gameObject, "map_001");
		background.mesh1 = Mesh ("mesh1", background.backGround1.gameObject, "map_001");
		Child ("Cloud", background.backGround0.gameObject);
		Child ("Stars_popcorn", background.backGround0.gameObject);

		AudioSource music = Audio ("BackGroundMusic");
		music.gameObject.AddComponent<BackGroundMusic> ().backGroundMusic = new AudioClip ("game_music");
		AudioSource longSkill = Audio ("LongSkillAudio");
		longSkill.gameObject.AddComponent<LongAudioSize> ();
		AudioSource shortSkill = Audio ("SkillAudio");
		shortSkill.gameObject.AddComponent<LongAudioSize> ();
		PlayerSkillMusic skillMusic = new GameObject ("PlayerSkillMusic").AddComponent<PlayerSkillMusic> ();
		skillMusic.audios = new[] { longSkill, shortSkill };
		// The names follow the order of ControllerSkills.skillNames, whose index picks the clip:
		// MagnetCandy, at index 4, plays MagnetCandy_music.
		skillMusic.skillMusic = new[] { "Candybag", "BubbleGum", "Soda", "JellyGreen", "MagnetCandy" }.Select (s => new AudioClip (s + "_music")).ToArray ();
		skills.playerSkillMusic = skillMusic;

		GameObject ui = new GameObject ("UI");
		ui.AddComponent<AudioSource> ();
		ui.AddComponent<LongAudioSize> ();
		ButtonEvent events = ui.AddComponent<ButtonEvent> ();
		// The UI object is given, not the ButtonEvent, because ResurrectionSkills reaches
		// ButtonEvent through SendMessage on that object.
		skills.buttonEvent = ui;
		events.mainCamera = camera;
		events.player = player;
		events.playercontroller = skills;
		events.buttonClip = new AudioClip ("button");
		events.backGroundMusicController = music.gameObject.AddComponent<MusicController> ();
		events.longSkillAudioMusicCOntroller = longSkill.gameObject.AddComponent<MusicController> ();
		scene.highlyLabel = Widget<UILabel> ("HighlyLabel", ui);
		scene.eatCandySumLabel = Widget<UILabel> ("EatCandySumLabel", ui);

		events.pauseButton = Button ("PauseButton", ui, events.ButtonPauseEvent);
		events.pauseMenue = Child ("PauseMenu", ui);
		// While PauseMenu is hidden its buttons are not active in the hierarchy, so Tap cannot
		// reach Continue, Restart or BackMenu until it is shown. The same holds for ContinueGame
		// and GameEnd below.
		events.pauseMenue.SetActive (false);
		Button ("Continue", events.pauseMenue, events.ButtonContinueEvent);
		Button ("Restart", events.pauseMenue, events.ButtonSatrtGame);
		Button ("BackMenu", events.pauseMenue, events.ButtonBackMenuEvent);

		events.continueGame = Child ("ContinueGame", ui);
		events.continueGame.SetActive (false);
		Button ("Resurrection", events.continueGame, events.ResurrectionPlayerEvent);
		events.waitTimeslider = Widget<UISlider> ("WaitTime", events.continueGame);
		events.resetEggsUI = Widget<UISprite> ("ResetEggs", events.continueGame);

		events.gameEnd = Child ("GameEnd", ui);
		events.gameEnd.SetActive (false);
		events.highScore = Widget<UILabel> ("HighScore", events.gameEnd);
		events.candyNum = Widget<UILabel> ("CandyNum", events.gameEnd);
		share.facebook = Button ("Facebook", events.gameEnd);
		share.twitter = Button ("Twitter", events.gameEnd);
		share.sharelable = Widget<UILabel> ("ShareLable", events.gameEnd);
		Button ("EndRestart", events.gameEnd, events.ButtonSatrtGame);
		Button ("EndBackMenu", events.gameEnd, events.ButtonBackMenuEvent);
		// SendMessage reaches every script on the UI object that has a QuitGameEndActive method,
		// and logs an error if none has one.
		Button ("QuitGameEnd", ui, () => ui.SendMessage ("QuitGameEndActive"));

		events.leftSkillUIButton = Button ("LeftSkill_1", ui);
		events.rightSkill1UIButton = Button ("RightSkill_1", ui);
		events.rightSkill2UIButton = Button ("RightSkill_2", ui);
		events.skillMask = Widget<UISprite> ("SkillMask", events.leftSkillUIButton);
		GameObject icon = Child ("SkillIcon", events.leftSkillUIButton);
		// MagnetCandy is one of the tags that ControllerSkills.UIIconCallSkillFunciton accepts
		// (index 4, priority 2). An unknown tag makes that method return at once.
		icon.tag = "MagnetCandy";
		events.leftSkillButtonChildTransform = new[] { icon.transform };
		// The two right-hand buttons' arrays each hold one empty slot.
		events.rightSkill1ButtonChildTransform = new Transform[1];
		events.rightSkill2ButtonChildTransform = new Transform[1];
	}
}

public static class Program
{
	public static void Main ()
	{
		// Register must come first, because LoadNextLevel looks the level up in Engine.scenes and
		// builds nothing for a missing name.
		Scenes.Register ();
		// LoadLevel only records the request. The first frame loads MenuSceneLoading at its end,
		// and the scripts' Awake runs in the frame after that. Run(1) is 50 frames of 0.02 s.
		Application.LoadLevel ("MenuSceneLoading");
		Engine.Run (1);
		string line;
		while ((line = Console.ReadLine ()) != null) {
			// The input is trimmed, so a bare "wait" is not a wait but a tap on a button named
			// wait.
			line = line.Trim ();
			if (line.StartsWith ("wait ")) {
				// The frame count is rounded: "wait 2.5" runs 125 frames and "wait 0.01" runs
				// none. InvariantCulture reads a dot as the decimal point, and text that is not a
				// number throws and ends the loop.
				Engine.Run (float.Parse (line.Substring (5), System.Globalization.CultureInfo.InvariantCulture));
			} else if (line.Length > 0) {
				// Every tap, whether an object was found or not, is followed by half a second,
				// which is 25 frames.
				UICamera.Tap (line);
				Engine.Run (0.5f);
			}
		}
	}
}
