/*
 * Loads the next scene when the player enters: goodEnd if GamePlay.notKill is still true,
 * nextScene otherwise.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class NextScene : MonoBehaviour
{
    public string nextScene;
    public string goodEnd;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Player" && GamePlay.instance.notKill == true)
		{
            StartCoroutine(LoadStage(goodEnd));
        }
        else if(collision.gameObject.tag == "Player")
		{
            StartCoroutine(LoadStage(nextScene));
        }
    }

    public IEnumerator LoadStage(string name)
    {
        AsyncOperation async = SceneManager.LoadSceneAsync(name, LoadSceneMode.Single);
        async.allowSceneActivation = false;
        while (!async.isDone)
        {
            // With activation held, Unity's progress stops at 0.9, so dividing by 0.9 maps loading
            // to 0–1 and activation is released when it reaches 1.
            float progress = Mathf.Clamp01(async.progress / 0.9f);
            Debug.Log((progress * 100).ToString("n0") + "%");
            if(progress == 1)
            {
                async.allowSceneActivation = true;
            }
            yield return null;
        }
    }
}
