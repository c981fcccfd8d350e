/*
 * Keeps an Image's sprite matched to ThemeManager's current theme, also in edit mode. It refreshes
 * on enable and whenever ThemeChanged fires.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
[RequireComponent(typeof(Image))]
public class SetThemeImage : MonoBehaviour
{
    [Serializable]
    public class ThemeSprite
    {
        public ThemeManager.Theme theme;
        public Sprite sprite;
    }

    public ThemeSprite[] themes;

    private Image myImg;

    void Awake()
    {
        myImg = GetComponent<Image>();
        
        // The event is static, so the unsubscribe in OnDestroy is needed to stop calls into
        // destroyed objects.
        ThemeManager.ThemeChanged += Refresh;
    }

    void OnDestroy()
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
        {
            myImg.sprite = GetSprite();
        }
    }

    /// <summary>
    /// The first entry matching the current theme wins. With no match, the image's sprite is set to
    /// null.
    /// </summary>
    Sprite GetSprite()
    {
        if (themes != null)
        {
            foreach (ThemeSprite themeSprite in themes)
            {
                if (themeSprite.theme == ThemeManager.Instance.theme)
                {
                    return themeSprite.sprite;
                }
            }
        }
        
        return null;
    }
}
