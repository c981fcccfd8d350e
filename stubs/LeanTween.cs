// Stand-in for the LeanTween plug-in: nothing in the project starts a LeanTween tween, so there is nothing to cancel.
using UnityEngine;

public static class LeanTween
{
    public static void cancel(GameObject gameObject)
    {
    }
}
