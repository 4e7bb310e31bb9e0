/*
 * Waits half a second, then loads the "MenuScene" level synchronously.
 */
using UnityEngine;
using System.Collections;

public class MenuSceneLoading : MonoBehaviour
{
	private void Start ()
	{
		StartCoroutine (LoadingScene ());
	}
	
	private void Update ()
	{
	
	}

	private IEnumerator LoadingScene ()
	{
		yield return new WaitForSeconds (.5f);
		Application.LoadLevel ("MenuScene");
	}
}
