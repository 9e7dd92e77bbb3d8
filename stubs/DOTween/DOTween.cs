// Stand-in for DOTween (DG.Tweening): move tweens and delayed calls, advanced once a frame by a
// persistent behaviour, as DOTween's own component does; only the members the project calls.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tween
    {
        internal Transform target;
        internal Vector3 from, to;
        internal float duration, elapsed;
        internal bool speedBased, started;
        internal TweenCallback onComplete;

        /// <summary>Moves the target (a delayed call has none) one frame on; true once complete.</summary>
        internal bool Advance(float dt)
        {
            if (!(target is null))
            {
                if (!started)
                {
                    from = target.position;
                    if (speedBased)
                        duration = Vector3.Distance(from, to) / duration;
                }
                elapsed += dt;
                float t = duration <= 0 ? 1 : System.Math.Min(1, elapsed / duration);
                target.position = from + (to - from) * t;
            }
            else
                elapsed += dt;
            started = true;
            if (elapsed < duration - 1e-5f)
                return false;
            onComplete?.Invoke();
            return true;
        }
    }

    public class Tweener : Tween { }

    public static class DOTween
    {
        internal static readonly List<Tween> s_tweens = new List<Tween>();
        static DOTweenComponent s_component;

        internal static T Add<T>(T tween) where T : Tween
        {
            if (s_component == null)
            {
                GameObject go = new GameObject("[DOTween]");
                Object.DontDestroyOnLoad(go);
                s_component = go.AddComponent<DOTweenComponent>();
                s_tweens.Clear();
            }
            s_tweens.Add(tween);
            return tween;
        }

        /// <summary>Stops the tweens of that target without completing them.</summary>
        public static int Kill(object targetOrId) => s_tweens.RemoveAll(t => ReferenceEquals(t.target, targetOrId));
    }

    internal class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            foreach (Tween tween in DOTween.s_tweens.ToArray())
                if (DOTween.s_tweens.Contains(tween) && (!(tween.target is null) && !tween.target || tween.Advance(Time.deltaTime)))
                    DOTween.s_tweens.Remove(tween);
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) =>
            DOTween.Add(new Tweener { target = target, to = endValue, duration = duration });
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>The duration is then a speed in units a second.</summary>
        public static T SetSpeedBased<T>(this T t, bool isSpeedBased) where T : Tween
        {
            t.speedBased = isSpeedBased;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback) =>
            DOTween.Add(new Tween { duration = delay, onComplete = callback });
    }
}
