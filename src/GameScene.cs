using UnityEngine;

/// <summary>
/// Shows the height climbed and the candies eaten this run, and keeps them when the run ends.
/// </summary>
public class GameScene : MonoBehaviour 
{
		public		UILabel						highlyLabel;//height lable
		public		UILabel						eatCandySumLabel;//eat candies sum lable
		private		Player						player;
		private		ControllerSkills			playercontroller;
		private		GameData					gameData;
		private		float						highly = 0;//height climbed

		void Awake ()
		{
				GameObject playerObject = GameObject.FindWithTag("Player");
				player = playerObject.GetComponent<Player>();
				playercontroller = playerObject.GetComponent<ControllerSkills>();
				gameData = GameObject.FindWithTag("GamDatMan").GetComponent<GameData>();
		}

		void Update ()
		{
				if(player.isdead||player.isPause)
				{
						return;
				}
				highly += player.moveDirection.y*Time.deltaTime;
				highlyLabel.text = ((int)highly).ToString();
				eatCandySumLabel.text = playercontroller.eatCandySum.ToString();
		}

		/// <summary>
		/// add the candies of this run and keep the best height
		/// </summary>
		void SaveCandyNumAndHighNumData ()
		{
				gameData.candyNumber += playercontroller.eatCandySum;
				if(highly>gameData.highScore)
				{
						gameData.highScore = highly;
				}
		}
}
