using UnityEngine;

namespace Welrinor
{
    /// <summary>
    /// One instance per scene: the one the scene holds, else one made on first use. It is not kept
    /// across scene loads.
    /// </summary>
    public class WelrinorSingletonSafe<T> : MonoBehaviour where T : WelrinorSingletonSafe<T>
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    new GameObject(typeof(T).Name).AddComponent<T>();
                }

                return instance;
            }
        }

        protected void Awake()
        {
            instance = (T) this;
        }
    }
}
