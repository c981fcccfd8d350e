/*
 * Removes this component in its first Start, leaving its GameObject in place.
 */
using UnityEngine;


public class SetResolution : MonoBehaviour
{
    public int width = 480;
    public int height = 800;

    void Start()
    {
        Destroy(this);
    }
}
