// A small working replacement for DOTween: tweens a transform's position, or its rotation towards
// a point, with the default out-quad ease, stepped each frame in game time by a runner object.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        internal Transform target;
        internal float duration, elapsed;
        internal Action<float> apply;
        internal TweenCallback onComplete;
    }

    public static class ShortcutExtensions
    {
        public static Tween DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = target.position;
            return DOTweenComponent.Add(target, duration, k => target.position = from + (endValue - from) * k);
        }

        public static Tween DOLookAt(this Transform target, Vector3 towards, float duration)
        {
            Quaternion from = target.rotation, to = Quaternion.LookRotation(towards - target.position);
            return DOTweenComponent.Add(target, duration, k => target.rotation = Quaternion.Slerp(from, to, k));
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    class DOTweenComponent : MonoBehaviour
    {
        static DOTweenComponent runner;
        static List<Tween> tweens = new List<Tween>();

        internal static Tween Add(Transform target, float duration, Action<float> apply)
        {
            if (runner == null)
            {
                // A scene load destroys the runner, and the next tween then drops every earlier
                // one; DOTween's own runner survives scene loads.
                tweens.Clear();
                runner = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
            }
            Tween t = new Tween { target = target, duration = duration, apply = apply };
            tweens.Add(t);
            return t;
        }

        void Update()
        {
            foreach (Tween t in tweens.ToArray())
            {
                t.elapsed += Time.deltaTime;
                float k = Math.Min(1, t.elapsed / t.duration + 1e-4f);
                if (t.target == null)
                {
                    tweens.Remove(t);
                    continue;
                }
                t.apply(k * (2 - k));
                if (k >= 1)
                {
                    tweens.Remove(t);
                    t.onComplete?.Invoke();
                }
            }
        }
    }
}
