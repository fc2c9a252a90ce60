/*
 * Initialize attaches a lifecycle-logging behaviour and then GameManager to the given object; on
 * an active object AddComponent runs each Awake at once, so their logs and setup follow that
 * order.
 */
using UnityEngine;

namespace HotFix_Project
{
    public class RegistHotMainBeHaviour : MonoBehaviour
    {
        private void Awake()
        {
            Debug.LogError("Awake 测试");
        }

        private void OnEnable()
        {
            Debug.Log("OnEnable");
        }

        void Start()
        {
            Debug.LogError("start 初始化");
        }

        // Update is called once per frame
        void Update()
        {

        }
    }


    public class RegistHotMain
    {
        public static void Initialize(GameObject go)
        {
            go.AddComponent<RegistHotMainBeHaviour>();
            go.AddComponent<GameManager>();
        }
    }
}
