/*
 * Gives each MonoBehaviour subclass T one shared instance. The first read of instance adopts a T
 * already in the scene or creates a GameObject carrying one, and Awake lets the first T to wake
 * claim the slot. After OnApplicationQuit the property returns null.
 */
using UnityEngine;

namespace CloudVoiceIM
{
    /// <summary>
    /// 泛型单例（适用有Mono组件的单例类）
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
    {
        private static T m_Instance;

        protected MonoSingleton() { }

        public static T instance
        {
            get
            {
                if (!isPlaying)
                {
                    return null;
                }

                // 对象为空说明是第一次执行
                if (m_Instance == null)
                {
                    // 查找场景中符合类型的组件
                    m_Instance = FindObjectOfType(typeof(T)) as T;

                    // 场景中没有时，新建一个挂载该组件的物体
                    if (m_Instance == null)
                    {
                        m_Instance = new GameObject("Singleton of " + (typeof(T)).ToString(), typeof(T)).GetComponent<T>();
                        // Init runs only for an instance created here, not for one found in the
                        // scene or set by Awake.
                        m_Instance.Init();
                    }
                }

                return m_Instance;
            }
        }

        private void Awake()
        {
            // 不能用instance去判断，否则会触发属性里的创建逻辑
            if (m_Instance == null)
            {
                // this表示的是当前执行的对象
                m_Instance = this as T;
            }
        }

        public void Create()
        {
        }

        public virtual void Init() { }

        /// <summary>
        /// Static per closed type T and never set back to true, so after quit no further instance
        /// is handed out.
        /// </summary>
        private static bool isPlaying = true;

        private void OnApplicationQuit()
        {
            // 当程序退出时把静态对象设null，并标记不再提供实例
            m_Instance = null;

            isPlaying = false;
        }
    }
}
