/*
 * Stores the balance as a decimal string under "Coins" and parses it as a long. AddCoins rewrites
 * it as the stored value plus the amount.
 */
using Welrinor;
using UnityEngine;

public class CoinManager : WelrinorSingleton<CoinManager>
{
    private const string CoinsPPKey = "Coins";

    public long GetCoins()
    {
        return long.Parse(PlayerPrefs.GetString(CoinsPPKey, "0"));
    }

    public void AddCoins(long amount)
    {
        PlayerPrefs.SetString(CoinsPPKey, (GetCoins() + amount).ToString());
    }
}
