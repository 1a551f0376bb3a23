// Stand-in for DOTween (DG.Tweening): only the DOScale shortcut, stepped by the Unity stand-in's
// frames in scaled time.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static void DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = target.localScale;
            float time = 0;
            Engine.Add(target, null, () =>
            {
                time = Math.Min(time + Time.deltaTime, duration);
                float k = time / duration;
                target.localScale = new Vector3(from.x + (endValue.x - from.x) * k, from.y + (endValue.y - from.y) * k, from.z + (endValue.z - from.z) * k);
                return time < duration;
            });
        }
    }
}
