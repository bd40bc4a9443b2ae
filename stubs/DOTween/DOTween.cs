// Stand-in for DOTween (DG.Tweening): tweens and delayed calls that run over the frames from a runner
// object that DOTween makes on first use, linear, scaled by Time.timeScale unless independent.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Linear }
    public enum LoopType { Restart, Yoyo }
    public enum UpdateType { Fixed }

    public class Tween
    {
        internal object id;
        internal object target;
        internal bool independent, killed, started;
        internal float duration, elapsed;
        internal int loops = 1, loopsDone;
        internal LoopType loopType;
        internal Action begin;
        internal Action<float> apply;
        internal TweenCallback onComplete;

        internal void Begin()
        {
            if (started) return;
            started = true;
            if (begin != null) begin();
        }

        internal bool Tick(float dt)
        {
            Begin();
            elapsed += dt;
            while (true)
            {
                float t = duration <= 0 ? 1 : Mathf.Clamp01(elapsed / duration);
                bool backwards = loopType == LoopType.Yoyo && loopsDone % 2 == 1;
                Apply(backwards ? 1 - t : t);
                if (elapsed < duration) return false;
                loopsDone++;
                if (loops >= 0 && loopsDone >= loops) break;
                elapsed -= duration;
                if (duration <= 0) break;
            }
            if (onComplete != null) onComplete();
            return true;
        }

        internal virtual void Apply(float t)
        {
            if (apply != null) apply(t);
        }
    }

    public class Tweener : Tween
    {
    }

    public class Sequence : Tween
    {
        readonly List<Tween> parts = new List<Tween>();

        public Sequence Append(Tween t)
        {
            DOTween.running.Remove(t);
            parts.Add(t);
            duration += t.duration;
            return this;
        }

        internal override void Apply(float t)
        {
            float at = t * duration;
            foreach (Tween part in parts)
            {
                part.Begin();
                part.Apply(part.duration <= 0 ? 1 : Mathf.Clamp01(at / part.duration));
                at -= part.duration;
                if (at <= 0) break;
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>
        /// The ease is ignored, so every tween here runs linearly. DOTween itself applies the
        /// chosen curve, and its default ease is OutQuad rather than linear.
        /// </summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { return t; }
        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.independent = isIndependentUpdate; return t; }
        /// <summary>
        /// The update type is ignored, so every tween still advances once per frame in the runner's
        /// Update. DOTween would step a tween set to UpdateType.Fixed along with FixedUpdate.
        /// </summary>
        public static T SetUpdate<T>(this T t, UpdateType updateType) where T : Tween { return t; }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> running = new List<Tween>();
        static DOTweenRunner runner;

        internal static T Play<T>(T t) where T : Tween
        {
            if (runner == null)
            {
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<DOTweenRunner>();
                running.Clear();
            }
            running.Add(t);
            return t;
        }

        internal static Tweener To(object target, float duration, Action begin, Action<float> apply)
        {
            return Play(new Tweener { target = target, duration = duration, begin = begin, apply = apply });
        }

        public static Sequence Sequence() { return Play(new Sequence()); }

        public static int Kill(object targetOrId)
        {
            int count = 0;
            foreach (Tween t in running)
            {
                if (Equals(t.id, targetOrId) || ReferenceEquals(t.target, targetOrId))
                {
                    t.killed = true;
                    count++;
                }
            }
            return count;
        }

        internal static void Update()
        {
            foreach (Tween t in running.ToArray())
            {
                UnityEngine.Object target = t.target as UnityEngine.Object;
                bool done = t.killed || ((object)target != null && target == null);
                if (!done)
                {
                    try { done = t.Tick(t.independent ? Time.unscaledDeltaTime : Time.deltaTime); }
                    catch (Exception e) { Debug.LogException(e); done = true; }
                }
                if (done) running.Remove(t);
            }
        }
    }

    public class DOTweenRunner : MonoBehaviour
    {
        void Update() { DOTween.Update(); }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            Tween t = DOTween.Play(new Tween { duration = delay, independent = ignoreTimeScale });
            t.onComplete = callback;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = Vector3.zero;
            return DOTween.To(target, duration, () => from = target.position, t => target.position = Vector3.Lerp(from, endValue, t));
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            Quaternion from = Quaternion.identity;
            return DOTween.To(target, duration, () => from = target.rotation, t => target.rotation = Quaternion.Slerp(from, Quaternion.Euler(endValue), t));
        }

        public static Tweener DOLookAt(this Transform target, Vector3 towards, float duration)
        {
            Quaternion from = Quaternion.identity, to = Quaternion.identity;
            return DOTween.To(target, duration, () => { from = target.rotation; to = Quaternion.LookRotation(towards - target.position); }, t => target.rotation = Quaternion.Slerp(from, to, t));
        }

        public static Tweener DOColor(this Material target, Color endValue, float duration)
        {
            Color from = Color.white;
            return DOTween.To(target, duration, () => from = target.color, t => target.color = Color.Lerp(from, endValue, t));
        }

        public static Tweener DOColor(this Light target, Color endValue, float duration)
        {
            Color from = Color.white;
            return DOTween.To(target, duration, () => from = target.color, t => target.color = Color.Lerp(from, endValue, t));
        }
    }
}
