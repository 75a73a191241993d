/*
 * Loads the scene named by CGamePlayerMgr's targetScene in the background and lets it activate
 * once 4 seconds have passed since Start.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class MapLoading : MonoBehaviour {

	AsyncOperation async;
	bool isLoadGame;

	public float fTime;
	public string targetScene = string.Empty;

	void Start () {
		targetScene = CGamePlayerMgr.GetInst ().targetScene;

		fTime = 0f;
		StartCoroutine("StartLoad", targetScene);
	}
	void Update () {
		fTime += Time.deltaTime;

		if (fTime >= 4f) {
			// async is already set, because StartCoroutine runs StartLoad up to its first yield
			// inside Start.
			async.allowSceneActivation = true;
		}
	}

	public IEnumerator StartLoad(string sceneName)
	{
		async = SceneManager.LoadSceneAsync(sceneName);
		async.allowSceneActivation = false;

		if (!isLoadGame)
		{
			isLoadGame = true;
			
			while (async.progress < 0.9f)
			{
				yield return true;
			}
		}
		
	}
}
