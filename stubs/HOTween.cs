// Stand-in for the HOTween plug-in: moves a Vector3 property over game time with the chosen easing.
using System.Collections;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween;

public enum EaseType { Linear, EaseOutBack }

public class TweenParms
{
    internal string property;
    internal Vector3 endValue;
    internal EaseType easeType;

    public TweenParms Prop(string propertyName, Vector3 endValue)
    {
        property = propertyName;
        this.endValue = endValue;
        return this;
    }

    public TweenParms Ease(EaseType easeType)
    {
        this.easeType = easeType;
        return this;
    }
}

public static class HOTween
{
    /// <summary>
    /// Only a Vector3 property is tweened here, with just linear or back easing. HOTween itself
    /// tweens other value types and offers many more ease types.
    /// </summary>
    public static void To(Object target, float duration, TweenParms parms) =>
        Engine.StartCoroutine(target, Tween(target, target.GetType().GetProperty(parms.property), duration, parms));

    private static IEnumerator Tween(Object target, PropertyInfo property, float duration, TweenParms parms)
    {
        var from = (Vector3)property.GetValue(target);
        var to = parms.endValue;
        for (float t = 0; t < duration; t += Time.deltaTime)
        {
            // Back easing overshoots the end by about 10 percent, then settles on it.
            var k = t / duration - 1;
            k = parms.easeType == EaseType.Linear ? k + 1 : k * k * (2.70158f * k + 1.70158f) + 1;
            property.SetValue(target, new Vector3(from.x + (to.x - from.x) * k, from.y + (to.y - from.y) * k, from.z + (to.z - from.z) * k));
            yield return null;
        }
        property.SetValue(target, to);
    }
}
