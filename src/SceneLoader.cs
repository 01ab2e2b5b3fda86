/*
 * Runs as a coroutine that starts the async load and yields each frame until it is done. GetLoaded
 * reports 0 before LoadScene has started and the operation's progress after that, against a total
 * of 1.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads a scene with SceneManager.LoadSceneAsync; its progress runs 0..1 while LoadScene runs.
/// </summary>
public class SceneLoader : IProgress
{
    string _scene;
    AsyncOperation _op;

    public SceneLoader(string scene)
    {
        _scene = scene;
    }

    public IEnumerator LoadScene()
    {
        Log.LogInfo("SceneLoader.LoadScene, scene:{0}", _scene);
        _op = SceneManager.LoadSceneAsync(_scene);
        while (!_op.isDone)
            yield return null;
        Log.LogInfo("SceneLoader.LoadScene, done:{0}", _scene);
    }

    public float GetLoaded()
    {
        return _op == null ? 0 : _op.progress;
    }

    public float GetTotal()
    {
        return 1;
    }
}
