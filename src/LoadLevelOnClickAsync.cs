/*
 * Clicking starts an asynchronous load of levelName and, if a LoadingScreen instance exists, runs
 * its label coroutine while waiting.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Loads a level by name asynchronously when clicked.
/// </summary>

[AddComponentMenu("NGUI/Examples/Load Level On Click Async")]
public class LoadLevelOnClickAsync : MonoBehaviour
{
	public string levelName;

	void OnClick () { if (!string.IsNullOrEmpty(levelName)) StartCoroutine(LoadNewLevel());  }

    IEnumerator LoadNewLevel() {
        AsyncOperation async = Application.LoadLevelAsync(levelName);
        // Without a loading screen the coroutine ends at once, but the load already started still
        // proceeds.
        if (LoadingScreen.Instance)
        {
            StartCoroutine(LoadingScreen.Instance.LabelUpdate());
            yield return async;
        }
    }
}
