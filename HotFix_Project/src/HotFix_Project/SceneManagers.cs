/*
 * Watches for a requested scene to become active rather than loading it: LoadNextScene stores the
 * target and raises a flag, and Update polls the active scene name each frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace HotFix_Project
{
    public enum SceneNameType
    {
        None,
    }

    public class SceneManagers : MonoBehaviour
    {
        public static SceneManagers _Instance;

        private SceneNameType _LoadSceneName;

        private bool _IsCheckScene = false;


        //初始化 为防止 跨场景出现的问题 继承 monobehaviour
        private void Awake()
        {
            _Instance = this;
        }

        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
            if (_IsCheckScene)
            {
                // The match compares against the enum member's name. LoadSceneOver runs before the
                // target resets to None so its switch still sees the target; until the match,
                // LoadSceneComing runs every frame.
                if (SceneManager.GetActiveScene().name == _LoadSceneName.ToString())
                {
                    _IsCheckScene = false;
                    LoadSceneOver();
                    _LoadSceneName = SceneNameType.None;
                }
                else
                {
                    if (_LoadSceneName != SceneNameType.None)
                    {
                        LoadSceneComing();
                    }
                }
            }
        }

        //预前加载的处理
        public void LoadNextScene(SceneNameType sceneName)
        {
            _LoadSceneName = sceneName;
            // Requesting None leaves the flag raised with nothing called unless a scene is
            // actually named None.
            _IsCheckScene = true;
        }

        // 当侦测到场景加载完毕之后的操作
        void LoadSceneOver()
        {
            switch (_LoadSceneName)
            {
                case SceneNameType.None:
                    break;
            }
        }

        //加载场景中的过渡条
        void LoadSceneComing()
        {
            switch (_LoadSceneName)
            {
                case SceneNameType.None:
                    break;
            }

        }



    }
}
