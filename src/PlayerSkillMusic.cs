using UnityEngine;

/// <summary>
/// Plays skill sounds: slot 0 for the main, possibly looping, track and slot 1 for one-shots.
/// </summary>
public class PlayerSkillMusic : MonoBehaviour {
		
		public	 AudioClip[]					skillMusic;
		public   AudioSource[]					audios;
		// Use this for initialization
		void Start () 
		{
		}

		/// <summary>
        /// Play skill music
        /// </summary>
        /// <param name="i">Music index</param>
        /// <param name="isloop">Whether loop</param>
		public		void PlayMusic(int i, bool isloop)
		{ 
			    // -1 means no new clip; only the loop flag of the current clip is updated.
			    if(i!=-1)
			    {
				   	audios[0].clip = skillMusic[i];
					audios[0].Play();
			    }
				AudioSourceIsLoop(isloop);

		}

        /// <summary>
        /// play the sigle shot sound 
        /// </summary>
        /// <param name="i">Music index</param>
		public		void PlayOneShotMusic(int i)
		{
                   if(i!=-1)
			       {
				       	audios[1].PlayOneShot(skillMusic[i]);
			       }
		}
        /// <summary>
        /// decide whether is loop by setting audio sourece loop state
        /// </summary>
        /// <param name="isloop">loop state</param>
		private void AudioSourceIsLoop(bool isloop)
		{ 
			   	if(audios[0].loop!=isloop)
				{
					audios[0].loop = isloop;
				}
		}
}
