/*
 * Each Show adds a Text child under the singleton's object and schedules its destruction two
 * seconds later, so several toasts can show at once.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Welrinor
{
    public class WelrinorToast : WelrinorSingletonSafe<WelrinorToast>
    {
        private const float DURATION = 2f;

        public void Show(string text)
        {
            var toast = new GameObject("Toast");
            toast.transform.SetParent(transform);
            toast.AddComponent<Text>().text = text;
            Destroy(toast, DURATION);
        }
    }
}
