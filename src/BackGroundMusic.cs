using UnityEngine;

/// <summary>
/// Plays the assigned clip once on start on this object's AudioSource.
/// </summary>
public class BackGroundMusic : MonoBehaviour {
	
		public		 AudioClip				backGroundMusic;

		void Start () 
		{
			 	audio.clip = backGroundMusic;
			    audio.Play();
		}
}
