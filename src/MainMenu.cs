/*
 * StartGame shows the loading panel and begins an asynchronous scene load. OnGUI then sets the
 * filled bar's x scale to the operation's progress, from 0 to 1, until the new scene replaces this
 * one.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {
	AsyncOperation aSyncLaden;
	public Image progressbarFilled;
	public GameObject LadenStatus;
	public void StartGame(int _level)
	{
		LadenStatus.SetActive(true);
		StartCoroutine(LoadLevel(_level));
	}
	public void QuitGame()
	{
		Application.Quit();
	}
	public void VisitYoutubeChannel()
	{
		Application.ExternalEval("window.open('https://tutorials.example/posts/s01e01-game-2','Watching my Tutorials')");
	}

	public IEnumerator LoadLevel(int _level)
	{
		aSyncLaden=Application.LoadLevelAsync(_level);
		yield return aSyncLaden;

	}


	void OnGUI()
	{
		// The field stays null until LoadLevel has started a load.
		if(aSyncLaden != null)
		{
			progressbarFilled.rectTransform.localScale=new Vector3(aSyncLaden.progress,1,1);
		}

	}
	public void Fullscreen()
	{
		Screen.fullScreen=true;
	}
}
