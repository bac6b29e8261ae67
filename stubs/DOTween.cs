// A small working replacement for DOTween (DG.Tweening), written from how src/ uses it: DOFade
// and DOMoveY change the value evenly over their duration on scaled time, and OnComplete fires
// at the end. The frame loop in Engine.cs steps the tweens.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        internal static readonly List<Tween> all = new List<Tween>();
        UnityEngine.Object target;
        Action<float> apply;
        float from, to, duration, elapsed;
        TweenCallback onComplete;

        internal Tween(UnityEngine.Object target, float from, float to, float duration, Action<float> apply)
        {
            this.target = target;
            this.from = from;
            this.to = to;
            this.duration = duration;
            this.apply = apply;
            all.Add(this);
        }

        public Tween OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        internal static void Step(float dt)
        {
            foreach (var t in all.ToArray())
            {
                if (t.target == null) { all.Remove(t); continue; }
                t.elapsed += dt;
                float k = t.elapsed >= t.duration - 1e-4f ? 1 : t.elapsed / t.duration;
                t.apply(t.from + (t.to - t.from) * k);
                if (k < 1) continue;
                all.Remove(t);
                t.onComplete?.Invoke();
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOFade(this Graphic target, float endValue, float duration) =>
            new Tween(target, target.color.a, endValue, duration, a => target.color = new Color(target.color.r, target.color.g, target.color.b, a));

        public static Tween DOFade(this AudioSource target, float endValue, float duration) =>
            new Tween(target, target.volume, endValue, duration, v => target.volume = v);

        public static Tween DOMoveY(this Transform target, float endValue, float duration) =>
            new Tween(target, target.position.y, endValue, duration, y => target.position = new Vector3(target.position.x, y, target.position.z));
    }
}
