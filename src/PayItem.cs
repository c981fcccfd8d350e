/*
 * Holds inspector references to an item's image and text labels, for other scripts to fill.
 */
using UnityEngine;
using UnityEngine.UI;

public class PayItem : MonoBehaviour
{
    public Image sprite;
    public Text[] labels;
}
