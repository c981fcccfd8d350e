// Stand-in for the Android immersive-mode plug-in: there is no system bar here, so it only logs that it is on.
using UnityEngine;

public class ImmersiveMode
{
    public static readonly ImmersiveMode instance = new ImmersiveMode();

    public void EnableImmersiveMode() => Debug.Log("Immersive mode on");
}
