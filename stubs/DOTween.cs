// Stand-in for DOTween (DG.Tweening): the tweens that the game's scripts start. They run on the engine
// stand-in's frame loop, ease out as DOTween does by default, and finish on their end value.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum LogBehaviour { Default, Verbose, ErrorsOnly }

    public enum LoopType { Restart, Yoyo }

    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    public sealed class Tweener
    {
        internal readonly object target;
        private readonly DOSetter<Vector3> setter;
        private readonly Vector3 from;
        private Vector3 to;
        private readonly float duration;
        private readonly Func<float, Vector3> shake;
        private int loops = 1;
        private LoopType loopType;
        private Action onComplete;
        private float elapsed;
        internal bool killed;

        internal Tweener(object target, Vector3 from, DOSetter<Vector3> setter, Vector3 to, float duration, Func<float, Vector3> shake)
        {
            this.target = target;
            this.from = from;
            this.setter = setter;
            this.to = to;
            this.duration = duration;
            this.shake = shake;
        }

        // The end value becomes an offset from the start.
        public Tweener SetRelative(bool isRelative = true)
        {
            if (isRelative) to = from + to;
            return this;
        }

        // -1 loops for ever.
        public Tweener SetLoops(int loops, LoopType loopType = LoopType.Restart)
        {
            this.loops = loops;
            this.loopType = loopType;
            return this;
        }

        public Tweener OnComplete(Action action)
        {
            onComplete = action;
            return this;
        }

        internal void Update(float dt)
        {
            if (target is UnityEngine.Object o && !o)
            {
                killed = true;
                return;
            }
            elapsed += dt;
            int loop = duration > 0 ? (int)(elapsed / duration) : loops;
            bool done = loops >= 0 && loop >= loops;
            float t = done ? 1 : elapsed / duration - loop;
            if (done) loop = loops - 1;
            if (loopType == LoopType.Yoyo && loop % 2 == 1) t = 1 - t;
            setter(shake != null ? shake(t) : Vector3.Lerp(from, to, 1 - (1 - t) * (1 - t)));
            if (!done) return;
            killed = true;
            onComplete?.Invoke();
        }
    }

    public static class DOTween
    {
        private static readonly List<Tweener> tweens = new List<Tweener>();

        static DOTween()
        {
            Engine.tweens += Tick;
        }

        public static void Init(bool recycleAllByDefault = false, bool useSafeMode = true, LogBehaviour logBehaviour = LogBehaviour.ErrorsOnly) { }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration) =>
            Add(null, getter(), setter, endValue, duration);

        internal static Tweener Add(object target, Vector3 from, DOSetter<Vector3> setter, Vector3 to, float duration, Func<float, Vector3> shake = null)
        {
            Tweener tweener = new Tweener(target, from, setter, to, duration, shake);
            tweens.Add(tweener);
            return tweener;
        }

        internal static int Kill(object target)
        {
            int killed = 0;
            foreach (Tweener tweener in tweens)
                if (tweener.target == target && !tweener.killed)
                {
                    tweener.killed = true;
                    killed++;
                }
            return killed;
        }

        private static void Tick(float dt)
        {
            foreach (Tweener tweener in tweens.ToArray()) if (!tweener.killed) tweener.Update(dt);
            tweens.RemoveAll(t => t.killed);
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) =>
            DOTween.Add(target, target.position, v => target.position = v, endValue, duration);

        public static Tweener DOScale(this Transform target, float endValue, float duration) =>
            DOTween.Add(target, target.localScale, v => target.localScale = v, new Vector3(endValue, endValue, endValue), duration);

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration) =>
            DOTween.Add(target, target.localPosition, v => target.localPosition = new Vector3(v.x, target.localPosition.y, target.localPosition.z), new Vector3(endValue, 0, 0), duration);

        // Swings the scale vibrato times about where it was, fading out when asked, and ends where it was.
        public static Tweener DOShakeScale(this Transform target, float duration, float strength = 1, int vibrato = 10, float randomness = 90, bool fadeOut = true)
        {
            Vector3 start = target.localScale;
            return DOTween.Add(target, start, v => target.localScale = v, start, duration,
                t => start + Vector3.one * (strength * (fadeOut ? 1 - t : 1) * Mathf.Sin(t * vibrato * 2 * Mathf.PI)));
        }

        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target);
    }
}
