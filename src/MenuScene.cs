/*
 * Runs the main menu. The button handlers read the name of the clip now playing on layer 0 of
 * menuUIAnimator and use it as the menu's state, then fire an open or close trigger for the menu,
 * shop, power, leaderboard or sound panel. Each open or close helper also plays the click clip and
 * starts a coroutine that hides or shows the start-game button 0.2 s later; shop and power also
 * show or hide the candy and egg counters. The music and sound toggles swap icon textures, store
 * the level in the shared GameData and message the scene's audio objects.
 */
using UnityEngine;
using System.Collections;

public class MenuScene : MonoBehaviour
{
	/// <summary>
	/// The name of this animator's current clip is the only record of which panel is open, so every
	/// Button handler reads it before acting.
	/// </summary>
	public Animator menuUIAnimator = null;
	/// <summary>
	/// Filled in Awake so that Start can already read the stored music and sound levels.
	/// </summary>
	private GameData gameData = null;

	public MeshRenderer musicRender = null;
	public MeshRenderer soundRender = null;
	public GameObject startGameButton = null;
	/// <summary>
	/// Indexed by the stored level: entry 0 goes with musicSize 0 and entry 1 with musicSize 1.
	/// soundTexture is used the same way with audioSize.
	/// </summary>
	public Texture2D[] musicTexture = null;
	public Texture2D[] soundTexture = null;

	public AudioSource backMusic = null;
	public AudioSource buttonAudio = null;
	/// <summary>
	/// clips[0] is the background loop started in Start, and clips[1] is the click played by
	/// ButtonSoundPlay.
	/// </summary>
	public AudioClip[] clips = null;

	public UILabel candyNum = null;
	public UILabel eggNum = null;
	public GameObject uieggCandyLable = null;
	public GameObject moreGame = null;

	public UILabel noticeLable = null;
	/// <summary>
	/// Records whether the more-games panel is slid out, so MoreGame knows which way to move it
	/// next.
	/// </summary>
	private bool isopenMoreGame = false;

	private void Awake ()
	{
		// If no object carries this tag, FindWithTag returns null and GetComponent throws a
		// NullReferenceException.
		gameData = GameObject.FindWithTag ("GamDatMan").GetComponent<GameData> ();
	}

	private void Start ()
	{

		backMusic.audio.clip = clips [0];

		backMusic.audio.Play ();

		// The counters stay hidden until the shop or power panel opens.
		CandyAndEggNumUIlableenable (false);

		InitMusicAndSound ();

	}
	
	private void Update ()
	{
	
	}

	private void CandyAndEggNumUIlableDisplay ()
	{
		candyNum.text = gameData.candyNumber.ToString ();
		eggNum.text = gameData.easterEggsNumber.ToString ();
	}

	private void CandyAndEggNumUIlableenable (bool enable)
	{
		uieggCandyLable.SetActive (enable);
	}

	/// <summary>
	/// Closes whichever panel is open, judged by the current clip. Any other clip, including "null"
	/// when the layer has no clip, does nothing.
	/// </summary>
	public void AllButtonAnimatorOut ()
	{
		string clipName = CurrentAnimationClipName ();
		Debug.Log (clipName);
		switch (clipName) {
		case "MenuIntoLoop":
			ButtonMenuOut ();
			break;
		
		case "SoundInto":
			ButtonSoundOut ();
			break;

		case "PowerInto":
			ButtonPowerOut();
			break;

		case "ShopInto":
			ButtonShopOut();
			break;

		case "LeaderboardInto":
			ButtonLeaderboardOut();
			break;

		default:
			break;
		}
	}

	/// <summary>
	/// Works as a toggle. "MenuLoop" opens the menu and "MenuIntoLoop" closes it, while clicks
	/// during any other clip, such as a transition, are ignored.
	/// </summary>
	public void ButtonMenu ()
	{
		if (CurrentAnimationClipName () == "MenuLoop") {
			ButtonMenuInto ();
		} else if (CurrentAnimationClipName () == "MenuIntoLoop") {
			ButtonMenuOut ();
		}		
	}

	/// <summary>
	/// The shop opens only from the opened menu ("MenuIntoLoop"). Opening it copies the current
	/// candy and egg totals from gameData into the labels.
	/// </summary>
	public void ButtonShop ()
	{
		if (CurrentAnimationClipName () == "MenuIntoLoop") {
			ButtonShopInto ();
			CandyAndEggNumUIlableDisplay ();
		} else if (CurrentAnimationClipName () == "ShopInto") {
			ButtonShopOut ();
		}		
	}

	public void ButtonLeaderboard ()
	{
		if (CurrentAnimationClipName () == "MenuIntoLoop") {
			ButtonLeaderboardInto ();
		} else if (CurrentAnimationClipName () == "LeaderboardInto") {
			ButtonLeaderboardOut ();
		}		
	}

