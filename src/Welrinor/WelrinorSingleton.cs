using UnityEngine;

namespace Welrinor
{
    /// <summary>
    /// A WelrinorSingletonSafe that is kept across scene loads, so there is one for the whole game.
    /// </summary>
    public class WelrinorSingleton<T> : WelrinorSingletonSafe<T> where T : WelrinorSingleton<T>
    {
        new void Awake()
        {
            base.Awake();
            DontDestroyOnLoad(gameObject);
            OnAwake();
        }

        protected virtual void OnAwake()
        {
        }
    }
}
