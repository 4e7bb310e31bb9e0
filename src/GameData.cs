using UnityEngine;

/// <summary>
/// The stored game data, kept across levels.
/// </summary>
public class GameData : MonoBehaviour 
{
		public		int							GameLevel = 0;//levels passed
		public		int							BackgroundCirculeNum = 0;//last background map number
		public		bool						RemoveAdd = false;//ads removed by a purchase
		public		int							candyNumber = 0;//candies owned
		public		int							easterEggsNumber = 0;//easter eggs owned
		public		int							musicSize = 1;//music on
		public		int							audioSize = 1;//sound on
		public		float						highScore = 0;//best height

		void Awake ()
		{
				// This keeps the object through level loads, so one object holds the counts and
				// Scenes.Data finds it instead of making another.
				DontDestroyOnLoad(gameObject);
		}
}
