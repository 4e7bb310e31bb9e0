using UnityEngine;
using System.Collections;

/// <summary>
/// Starts the skills that the skill icons call, and the revival bought with easter eggs.
/// </summary>
public class ControllerSkills : MonoBehaviour 
{
		public		int							resurrectionTimes = 0;//revivals used
		public		int							eatCandySum = 0;//candies eaten this run
		public		int							currentBuffePriority = 0;//priority of the active skill
		public		float						skillTime = 10.0f;//how long a skill lasts
		public		PlayerSkillMusic			playerSkillMusic;//skill music
		public		GameObject					buttonEvent;//the object of the ButtonEvent script
		private		Player						player;
		private		GameData					gameData;
		/// <summary>
		/// skill tags; the place of a tag is the index of its clip in PlayerSkillMusic
		/// </summary>
		private		string[]					skillNames = {"Candybag","BubbleGum","Soda","JellyGreen","MagnetCandy"};
		private		int[]						skillPriorities = {5,2,5,2,2};

		void Awake ()
		{
				player = GetComponent<Player>();
				gameData = GameObject.FindWithTag("GamDatMan").GetComponent<GameData>();
		}

		/// <summary>
		/// start the skill of the icon
		/// </summary>
		/// <param name="skillTag">icon tag</param>
		public void UIIconCallSkillFunciton(string skillTag)
		{
				int index = System.Array.IndexOf(skillNames,skillTag);
				if(index==-1)
				{
						return;
				}
				currentBuffePriority = skillPriorities[index];
				playerSkillMusic.PlayMusic(index,true);
				StopCoroutine("SkillTimeCountdown");//a new skill restarts the time
				StartCoroutine("SkillTimeCountdown");
		}

		private IEnumerator SkillTimeCountdown()
		{
				yield return new WaitForSeconds(skillTime);
				currentBuffePriority = 0;
				playerSkillMusic.PlayMusic(-1,false);
		}

		/// <summary>
		/// revive the player for resurrectionTimes+1 easter eggs
		/// </summary>
		void ResurrectionSkills()
		{
				int eggs = resurrectionTimes+1;
				if(gameData.easterEggsNumber<eggs)
				{
						return;
				}
				gameData.easterEggsNumber -= eggs;
				resurrectionTimes++;
				player.isdead = false;
				buttonEvent.SendMessage("ContinueGameUIEable",false);
				buttonEvent.SendMessage("continueGameUIInit");
		}
}
