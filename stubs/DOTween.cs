// Replacement for DOTween (DG.Tweening): only the calls that the game's scripts make, tweening for
// real on the engine stand-in's simulated clock.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum ScrambleMode { None, All }

    public class Tween
    {
        internal float delay, duration, clock;
        internal TweenCallback onComplete;
        internal UnityEngine.Object target;
        // run as the tween begins: takes the start value, gives the setter for the progress 0..1
        internal Func<Action<float>> begin;
        Action<float> apply;
        bool done;

        // moves to t seconds after the tween was started; true once complete
        internal bool Goto(float t)
        {
            if (done) return true;
            if (!(target is null) && target == null) return done = true;
            if (t < delay || !Run(t - delay)) return false;
            done = true;
            onComplete?.Invoke();
            return true;
        }

        internal virtual bool Run(float t)
        {
            if (apply == null) apply = begin();
            // Progress here is linear, while DOTween eases tweens with OutQuad by default; this
            // stub also offers no way to set an ease.
            apply(duration > 0 ? Math.Min(1, t / duration) : 1);
            return t >= duration;
        }
    }

    public class Sequence : Tween
    {
        internal readonly List<KeyValuePair<float, object>> items = new List<KeyValuePair<float, object>>();
        internal float end, lastStart;

        internal override bool Run(float t)
        {
            bool complete = true;
            foreach (var item in items.ToList())
            {
                var tween = item.Value as Tween;
                if (t < item.Key) complete = false;
                else if (tween != null) complete &= tween.Goto(t - item.Key);
                else if (items.Remove(item)) ((TweenCallback)item.Value)();
            }
            return complete;
        }
    }

    public static class DOTween
    {
        static readonly List<Tween> playing = new List<Tween>();

        static DOTween()
        {
            Engine.Ticked += () =>
            {
                foreach (var t in playing.ToList())
                    if (t.Goto(t.clock += Time.deltaTime)) playing.Remove(t);
            };
        }

        public static Sequence Sequence() { return Play(new Sequence()); }

        internal static T Play<T>(T t) where T : Tween
        {
            playing.Add(t);
            return t;
        }

        internal static void Take(Tween t) { playing.Remove(t); }

        internal static Tween To(UnityEngine.Object target, float duration, Func<Action<float>> begin)
        {
            return Play(new Tween { target = target, duration = duration, begin = begin });
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

        public static Sequence Append(this Sequence s, Tween t)
        {
            s.lastStart = s.end;
            return s.Join(t);
        }

        public static Sequence Join(this Sequence s, Tween t)
        {
            DOTween.Take(t);
            s.items.Add(new KeyValuePair<float, object>(s.lastStart, t));
            s.end = Math.Max(s.end, s.lastStart + t.delay + t.duration);
            return s;
        }

        public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
        {
            s.lastStart = s.end;
            s.items.Add(new KeyValuePair<float, object>(s.end, callback));
            return s;
        }
    }

    public static class ShortcutExtensions
    {
        const string ScrambleChars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";

        public static Tween DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return DOTween.To(target, duration, () => { var from = target.alpha; return p => target.alpha = Mathf.Lerp(from, endValue, p); });
        }

        // typewriter: the end text comes in letter by letter, the rest scrambled or still the start text
        public static Tween DOText(this Text target, string endValue, float duration, bool richTextEnabled = true, ScrambleMode scrambleMode = ScrambleMode.None, string scrambleChars = null)
        {
            // richTextEnabled is ignored, so tags in endValue are revealed character by character,
            // whereas DOTween with rich text on treats tags as whole units.
            return DOTween.To(target, duration, () =>
            {
                var from = target.text;
                return p =>
                {
                    int n = (int)(endValue.Length * p);
                    target.text = endValue.Substring(0, n) + (scrambleMode == ScrambleMode.None
                        ? (from.Length > n ? from.Substring(n) : "")
                        : new string(Enumerable.Range(n, endValue.Length - n).Select(i => (scrambleChars ?? ScrambleChars)[UnityEngine.Random.Range(0, (scrambleChars ?? ScrambleChars).Length)]).ToArray()));
                };
            });
        }

        public static Tween DOScale(this Transform target, float endValue, float duration)
        {
            return DOTween.To(target, duration, () => { var from = target.localScale; return p => target.localScale = Vector3.Lerp(from, new Vector3(endValue, endValue, endValue), p); });
        }

        // shakes around the start rotation, less and less, and ends on it
        public static Tween DOShakeRotation(this Transform target, float duration, float strength = 90, int vibrato = 10, float randomness = 90)
        {
            // vibrato and randomness are ignored: each tick picks a fresh random offset of up to
            // strength times the remaining share, instead of DOTween's set number of vibrations.
            return DOTween.To(target, duration, () =>
            {
                var from = target.localEulerAngles;
                return p =>
                {
                    float shake = strength * (1 - p);
                    target.localEulerAngles = new Vector3(from.x + UnityEngine.Random.Range(-shake, shake), from.y + UnityEngine.Random.Range(-shake, shake), from.z + UnityEngine.Random.Range(-shake, shake));
                };
            });
        }

        public static Tween DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            return DOTween.To(target, duration, () => { var from = target.anchoredPosition; return p => target.anchoredPosition = Vector2.Lerp(from, endValue, p); });
        }
    }
}
