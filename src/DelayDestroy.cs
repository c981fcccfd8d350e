using UnityEngine;

/// <summary>
/// Destroys its whole GameObject delayTime seconds after starting, which is 2 seconds by default.
/// </summary>
public class DelayDestroy : MonoBehaviour
{
    public float delayTime = 2f;
    
	// Use this for initialization
	void Start ()
	{
        Destroy(gameObject, delayTime);
	}
}
