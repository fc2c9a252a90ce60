/*
 * Sets the static instance, loads the config tables synchronously, then attaches SceneManagers and
 * UserDataManager; a throw from LoadAll stops the rest of Awake.
 */
using UnityEngine;

namespace HotFix_Project
{
    public class GameManager : MonoBehaviour
    {
        public static GameManager _Instance;

        public ExcelDataManager _ExcelDataManager;

        public GameHelp _GameHelp;

        private void Awake()
        {
            _Instance = this;
            _ExcelDataManager = new ExcelDataManager();
            _ExcelDataManager.LoadAll();

            _GameHelp = new GameHelp();

            //挂载管理者
            gameObject.AddComponent<SceneManagers>();
            gameObject.AddComponent<UserDataManager>();

        }
        
    }
}
