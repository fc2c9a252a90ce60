using UnityEngine;

namespace HotFix_Project
{
    public class UserDataManager : MonoBehaviour
    {
        public static UserDataManager _Instance;

        //初始化
        private void Awake()
        {
            // Set as soon as GameManager adds this component; any later instance overwrites it.
            _Instance = this;

        }

        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
