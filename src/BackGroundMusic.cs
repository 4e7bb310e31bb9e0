/*
 * Sets this object's audio source volume from the shared game data in Awake, then plays the
 * assigned clip in Start.
 */
using UnityEngine;

public class BackGroundMusic : MonoBehaviour {
	
		public		 AudioClip				backGroundMusic;
		private		 GameData				gamData;

		void Awake ()
		{
			gamData = GameObject.FindGameObjectWithTag("GamDatMan").GetComponent<GameData>();
			MusicSize();
		}

		void Start () 
		{
			 	audio.clip = backGroundMusic;
			    audio.Play();
		}

		void MusicSize ()
		{
			if(audio)
			{
				// A musicSize of 5 gives full volume, 1.0.
				audio.volume = gamData.musicSize*0.2f;
			}
		}
}
