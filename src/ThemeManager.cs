/*
 * Holds the active theme in a singleton, saves it to PlayerPrefs and announces each change through
 * the static ThemeChanged event.
 */
using Welrinor ;

public class ThemeManager : WelrinorSingleton<ThemeManager>
{
    private const string ThemePPKey = "Theme";
    public enum Theme
    {
        NONE,RED_CURTAIN,YELLOW_MOVIE
    }

    public Theme theme;

    protected override void OnAwake ()
    {
        Initialize ();
    }

    public void Initialize ()
    {
        // With nothing saved, 1 casts to RED_CURTAIN; a saved int is cast without a range check.
        theme = (Theme) UnityEngine.PlayerPrefs.GetInt (ThemePPKey, 1);
    }

    public void SetTheme (Theme theme)
    {
        this.theme = theme;

        UnityEngine.PlayerPrefs.SetInt (ThemePPKey, (int) theme);
        
        // The empty initial delegate keeps Invoke from throwing when nobody is subscribed.
        ThemeChanged.Invoke();
    }

    public void Increment ()
    {
        // Toggles the two themes; NONE also goes to RED_CURTAIN.
        if (theme == Theme.RED_CURTAIN)
            SetTheme (Theme.YELLOW_MOVIE);
        else
            SetTheme (Theme.RED_CURTAIN);
    }

    static System.Action wc;
    public static System.Action ThemeChanged = delegate () { };
}
