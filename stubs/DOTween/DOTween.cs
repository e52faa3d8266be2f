// Stand-in for DOTween (DG.Tweening): tweens run on the engine's frame loop, move linearly to their end values and fire their callbacks.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    // Stored only: every tween is linear.
    public enum Ease { InBack, InCubic, OutBack, OutCubic }
    public enum LoopType { Restart, Yoyo }
    public enum RotateMode { Fast }
    public enum LogBehaviour { ErrorsOnly }
    public interface IDOTweenInit { }

    public abstract class Tween
    {
        internal TweenCallback _onStart, _onUpdate, _onComplete;
        internal Ease _ease;
        internal LoopType _loopType;
        internal int _loops = 1;
        internal bool _relative, _playing = true, _started, _completed, _active = true;
        internal float _position;
        // A tween whose target was destroyed is killed, as DOTween's safe mode does.
        internal UnityEngine.Object _target;

        internal abstract float Length { get; }
        internal float Full => _loops < 0 ? float.PositiveInfinity : Length * _loops;

        // Moves to a position on the whole timeline (loops included); true once complete.
        internal bool Goto(float position)
        {
            if (!_started)
            {
                _started = true;
                Begin();
                _onStart?.Invoke();
            }
            _position = Math.Min(position, Full);
            float length = Length;
            int loop = length > 0 && _position < Full ? (int)(_position / length) : Math.Max(0, _loops - 1);
            float local = length > 0 && _position < Full ? _position - loop * length : length;
            Apply(_loopType == LoopType.Yoyo && loop % 2 == 1 ? length - local : local);
            _onUpdate?.Invoke();
            if (_position >= Full && !_completed)
            {
                _completed = true;
                _onComplete?.Invoke();
            }
            return _completed;
        }

        internal virtual void Begin() { }
        // Sets the values for a position within one loop (0..Length).
        internal abstract void Apply(float local);
    }

    public abstract class Tweener : Tween { }

    sealed class Core<T> : Tweener
    {
        readonly DOGetter<T> _get;
        readonly DOSetter<T> _set;
        readonly Func<T, T, float, T> _lerp;
        readonly Func<T, T, T> _add;
        readonly float _duration;
        T _start, _end;

        internal Core(DOGetter<T> get, DOSetter<T> set, T end, float duration, Func<T, T, float, T> lerp, Func<T, T, T> add, UnityEngine.Object target)
        {
            _get = get;
            _set = set;
            _end = end;
            _duration = Math.Max(0, duration);
            _lerp = lerp;
            _add = add;
            _target = target;
            DOTween.Add(this);
        }

        internal override float Length => _duration;
        internal override void Begin()
        {
            _start = _get();
            if (_relative) _end = _add(_start, _end);
        }
        internal override void Apply(float local) => _set(_lerp(_start, _end, _duration > 0 ? local / _duration : 1));
    }

    public sealed class Sequence : Tween
    {
        internal readonly List<(float at, Tween tween)> _items = new List<(float, Tween)>();
        internal float _lastAt;

        internal Sequence() { }

        internal override float Length => _items.Count == 0 ? 0 : _items.Max(i => i.at + i.tween.Full);
        internal override void Apply(float local)
        {
            foreach (var (at, tween) in _items)
                if (local >= at || tween._started) tween.Goto(Math.Clamp(local - at, 0, tween.Full));
        }

        internal Sequence Add(float at, Tween tween)
        {
            DOTween._tweens.Remove(tween);
            _items.Add((at, tween));
            return this;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> _tweens = new List<Tween>();
        static GameObject _runner;

        // Options are not kept: safe mode is always on and nothing is recycled or logged.
        public static IDOTweenInit Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null) => null;

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration) => V3(getter, setter, endValue, duration, null);
        // A virtual tween: calls the setter with values from startValue to endValue.
        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration) => F(() => startValue, setter, endValue, duration, null);

        public static Sequence Sequence()
        {
            var s = new Sequence();
            Add(s);
            return s;
        }

        internal static Tweener F(DOGetter<float> get, DOSetter<float> set, float end, float d, UnityEngine.Object target) =>
            new Core<float>(get, set, end, d, (a, b, t) => a + (b - a) * t, (a, b) => a + b, target);
        internal static Tweener V2(DOGetter<Vector2> get, DOSetter<Vector2> set, Vector2 end, float d, UnityEngine.Object target) =>
            new Core<Vector2>(get, set, end, d, (a, b, t) => a + (b - a) * t, (a, b) => a + b, target);
        internal static Tweener V3(DOGetter<Vector3> get, DOSetter<Vector3> set, Vector3 end, float d, UnityEngine.Object target) =>
            new Core<Vector3>(get, set, end, d, (a, b, t) => a + (b - a) * t, (a, b) => a + b, target);

        // Tweens start on the next frame of the engine loop, driven by a hidden object kept across scenes.
        internal static void Add(Tween tween)
        {
            _tweens.Add(tween);
            if (_runner != null) return;
            _runner = new GameObject("[DOTween]");
            UnityEngine.Object.DontDestroyOnLoad(_runner);
            _runner.AddComponent<Runner>();
        }

        internal static void Update(float deltaTime)
        {
            foreach (var t in _tweens.ToArray())
            {
                if (!t._active || !t._playing || !_tweens.Contains(t)) continue;
                if ((object)t._target != null && t._target == null)
                {
                    t.Kill();
                    continue;
                }
                try { if (t.Goto(t._position + deltaTime)) t.Kill(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    t.Kill();
                }
            }
        }

        sealed class Runner : MonoBehaviour
        {
            void Update() => DOTween.Update(Time.deltaTime);
            // Destroyed with the whole world (EngineLoop.Reset): its tweens go too.
            void OnDestroy() => _tweens.Clear();
        }
    }

    public static class TweenExtensions
    {
        public static bool IsPlaying(this Tween t) => t._active && t._playing && !t._completed;
        public static float Duration(this Tween t, bool includeLoops = true) => includeLoops ? t.Full : t.Length;
        public static T Pause<T>(this T t) where T : Tween { t._playing = false; return t; }
        public static T Play<T>(this T t) where T : Tween { t._playing = true; return t; }

        // With complete, jumps to the end first (OnComplete fires).
        public static void Kill(this Tween t, bool complete = false)
        {
            if (!t._active) return;
            if (complete && !t._completed && !float.IsInfinity(t.Full)) t.Goto(t.Full);
            t._active = false;
            DOTween._tweens.Remove(t);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static Sequence Append(this Sequence s, Tween t)
        {
            s._lastAt = s.Length;
            return s.Add(s._lastAt, t);
        }
        public static Sequence Join(this Sequence s, Tween t) => s.Add(s._lastAt, t);
        /// <summary>
        /// Insert does not move the point that Join uses, so a Join after an Insert starts at the
        /// last Append; in DOTween, Join follows the last Insert as well.
        /// </summary>
        public static Sequence Insert(this Sequence s, float atPosition, Tween t) => s.Add(atPosition, t);

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t._onStart = action; return t; }
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t._onUpdate = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t._onComplete = action; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t._ease = ease; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween => t.SetLoops(loops, t._loopType);
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t._loops = loops == 0 ? 1 : loops;
            t._loopType = loopType;
            return t;
        }
        public static T SetRelative<T>(this T t) where T : Tween { t._relative = true; return t; }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// The snapping argument is ignored here and in the other shortcuts that take it, so values
        /// are never rounded, unlike DOTween, which snaps them to whole numbers when it is true.
        /// </summary>
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) =>
            DOTween.V3(() => t.position, v => t.position = v, endValue, duration, t);
        public static Tweener DOMoveX(this Transform t, float endValue, float duration, bool snapping = false) =>
            DOTween.F(() => t.position.x, x => t.position = new Vector3(x, t.position.y, t.position.z), endValue, duration, t);
        public static Tweener DOMoveY(this Transform t, float endValue, float duration, bool snapping = false) =>
            DOTween.F(() => t.position.y, y => t.position = new Vector3(t.position.x, y, t.position.z), endValue, duration, t);
        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) =>
            DOTween.V3(() => t.localScale, v => t.localScale = v, endValue, duration, t);
        public static Tweener DOScaleY(this Transform t, float endValue, float duration) =>
            DOTween.F(() => t.localScale.y, y => t.localScale = new Vector3(t.localScale.x, y, t.localScale.z), endValue, duration, t);
        /// <summary>
        /// Euler angles are interpolated one axis at a time, so a turn from 350 to 10 degrees
        /// sweeps back through 180. DOTween's RotateMode.Fast, the default, takes the shortest way
        /// instead, and the mode argument is ignored here.
        /// </summary>
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            DOTween.V3(() => t.rotation.eulerAngles, v => t.rotation = Quaternion.Euler(v.x, v.y, v.z), endValue, duration, t);
        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            DOTween.V3(() => t.localEulerAngles, v => t.localEulerAngles = v, endValue, duration, t);

        // Adds its progress to the local position, so other tweens of the position still apply.
        public static Tweener DOBlendableLocalMoveBy(this Transform t, Vector3 byValue, float duration, bool snapping = false)
        {
            var done = Vector3.zero;
            return DOTween.V3(() => Vector3.zero, v =>
            {
                t.localPosition = t.localPosition + (v - done);
                done = v;
            }, byValue, duration, t);
        }
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration) =>
            DOTween.F(() => target.alpha, a => target.alpha = a, endValue, duration, target);
        public static Tweener DOFade(this Graphic target, float endValue, float duration) =>
            DOTween.F(() => target.color.a, a => target.color = new Color(target.color.r, target.color.g, target.color.b, a), endValue, duration, target);
        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false) =>
            DOTween.V2(() => target.anchoredPosition, v => target.anchoredPosition = v, endValue, duration, target);
        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false) =>
            DOTween.F(() => target.anchoredPosition.y, y => target.anchoredPosition = new Vector2(target.anchoredPosition.x, y), endValue, duration, target);
    }
}

namespace DG.Tweening.Plugins.Core.PathCore
{
    // Imported by the project; nothing from it is used.
    public enum PathType { Linear }
}
