// Stand-in for UnityEngine.SceneManagement.SceneManager and Scene (Unity engine): scenes have no content here (the host builds a scene's objects on sceneLoaded); a load takes a few frames, then the old scene's objects go, as in Unity.
using System;
using UnityEngine;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public struct Scene
    {
        public string name { get; internal set; }
        public bool isLoaded { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene s_Active = new Scene { name = "", isLoaded = true };

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return s_Active; }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return new LoadOperation(sceneName, mode); }

        // Progress 0.3 a frame up to 0.9 (Unity holds there while allowSceneActivation is false); the
        // scene activates when it is next asked after that: a single load destroys every root object
        // not kept by DontDestroyOnLoad.
        sealed class LoadOperation : AsyncOperation
        {
            const int Frames = 3;
            readonly string m_Name;
            readonly LoadSceneMode m_Mode;
            readonly int m_Start = Time.frameCount;
            bool m_Activated;

            public LoadOperation(string name, LoadSceneMode mode)
            {
                m_Name = name;
                m_Mode = mode;
            }

            public override float progress
            {
                get { return isDone ? 1f : Mathf.Min(0.9f, 0.3f * (Time.frameCount - m_Start)); }
            }

            public override bool isDone
            {
                get
                {
                    if (!m_Activated && allowSceneActivation && Time.frameCount - m_Start >= Frames)
                        Activate();
                    return m_Activated;
                }
            }

            void Activate()
            {
                m_Activated = true;
                if (m_Mode == LoadSceneMode.Single)
                    foreach (GameObject go in EngineLoop.AllGameObjects())
                        if (go.transform.parent == null && !go.m_DontDestroyOnLoad)
                            Object.Destroy(go);
                s_Active = new Scene { name = m_Name, isLoaded = true };
                Debug.Log("Scene loaded: " + m_Name);
                if (sceneLoaded != null)
                    sceneLoaded(s_Active, m_Mode);
            }
        }
    }
}
