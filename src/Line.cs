/*
 * Rotates a column of seven tiles by one slot and animates the shift.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

public class Line : MonoBehaviour
{
    public int idx;
    public Tile[] items;

    /// <summary>
    /// Tiles 1 to 6 become slots 0 to 5. Tile 0 jumps to slot 7, gets a random type from 0 to 8 and
    /// tweens into slot 6, so the column wraps. Only the first seven tiles are kept.
    /// </summary>
    public void RollCells(bool isLinear)
    {
        List<Tile> list = new List<Tile>();
        int index = 0;
        int offset = 7;
        for (int i = 1; i < 7; i++)
        {
            list.Add(items[i]);
            items[i].idx = index++;
        }
        for (int t = 0; t < 1; t++)
        {
            list.Add(items[t]);
            items[t].idx = index++;
            items[t].MoveTo(offset++);
            items[t].SetTileType(Random.Range(0, 9) % 9);
        }

        items = list.ToArray();

        for (int i = 0; i < 7; i++)
        {
            items[i].TweenMoveTo(i, isLinear ? EaseType.Linear : EaseType.EaseOutBack);
        }
    }

}
