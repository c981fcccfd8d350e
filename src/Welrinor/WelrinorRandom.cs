/*
 * Range excludes its upper bound, so pickRandom draws an index below Length. getRandomBool is true
 * when the draw from 0 and 1 gives 0.
 */
using UnityEngine;

namespace Welrinor
{
    public static class WelrinorRandom
    {
        public static T pickRandom<T>(T[] array)
        {
            return array[Random.Range(0, array.Length)];
        }

        public static bool getRandomBool()
        {
            return Random.Range(0, 2) == 0;
        }
    }
}