	public void ButtonPower ()
	{
		if (CurrentAnimationClipName () == "MenuIntoLoop") {
			ButtonPowerInto ();
			CandyAndEggNumUIlableDisplay ();
		} else if (CurrentAnimationClipName () == "PowerInto") {
			ButtonPowerOut ();
		}		
	}

	public void ButtonSound ()
	{
		if (CurrentAnimationClipName () == "MenuIntoLoop") {
			ButtonSoundInto ();
		} else if (CurrentAnimationClipName () == "SoundInto") {
			ButtonSoundOut ();
		}		
	}

	/// <summary>
	/// Like AllButtonAnimatorOut, but it reacts only to the open menu or sound panel.
	/// </summary>
	public void MenuAndSoundAnimationQuit ()
	{
		string clipName = CurrentAnimationClipName ();
		Debug.Log (clipName);
		switch (clipName) {
		case "MenuIntoLoop":
			ButtonMenuOut ();
			break;

		case "SoundInto":
			ButtonSoundOut ();
			break;
			
		default:
			break;
		}
	}

	private void ButtonMenuInto ()
	{
		menuUIAnimator.SetTrigger ("menuInto");
		ButtonSoundPlay ();
	}
	
	private void ButtonMenuOut ()
	{
		menuUIAnimator.SetTrigger ("menuOut");
		ButtonSoundPlay ();
	}

	/// <summary>
	/// Opening the shop shows the counters and schedules the start button to hide, so it cannot be
	/// pressed over the panel.
	/// </summary>
	private void ButtonShopInto ()
	{
		menuUIAnimator.SetTrigger ("shopInto");
		CandyAndEggNumUIlableenable (true);
		ButtonSoundPlay ();
		StartCoroutine (StartGameButtonEnable (false));
	}

	private void ButtonShopOut ()
	{
		menuUIAnimator.SetTrigger ("shopOut");
		CandyAndEggNumUIlableenable (false);
		ButtonSoundPlay ();	
		StartCoroutine (StartGameButtonEnable (true));		
	}

	private void ButtonLeaderboardInto ()
	{
		menuUIAnimator.SetTrigger ("leaderboardInto");
		ButtonSoundPlay ();
		StartCoroutine (StartGameButtonEnable (false));
		
	}

	private void ButtonLeaderboardOut ()
	{
		menuUIAnimator.SetTrigger ("leaderboardOut");
		ButtonSoundPlay ();	
		StartCoroutine (StartGameButtonEnable (true));		
	}

	private void ButtonPowerInto ()
	{
		menuUIAnimator.SetTrigger ("powerInto");
		CandyAndEggNumUIlableenable (true);
		ButtonSoundPlay ();
		StartCoroutine (StartGameButtonEnable (false));
	}

	private void ButtonPowerOut ()
	{
		menuUIAnimator.SetTrigger ("powerOut");
		CandyAndEggNumUIlableenable (false);		
		ButtonSoundPlay ();
		StartCoroutine (StartGameButtonEnable (true));
	}

	private void ButtonSoundInto ()
	{
		menuUIAnimator.SetTrigger ("soundInto");		
		ButtonSoundPlay ();	
		StartCoroutine (StartGameButtonEnable (false));
	}	

	private void ButtonSoundOut ()
	{
		menuUIAnimator.SetTrigger ("soundOut");		
		StartCoroutine (StartGameButtonEnable (true));
	}

	/// <summary>
	/// The texture-name check decides whether the change applies. When it does, the icon becomes
	/// entry 1, the level is stored as 1, and the object named "BackGroundMusic" is told to re-read
	/// it; if that object is missing, Find returns null and the call throws.
	/// </summary>
	public void MusicSizeSetUpON ()
	{
		if (musicRender.material.mainTexture.name != "music_OFF") {
			GameObject anObject = GameObject.Find ("BackGroundMusic");
			musicRender.material.mainTexture = musicTexture [1];
			gameData.musicSize = 1;
			anObject.SendMessage ("MusicSize");
			ButtonSoundPlay ();
		}
	}

	public void MusicSizeSetUpOFF ()
	{
		Debug.Log (13333);
		if (musicRender.material.mainTexture.name != "music_ON") {
			GameObject anObject = GameObject.Find ("BackGroundMusic");
			musicRender.material.mainTexture = musicTexture [0];
			gameData.musicSize = 0;
			anObject.SendMessage ("MusicSize");
			ButtonSoundPlay ();

		}

	}

	/// <summary>
	/// Same pattern as the music toggle, but it stores audioSize and messages the object named
	/// "ButtonMusic".
	/// </summary>
	public void SoundSizeSetUpON ()
	{
		if (soundRender.material.mainTexture.name != "soundFX_OFF") {
			GameObject anObject = GameObject.Find ("ButtonMusic");
			soundRender.material.mainTexture = soundTexture [1];
			gameData.audioSize = 1;
			anObject.gameObject.SendMessage ("ButtonAudioSize");
			ButtonSoundPlay ();
		}
	}

