/*
 * Keeps the sprite on this object's UI Image (as an override) and SpriteRenderer in step with the
 * ThemeManager's current theme, also in edit mode. Components are cached in Awake, Refresh runs on
 * enable and on every ThemeChanged event, and the subscription is removed on destroy.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class ThemeImage : MonoBehaviour
{
    [System.Serializable]
    public class ThemeSprite
    {
        public ThemeManager.Theme theme;
        public Sprite sprite;
    }

    public ThemeSprite[] themes;
    Image myImg;
    SpriteRenderer sr;
    // Use this for initialization
    void Awake ()
    {
        myImg = GetComponent<Image>();
        sr = GetComponent<SpriteRenderer>();
        // Subscribing here rather than in OnEnable keeps disabled objects updated; the static
        // event would keep calling this component unless OnDestroy removes it.
        ThemeManager.ThemeChanged += Refresh;
    }

    void OnDestroy ()
    {
        ThemeManager.ThemeChanged -= Refresh;
    }

    void OnEnable()
    {
        Refresh();
    }

    private void Refresh()
    {
        if (myImg != null)
            myImg.overrideSprite = GetSprite();
        if (sr != null)
            sr.sprite = GetSprite();
    }

    private Sprite GetSprite ()
    {
        if (themes != null)
        {
            // The first entry matching the theme wins, so later duplicates are ignored.
            foreach (var cur in themes)
            {
                if (cur.theme == ThemeManager.Instance.theme)
                    return cur.sprite;
            }
        }

        // With no match, null is returned, so the Image falls back to its own sprite and the
        // SpriteRenderer shows none.
        WelrinorLog.Error(gameObject.name + " : Cannot find image for theme: " + ThemeManager.Instance.theme, null);

        return null;
    }
}
