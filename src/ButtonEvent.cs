using UnityEngine;
using System.Collections;

/// <summary>
/// Drives the in-game NGUI buttons: skills, pause, restart, back to menu, revival countdown and the
/// end screen.
/// </summary>
public class ButtonEvent : MonoBehaviour 
{
		public		GameObject					mainCamera;
	 	public		GameObject					pauseMenue;//pause menue
		public		GameObject					pauseButton;//pause button
		public		GameObject					continueGame;//continue game menue
		public		GameObject					gameEnd;//game end menue
		public 		GameObject					leftSkillUIButton;//left skill icon
		public		GameObject					rightSkill1UIButton;//right skill icon
		public		GameObject					rightSkill2UIButton;//right skill icon
        public      UISlider                    waitTimeslider; //time countdown
        public      UISprite                    resetEggsUI;//number countdown
        public      UILabel                     highScore;//high score lable
        public      UILabel                     candyNum;//eat candies sum lable
        public      Transform[]                 leftSkillButtonChildTransform;//storing left skill transform
        public		Transform[]					rightSkill1ButtonChildTransform;//storing right skill 1 transform
		public		Transform[]					rightSkill2ButtonChildTransform;//storing right skill 2 transform
		public		MusicController				backGroundMusicController;//background nusic controller
		public		MusicController				longSkillAudioMusicCOntroller;//long skill nusic controller
		public		Player						player;//trigger the Player component
		public		ControllerSkills			playercontroller;//trigger the PlayController component
		public		UISprite					skillMask;//skill cool down mask
        public      AudioClip                   buttonClip;//button clip
		
		private		 int							eatCandySum0;//eat candies sum
		private		 bool							quit_gameEndActive;//quit the gameEndActive
		private 	 GameData						gameData;//Game Data script
        /// <summary>
        /// Gate that lets ContinueGameUI run once per death; Update would otherwise call it every
        /// frame while dead.
        /// </summary>
        private      bool                           resurrctionAlready = true;//Rebirth button onable state
	   // Use this for initialization
		void Awake()
		{      gameData = GameObject.FindWithTag("GamDatMan").GetComponent<GameData>();
		}
		void Start () 
		{
				skillMask.fillAmount = 0;//initialize skillmask
				UIEventListener.Get (leftSkillUIButton).onClick +=ButtonPlayerSkillEvent;
				UIEventListener.Get(rightSkill1UIButton).onClick +=ButtonPlayerSkillEvent;
				UIEventListener.Get (rightSkill2UIButton).onClick +=ButtonPlayerSkillEvent;

		}
	

		void Update ()
		{
				// Reset to true only by continueGameUIInit after a revival.
				if(player.isdead&&resurrctionAlready)//when player hit the obstacle
				{
						ContinueGameUI();
				}
				LeftSkillCD();//left cool down
		}

        /// <summary>
        /// button audio
        /// </summary>
        private      void       PlayButtonAudio()
        {
            audio.PlayOneShot(buttonClip);
        }
        /// <summary>
        /// continue game UI
        /// </summary>
		private		 void		ContinueGameUI()
		{
            resurrctionAlready = false;
            // Zero or one revivals used shows the revival offer with the matching count; two or
            // more goes straight to the end screen.
            if (playercontroller.resurrectionTimes == 0)//show resurrection number 
            {
                resetEggsUI.spriteName = "One";
            }
            else if (playercontroller.resurrectionTimes == 1)
            {
                resetEggsUI.spriteName = "Two";
            }
            else//show the results 
            {
                GameEndUIEnable();
                return;
            }
            ContinueGameUIEable(true);//show continue game UI
            // Started by name so ContinueGameUIEable can stop it with StopCoroutine(string).
            StartCoroutine("ResurrectionTimeCountdown");//count down coroutine
		}
		private	  IEnumerator ResurrectionTimeCountdown()
		{  	  SkillButtonOnEnable(false);//close skill button
          	  gameData.SendMessage("PlayerIsResurrNow", true, SendMessageOptions.DontRequireReceiver);//stop building rhomboid 
	          // Five second window; the slider falls from 1 to 0 over it, sampled every 0.05 s.
	          float endTime = Time.time + 5.0f;
              while(Time.time <= endTime)
              {
                    waitTimeslider.value =( endTime-Time.time)/5.0f;//decrease progeress bar value
			        yield return new WaitForSeconds(0.05f);
              }
             waitTimeslider.value = 0.0f;
             ContinueGameUIEable(false);//Disabled the resurrection UI
             gameData.SendMessage("PlayerIsResurrNow", false, SendMessageOptions.DontRequireReceiver);//start building rhomboid
             // Reached only if the countdown runs out without the offer being closed.
             GameEndUIEnable();//when player selected to abandon resurrection, turn on the game end UI
             yield break;
		}
		/// <summary>
		/// continue Game UI state
		/// </summary>
		/// <param name="iseable">true is oppropriate</param>
		private		 void		  ContinueGameUIEable(bool iseable)
		{  StopCoroutine("ResurrectionTimeCountdown");//stop the coroutine
		   continueGame.SetActive(iseable);//continue game UI state
		   gameData.SendMessage("PlayerIsResurrNow", false, SendMessageOptions.DontRequireReceiver);//start building rhomboid
		}

