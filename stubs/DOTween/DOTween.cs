// Stand-in for the DOTween plug-in (not DOTween itself): the tweens this game's scripts call. Each moves
// its value on the player loop's clock, ends on the end value, then calls OnComplete; it dies with its target.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening.Core;

namespace DG.Tweening
{
    public enum Ease { Linear }

    public delegate void TweenCallback();

    public class Tween
    {
        internal UnityEngine.Object target;
        internal float duration, delay, elapsed;
        internal Action begin;
        internal Action<float> apply;
        internal TweenCallback onComplete;
        bool begun;

        // Moves the tween on by dt; true once it has ended or its target is gone.
        internal bool Advance(float dt)
        {
            if (!target) return true;
            elapsed += dt;
            if (elapsed < delay) return false;
            if (!begun) { begun = true; begin?.Invoke(); }
            float t = duration <= 0 ? 1 : Math.Min(1, (elapsed - delay) / duration);
            apply(t);
            if (t < 1) return false;
            try { onComplete?.Invoke(); } catch (Exception e) { Debug.LogException(e); }
            return true;
        }
    }

    public class Tweener : Tween { }

    public static class TweenSettingsExtensions
    {
        /// <summary>
        /// The ease is ignored here, so every tween in this stub is linear, whereas DOTween applies
        /// the chosen curve and uses OutQuad when none is set.
        /// </summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class ShortcutExtensions
    {
        static Tweener To<T>(UnityEngine.Object target, float duration, Func<T> get, Action<T> set, Func<T, float, T> value)
        {
            T start = default(T);
            var tween = new Tweener { target = target, duration = duration };
            tween.begin = () => start = get();
            tween.apply = t => set(value(start, t));
            DOTweenComponent.Add(tween);
            return tween;
        }

        static float Lerp(float a, float b, float t, bool snapping = false)
        {
            float v = a + (b - a) * t;
            return snapping ? (float)Math.Round(v) : v;
        }

        // A punch swings out and back, dying away, and ends where it started.
        static Vector3 Punch(Vector3 start, Vector3 punch, float t, int vibrato)
        {
            return t >= 1 ? start : start + punch * (float)(Math.Sin(t * Math.PI * Math.Max(1, vibrato)) * (1 - t));
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return To(target, duration, () => target.localPosition, v => target.localPosition = v,
                (s, t) => new Vector3(Lerp(s.x, endValue, t, snapping), s.y, s.z));
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return To(target, duration, () => target.localPosition, v => target.localPosition = v,
                (s, t) => new Vector3(s.x, Lerp(s.y, endValue, t, snapping), s.z));
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, duration, () => target.localScale, v => target.localScale = v, (s, t) => Vector3.Lerp(s, endValue, t));
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            return To(target, duration, () => target.localScale, v => target.localScale = v, (s, t) => new Vector3(Lerp(s.x, endValue, t), s.y, s.z));
        }

        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
        {
            // Elasticity is ignored in this stub. In DOTween it sets how far the punch swings back
            // past the start.
            return To(target, duration, () => target.localScale, v => target.localScale = v, (s, t) => Punch(s, punch, t, vibrato));
        }

        public static Tweener DOPunchPosition(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1, bool snapping = false)
        {
            return To(target, duration, () => target.localPosition, v => target.localPosition = v, (s, t) => Punch(s, punch, t, vibrato));
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return To(target, duration, () => target.anchoredPosition, v => target.anchoredPosition = v,
                (s, t) => new Vector2(Lerp(s.x, endValue.x, t, snapping), Lerp(s.y, endValue.y, t, snapping)));
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return To(target, duration, () => target.color, c => target.color = c, (s, t) => new Color(s.r, s.g, s.b, Lerp(s.a, endValue, t)));
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return To(target, duration, () => target.color, c => target.color = c, (s, t) => Color.Lerp(s, endValue, t));
        }
    }
}

namespace DG.Tweening.Core
{
    // The hidden updater: one object in the scene that moves every tween each frame.
    public class DOTweenComponent : MonoBehaviour
    {
        static DOTweenComponent instance;
        readonly List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween tween)
        {
            if (instance == null) instance = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
            instance.tweens.Add(tween);
        }

        void Update()
        {
            foreach (Tween tween in tweens.ToList())
                if (tween.Advance(Time.deltaTime)) tweens.Remove(tween);
        }
    }
}

// Namespaces that SubLearning_GamePlay imports without calling anything in them.
namespace DG.Tweening.Core.Enums { public enum UpdateMode { Update } }
namespace DG.Tweening.Plugins { public static class PluginsManager { } }
namespace DG.Tweening.Plugins.Options { public struct VectorOptions { } }
