// Stand-in for the tweening library the game calls (namespace DG.Tweening): a small replacement written for
// this port. It covers only the members the game calls. Tweens are advanced once per game frame by
// PlayerLoop.Updated with Time.deltaTime, interpolate linearly and land exactly on the end value.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<T>();
    public delegate void DOSetter<T>(T v);

    /// <summary>A tween or sequence. It starts on the first frame after it was created.</summary>
    public abstract class Tween
    {
        internal UnityEngine.Object target;
        internal Tween parent;
        internal bool killed, paused, complete, started, listed, autoKill = true;
        internal int loops = 1, doneLoops;
        internal TweenCallback onStepComplete;

        /// <summary>Called at the end of every loop cycle.</summary>
        public Tween OnStepComplete(TweenCallback action) { onStepComplete = action; return this; }
        /// <summary>0 or 1 plays once, -1 loops forever, n plays n cycles (each restarts from the start).</summary>
        public Tween SetLoops(int loops) { this.loops = loops; return this; }
        /// <summary>With false the tween stays alive after it finished, until it is killed.</summary>
        public Tween SetAutoKill(bool autoKillOnCompletion) { autoKill = autoKillOnCompletion; return this; }
        public Tween Pause() { paused = true; return this; }
        /// <summary>Stops the tween where it is and drops it.</summary>
        public void Kill() { killed = true; TweenManager.Remove(this); }
        /// <summary>True once the tween has started (its first frame has run).</summary>
        public bool IsInitialized() { return started; }

        internal virtual void OnStart() { }
        /// <summary>Plays the current cycle by dt; returns the leftover time if the cycle ended, else -1.</summary>
        internal abstract float PlayCycle(float dt);
        /// <summary>Goes back to the start of a cycle, keeping the start values captured earlier.</summary>
        internal abstract void Rewind();

        internal bool TargetGone() { return (object)target != null && target == null; }

        /// <summary>Advances by dt; returns the leftover time once all loops are done, else -1.</summary>
        internal float Advance(float dt)
        {
            if (TargetGone()) { killed = true; return -1f; }
            if (!started) { started = true; OnStart(); }
            while (true)
            {
                float left = PlayCycle(dt);
                if (left < 0f || killed) return -1f;
                doneLoops++;
                Fire(onStepComplete);
                if (loops >= 0 && doneLoops >= Math.Max(loops, 1)) { complete = true; return left; }
                Rewind();
                if (left >= dt) return -1f; // an empty cycle looping forever: one cycle per frame
                dt = left;
            }
        }

        internal static void Fire(TweenCallback cb)
        {
            if (cb == null) return;
            try { cb(); }
            catch (Exception e) { Debug.LogError(e); }
        }
    }

    /// <summary>A tween of one value from its start (read when the tween starts) to an end value.</summary>
    public class Tweener : Tween
    {
        private readonly float duration;
        private float elapsed;
        private readonly Action capture;
        private readonly Action<float> apply;

        internal Tweener(UnityEngine.Object target, float duration, Action capture, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.capture = capture;
            this.apply = apply;
        }

        internal static Tweener Make<T>(UnityEngine.Object target, Func<T> get, Action<T> set, T end,
            float duration, Func<T, T, float, T> lerp)
        {
            T start = default(T);
            Tweener t = new Tweener(target, duration, () => { start = get(); },
                k => set(k >= 1f ? end : lerp(start, end, k)));
            TweenManager.Add(t);
            return t;
        }

        internal override void OnStart() { capture(); }

        internal override float PlayCycle(float dt)
        {
            elapsed += dt;
            if (elapsed >= duration - 1e-5f)
            {
                apply(1f);
                return Math.Max(0f, elapsed - duration);
            }
            apply(elapsed / duration);
            return -1f;
        }

        internal override void Rewind() { elapsed = 0f; }
    }

    /// <summary>Plays its parts one after the other, carrying leftover time from one to the next.</summary>
    public class Sequence : Tween
    {
        private readonly List<Tween> parts = new List<Tween>();
        private int index;

        internal Sequence() { }

        /// <summary>Takes the tween out of the top-level list; it plays after everything already here.
        /// A sequence that has started takes nothing more: the call is logged and ignored.</summary>
        public Sequence Append(Tween t)
        {
            if (t == null || t == this || Locked()) return this;
            TweenManager.Remove(t);
            t.parent = this;
            parts.Add(t);
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            if (!Locked()) parts.Add(new CallbackPart(callback) { parent = this });
            return this;
        }

        private bool Locked()
        {
            if (started) Debug.LogError("DOTween: a sequence that has started can't be appended to");
            return started;
        }

        internal override float PlayCycle(float dt)
        {
            while (index < parts.Count)
            {
                Tween part = parts[index];
                float left = part.Advance(dt);
                if (part.killed) { killed = true; return -1f; }
                if (left < 0f || killed) return -1f;
                dt = left;
                index++;
            }
            return dt;
        }

        internal override void Rewind()
        {
            index = 0;
            foreach (Tween part in parts) { part.Rewind(); part.doneLoops = 0; part.complete = false; }
        }

        private sealed class CallbackPart : Tween
        {
            private readonly TweenCallback callback;
            internal CallbackPart(TweenCallback callback) { this.callback = callback; }
            internal override float PlayCycle(float dt) { Fire(callback); return dt; }
            internal override void Rewind() { }
        }
    }

    /// <summary>The top-level tweens, advanced once per frame after the behaviours' Update.</summary>
    internal static class TweenManager
    {
        private static readonly List<Tween> active = new List<Tween>();
        private static bool hooked;

        internal static void Add(Tween t)
        {
            if (!hooked) { hooked = true; PlayerLoop.Updated += Update; }
            if (t.listed) return;
            t.listed = true;
            active.Add(t);
        }

        internal static void Remove(Tween t)
        {
            if (!t.listed) return;
            t.listed = false;
            active.Remove(t);
        }

        internal static int PauseTarget(Component target)
        {
            int count = 0;
            foreach (Tween t in active)
            {
                if (!t.paused && !t.killed && !t.complete && ReferenceEquals(t.target, target)) { t.paused = true; count++; }
            }
            return count;
        }

        private static void Update()
        {
            float dt = Time.deltaTime;
            // A snapshot: tweens created or appended by callbacks during this pass wait for the next frame.
            Tween[] snapshot = active.ToArray();
            foreach (Tween t in snapshot)
            {
                if (!t.listed || t.paused || t.killed || t.complete) continue;
                try
                {
                    if (t.Advance(dt) < 0f && !t.killed) continue;
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                    t.killed = true;
                }
                if (t.complete && !t.autoKill && !t.killed) { Remove(t); continue; }
                t.killed = true;
                Remove(t);
            }
        }
    }

    public static class DOTween
    {
        public static Sequence Sequence()
        {
            Sequence s = new Sequence();
            TweenManager.Add(s);
            return s;
        }

        /// <summary>Tweens from the getter's value (read when the tween starts) to endValue.</summary>
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Tweener.Make<float>(null, () => getter(), v => setter(v), endValue, duration, Mathf.Lerp);
        }

        /// <summary>Tweens a value from startValue to endValue, handing each step to the setter.</summary>
        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            return Tweener.Make<float>(null, () => startValue, v => setter(v), endValue, duration, Mathf.Lerp);
        }

    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return Tweener.Make<Vector3>(target, () => target.localScale, v => target.localScale = v,
                endValue, duration, Vector3.Lerp);
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            return Tweener.Make<float>(target, () => target.localScale.x,
                v => { Vector3 s = target.localScale; s.x = v; target.localScale = s; },
                endValue, duration, Mathf.Lerp);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return Tweener.Make<Vector3>(target, () => target.localPosition, v => target.localPosition = v,
                endValue, duration, Vector3.Lerp);
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration)
        {
            return Tweener.Make<float>(target, () => target.anchoredPosition.y,
                v => { Vector2 p = target.anchoredPosition; p.y = v; target.anchoredPosition = p; },
                endValue, duration, Mathf.Lerp);
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return Tweener.Make<float>(target, () => target.color.a,
                v => { Color c = target.color; c.a = v; target.color = c; },
                endValue, duration, Mathf.Lerp);
        }

        /// <summary>Pauses the running top-level tweens whose target is this component; returns how many.</summary>
        public static int DOPause(this Component target)
        {
            return TweenManager.PauseTarget(target);
        }
    }
}