        /// <summary>
        /// Turn on the game end UI
        /// </summary>
		private		 void	       GameEndUIEnable()
		{			mainCamera.SendMessage("ShowInterstitial");//display ads
					GameScene gamescene = mainCamera.GetComponent<GameScene>();
					highScore.text = gamescene.highlyLabel.text;
					candyNum.text = gamescene.eatCandySumLabel.text;
					gameEnd.SetActive(true);
					SkillButtonOnEnable(false);
					// Screenshot is taken after the end screen is shown so the shared image
					// includes the final score.
					mainCamera.SendMessage("HighestScoreScreenshot");//start the shot screen coroutine for the share
		}

		/// <summary>
		/// quit the gameEnd UI
		/// </summary>
		private		 void		QuitGameEndActive()
		{
				// Toggles the end screen off and back on; the flag keeps it from opening unless it
				// was closed here first.
				if(gameEnd.activeSelf)
				{
						gameEnd.SetActive(false);
						quit_gameEndActive = true;
				}else
				if(quit_gameEndActive)
				{
						gameEnd.SetActive(true);
				}
		}
		
		/// <summary>
		/// resurrection button
		/// </summary>
		public		 void ResurrectionPlayerEvent()
		{
			PlayButtonAudio();
			playercontroller.SendMessage("ResurrectionSkills");//Use the instikt skill
		}
		 /// <summary>
		 /// initialize continueGamdUI
		 /// </summary>
		 void continueGameUIInit()
		 {
			   SkillButtonOnEnable(true);
               resurrctionAlready = true;
               waitTimeslider.value = 1.0f;
			   skillMask.fillAmount = 0.0f;
		 }
		/// <summary>
		/// open the skill button
		/// </summary>
		/// <param name="isenable">true is oppropriate</param>
		public	void	SkillButtonOnEnable(bool isenable)
		{		leftSkillUIButton.collider.enabled = isenable;
				rightSkill1UIButton.collider.enabled = isenable;
				rightSkill2UIButton.collider.enabled = isenable;
				pauseButton.collider.enabled = isenable;
		}
		private	 void ButtonPlayerSkillEvent(GameObject game)
		{
				PlayButtonAudio();
				// Click sound still plays while dead, but no skill fires.
				if(player.isdead)
				{
						return;
				}
				
				Transform reSkillTransform=null;
                switch (game.name)//press the skill button
				{
						case "LeftSkill_1":
											reSkillTransform = leftSkillButtonChildTransform[0];
                                            // Slot holds no icon when empty or after its icon was
                                            // destroyed.
                                            if (!reSkillTransform)//if there is no skill, stop
                                            {
                                                return;
                                            }
                                            else
                                            {
                                                if (!DeterminePriority(reSkillTransform.tag))//determine skill priority
                                                {
                                                    return;
                                                }
                                            }
											// The left skill is reusable: its button is locked and
											// the mask filled instead of destroying the icon;
											// LeftSkillCD unlocks it.
											leftSkillUIButton.collider.enabled = false;
											if(skillMask)//change the icon of the skill
											{        skillMask.fillAmount = 1;
												     // Baseline candy count; each candy eaten after this
												     // clears part of the mask.
												     eatCandySum0=playercontroller.eatCandySum;
													
							                }break;
					   case "RightSkill_1":
											reSkillTransform = rightSkill1ButtonChildTransform[0];
                                            if (!reSkillTransform)//if there is no skill, stop
                                            {
                                                return;
                                            }
                                            else
                                            {
                                                if (!DeterminePriority(reSkillTransform.tag))//determine skill priority
                                                {
                                                    return;
                                                }
                                            }
											Destroy(reSkillTransform.gameObject);//destroy the skill icon
							                
											break;
					   case "RightSkill_2":
											reSkillTransform = rightSkill2ButtonChildTransform[0];
											if(!reSkillTransform)
											{
													return;
											}
											else
											{
													if(!DeterminePriority(reSkillTransform.tag))
													{
															return;
													}
											}
											Destroy(reSkillTransform.gameObject);//destroy the skill icon

											break;
				}
				// Reached only after a case has assigned a tag-checked transform; an unlisted
				// button name leaves reSkillTransform null.
				playercontroller.UIIconCallSkillFunciton(reSkillTransform.tag);//call the skill from the skill icon
		}
		//left skill cool down
		private	 void LeftSkillCD()
		{
				if(skillMask)
				{
						// Cooldown is held while a priority 5 buff is active and stops once the
						// mask is empty.
						if(playercontroller.currentBuffePriority == 5||skillMask.fillAmount==0)
						{
								return;
						}
						if(playercontroller.eatCandySum-eatCandySum0>=1)
						{
								// 0.005 per candy, so 200 candies clear a full mask.
								skillMask.fillAmount-=0.005f;
								eatCandySum0 = playercontroller.eatCandySum;
								// Exact float comparison; NGUI clamps fillAmount to 0, which is
								// what lets this test reach zero.
								if(skillMask.fillAmount==0)
								{
										leftSkillUIButton.collider.enabled = true;
								}
						}
				}
		}
		//Pause event
		public	 void ButtonPauseEvent()
		{       if(gameEnd.activeSelf)
				{
						return;
				}
				PlayButtonAudio();
				ApplacitonPause(true);

				pauseMenue.SetActive(true);
				// timeScale is set after the audio is paused so music and player state freeze
				// together.
				Time.timeScale =0.0f;
		    	
		}
		//continue game
		public	 void ButtonContinueEvent()
		{   
				// Restored first because scene loads and coroutines waiting on scaled time would
				// stall at zero.
				Time.timeScale =1.0f;
                PlayButtonAudio();
				ApplacitonPause(false);
				pauseMenue.SetActive(false);

		}
		//restart game
		public	void ButtonSatrtGame()
		{
				Time.timeScale =1.0f;
                PlayButtonAudio();
				mainCamera.SendMessage("SaveCandyNumAndHighNumData");
				Debug.Log("second");
				Application.LoadLevel("GameScene");
				
		}
		//back to the menu
		public	 void ButtonBackMenuEvent()
		{
				Time.timeScale =1.0f;
                PlayButtonAudio();
				mainCamera.SendMessage("SaveCandyNumAndHighNumData");
                Application.LoadLevel("MenuSceneLoading");
		}
		//pause player, backgroundSound and player skill sound
		private	 void ApplacitonPause(bool ispause)
		{   
				player.isPause = ispause;

				backGroundMusicController.OnApplactionPause(ispause);
				longSkillAudioMusicCOntroller.OnApplactionPause(ispause);
		}
		/// <summary>
		/// storaging  skill button transform assigned by button transform script
		/// </summary>
		/// <param name="childgame">trannsform</param>
		/// <param name="skillButtonName">button name stored transform</param>
		public		  void SkillButtonChildGameObjectMessage(Transform childgame,string skillButtonName)
		{
		    // Called by the skill button scripts when they assign or change an icon; only slot 0
		    // of each array is used.
		    switch(skillButtonName)
				{
						case "LeftSkill_1":leftSkillButtonChildTransform[0] = childgame;
						break;
					    case "RightSkill_1":rightSkill1ButtonChildTransform[0] = childgame;
						break;
					    case "RightSkill_2":rightSkill2ButtonChildTransform[0] = childgame;
						break;
				}
		}
		/// <summary>
		/// A skill may run only if its priority is at least the active buff's; unknown tags get -5.
		/// </summary>
		private bool DeterminePriority(string skillname)
		{
			int priority = -5;
            switch (skillname)
			{
			   case "Candybag":priority = 5;
					break;
			   case "BubbleGum":priority = 2;
					break;
			   case "Soda":priority = 5;
					break;
			   case "JellyGreen":priority = 2;
					break;
			   case "MagnetCandy":priority = 2;
					break;
			   default:priority = -5;
					break;
			}
			if(priority>=playercontroller.currentBuffePriority)
			{ 
				return true;
			}
			else
				return false;
		}
}
