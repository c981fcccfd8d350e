/*
 * Places a tile by slot index, either at once with MoveTo or over 0.3 s with a HOTween tween on
 * localPosition; slot 3 gives (0, -3, 0). SetTileType shows sprites[type], so type must be a valid
 * index into sprites.
 */
using UnityEngine;
using Holoville.HOTween;

/// <summary>
/// One reel tile. Slot n lies n tile heights below the reel's top.
/// </summary>
[RequireComponent(typeof(SpriteRenderer))]
public class Tile : MonoBehaviour
{
    private const float HEIGHT = 1f;
    private const float TWEEN_TIME = 0.3f;

    public int idx;
    public Sprite[] sprites;

    public void MoveTo(int slot)
    {
        transform.localPosition = SlotPosition(slot);
    }

    public void TweenMoveTo(int slot, EaseType ease)
    {
        HOTween.To(transform, TWEEN_TIME, new TweenParms().Prop("localPosition", SlotPosition(slot)).Ease(ease));
    }

    public void SetTileType(int type)
    {
        GetComponent<SpriteRenderer>().sprite = sprites[type];
    }

    private Vector3 SlotPosition(int slot)
    {
        return new Vector3(0, -slot * HEIGHT, 0);
    }
}
