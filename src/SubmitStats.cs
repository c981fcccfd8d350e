/*
 * Persists across scene loads. Starting 15 seconds in and then every two minutes, it submits the
 * coin total as a score and checks all five coin achievements.
 */
using Welrinor;
using UnityEngine;

public class SubmitStats : MonoBehaviour
{
        void Start()
        {
            DontDestroyOnLoad(gameObject);
            InvokeRepeating("Submit", 15, 2 * 60);
        }


        void Submit()
        {
            var coins = CoinManager.Instance.GetCoins();

            // The score is cast to int, while the achievement checks receive the full value.
            ScoreManager.Instance.SubmitScore((int)coins);
            // check achievement
            GameServiceManager.Instance.ReportBettor(coins);
            GameServiceManager.Instance.ReportGambler(coins);
            GameServiceManager.Instance.ReportHighRoller(coins);
            GameServiceManager.Instance.ReportGamester(coins); 
            GameServiceManager.Instance.ReportRiskTaker(coins);
        }
}