	public void SoundSizeSetUpOFF ()
	{
		if (soundRender.material.mainTexture.name != "soundFX_ON") {
			
			GameObject anObject = GameObject.Find ("ButtonMusic");
			soundRender.material.mainTexture = soundTexture [0];
			gameData.audioSize = 0;
			anObject.gameObject.SendMessage ("ButtonAudioSize");
			ButtonSoundPlay ();
		}
	}

	/// <summary>
	/// The click is started before the synchronous level load.
	/// </summary>
	public void LoadingScene ()
	{
		ButtonSoundPlay ();
		LoadingScenesName ("GameSceneLoading");
	}

	private void LoadingScenesName (string scenename)
	{
		Debug.Log ("laoding");
		Application.LoadLevel (scenename);
	}

	/// <summary>
	/// Each call runs as its own coroutine. After a quick open and close, both are pending, and
	/// whichever finishes last decides the button's final state.
	/// </summary>
	private IEnumerator StartGameButtonEnable (bool buttonenable)
	{
		yield return new WaitForSeconds (0.2f);
		startGameButton.SetActive (buttonenable);
	}

	private void AnimatorParametersState (string parameters)
	{
		
	}

	private void ButtonSoundPlay ()
	{
		buttonAudio.PlayOneShot (clips [1]);
	}

	/// <summary>
	/// Returns the name of the first clip on layer 0, or the literal "null" when there is none; no
	/// handler's case matches that name.
	/// </summary>
	private string CurrentAnimationClipName ()
	{
		AnimationInfo[] clipStates = menuUIAnimator.GetCurrentAnimationClipState (0);

		if (clipStates.Length > 0) {
			return clipStates [0].clip.name;
		} else {
			return "null";
		}
	}

	/// <summary>
	/// Matches the icons to the stored levels. Only levels 0 and 1 are handled, so any other value
	/// leaves the icon as it is.
	/// </summary>
	private void InitMusicAndSound ()
	{
		if (gameData.musicSize == 1 && musicRender.material.mainTexture.name != "music_OFF") {
			musicRender.material.mainTexture = musicTexture [1];
		} else if (gameData.musicSize == 0 && musicRender.material.mainTexture.name != "music_ON") {
			musicRender.material.mainTexture = musicTexture [0];
		}

		if (gameData.audioSize == 1 && soundRender.material.mainTexture.name != "soundFX_OFF") {
			soundRender.material.mainTexture = soundTexture [1];
		} else if (gameData.audioSize == 0 && soundRender.material.mainTexture.name != "soundFX_ON") {
			soundRender.material.mainTexture = soundTexture [0];
		}

	}

	/// <summary>
	/// Each click alternates between sliding the list open and closed, so the relative moves in
	/// MoreGameListMove cancel out.
	/// </summary>
	public void MoreGame ()
	{
		ButtonSoundPlay ();

		if (!isopenMoreGame) {
			MoreGameListMove (true);
			isopenMoreGame = true;
		} else {
			MoreGameListMove (false);
			isopenMoreGame = false;
		}	
	}

	public void MoreGameButtonOne ()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.GARROMEX.ZergsComing");
	}

	public void MoreGameButtonTwo ()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.RalviNia.LuckyWord");
	}

	/// <summary>
	/// TransformPoint is relative to the panel's current transform, so opening moves it 453 local
	/// units left of where it is now, over 0.2 s. Opening also hides the MoreGameButton and enables
	/// the texture's collider; closing moves it 453 units back and reverses both.
	/// </summary>
	private void MoreGameListMove (bool isMovetoleft)
	{
		GameObject moreTexture = moreGame.transform.FindChild ("Texture").gameObject;
		GameObject mBtn = moreGame.transform.FindChild ("MoreGameButton").gameObject;
		if (isMovetoleft) {
			mBtn.SetActive (false);
			Vector3 location = moreGame.transform.TransformPoint (-453, 0, 0);
			iTween.MoveTo (moreGame, location, 0.2f);
			moreTexture.collider.enabled = true;
		} else {
			Vector3 location = moreGame.transform.TransformPoint (453, 0, 0);
			iTween.MoveTo (moreGame, location, 0.2f);
			moreTexture.collider.enabled = false;
			mBtn.SetActive (true);
		}	
	}

	private void NoticeInfoLable (string mes)
	{
		noticeLable.text = mes;
	}

	/// <summary>
	/// The message stays for 2 s. Each call clears the label at its own 2 s mark, so an older call
	/// can blank a newer message early.
	/// </summary>
	private IEnumerator ShortTimeNoticInfoLable (string mes)
	{
		noticeLable.text = mes;		
		yield return new WaitForSeconds (2f);	
		noticeLable.text = string.Empty;
	}
}
