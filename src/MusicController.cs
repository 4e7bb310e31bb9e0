using UnityEngine;

/// <summary>
/// Pauses and resumes an AudioSource at the same playback position for the pause menu.
/// </summary>
public class MusicController : MonoBehaviour 
{
	     private		float		audioPlayTime=0;//playing time
		 private		bool		isPlaying=false;//music playing state
		// Use this for initialization
		void Start () {
		
		}
		/// <summary>
        /// play the audio
        /// </summary>
		private	   void PlayAudio()
		{
					audio.Play();
		}
		/// <summary>
		/// pause the audio
		/// </summary>
		private	   void PauseAudio()
		{
					audio.Pause();
		}
		/// <summary>
		/// stop the audio
		/// </summary>
		private	   void StopAudio()
		{
					audio.Stop();
		}
		/// <summary>
		/// control the music 
		/// </summary>
		/// <param name="ispause">true is pausing</param>
		public void OnApplactionPause(bool ispause)
		{		if(audio.isPlaying)
		        {
                        // Remembers that it was playing so the resume branch only restarts sources
                        // this call paused.
                        isPlaying=audio.isPlaying;
					    if(ispause)//pause audio source
					    {
							audioPlayTime = audio.time;
							audio.Pause();
					    }
		        }
				else
				if(isPlaying&&!audio.isPlaying)
				{  
						isPlaying=audio.isPlaying;
						if(!ispause)//continue play audio source
						{
							// Time is restored before Play so playback continues from where it was
							// paused.
							audio.time = audioPlayTime;
                            audio.Play();
						}
				}
		}
}
