using Welrinor;

/// <summary>
/// Sign-in to the game service. Once the player has signed in, later launches sign in by themselves.
/// </summary>
public class LoginManager : WelrinorSingleton<LoginManager>
{
    private const string SignedInPPKey = "SignedIn";

    public bool IsConnected
    {
        get
        {
            return UM_GameServiceManager.instance.IsConnected;
        }
    }

    public void Connect()
    {
        WelrinorPlayerPrefs.SetBool(SignedInPPKey, true);
        UM_GameServiceManager.instance.Connect();
    }

    public bool CanAutoConnect()
    {
        return WelrinorPlayerPrefs.GetBool(SignedInPPKey);
    }
}
