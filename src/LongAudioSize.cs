/*
 * Sets this object's audio source volume in Awake from the shared game data's audioSize, scaled by
 * 0.2.
 */
using UnityEngine;

public class LongAudioSize : MonoBehaviour {

	private GameData  gamData;
	// Use this for initialization
	void Awake () 
	{
		gamData = GameObject.FindGameObjectWithTag("GamDatMan").GetComponent<GameData>();
		ButtonAudioSize();
	}
	
	void ButtonAudioSize ()
	{
		if(audio)
		{
			audio.volume = gamData.audioSize*0.2f;
		}

	}
}
