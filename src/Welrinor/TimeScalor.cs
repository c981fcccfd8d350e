/*
 * Pauses game time using a stack of previous scales, so nested StopTime and StartTime calls
 * restore in reverse order. From 0.5, two stops push 0.5 and then 0; the first start leaves 0 and
 * the second restores 0.5.
 */
using System.Collections;
using UnityEngine;

namespace Welrinor
{
    public class TimeScalor : WelrinorSingleton<TimeScalor>
    {
        Stack prevTime = new Stack();

        public bool IsPaused
        {
            get
            {
                return prevTime.Count > 0;
            }
        }

        public void StopTime()
        {
            prevTime.Push(Time.timeScale);
            Time.timeScale = 0;
        }

        public void StartTime()
        {
            // With no saved scale, an unmatched call resets to normal speed 1.
            if (prevTime.Count > 0)
                Time.timeScale = (float) prevTime.Pop();
            else
                Time.timeScale = 1;
        }

        void OnDestroy()
        {
            LeanTween.cancel(gameObject);
        }
    }
}
