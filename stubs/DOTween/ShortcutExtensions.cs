// Stand-in for DOTween's shortcut extension methods on Transform (DOScale, DOMove, DORotate...) and DOKill.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static float Snap(float v, bool snapping) { return snapping ? Mathf.Round(v) : v; }
        static Vector3 Snap(Vector3 v, bool snapping) { return snapping ? new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z)) : v; }

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
        {
            return Tweener.Make(t, duration, () => { Vector3 s = t.localScale; return p => t.localScale = Vector3.LerpUnclamped(s, endValue, p); });
        }

        public static Tweener DOScale(this Transform t, float endValue, float duration) { return t.DOScale(new Vector3(endValue, endValue, endValue), duration); }
        public static Tweener DOScaleY(this Transform t, float endValue, float duration) { return Axis(t, 1, endValue, duration, () => t.localScale, v => t.localScale = v); }

        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
        {
            return Tweener.Make(t, duration, () => { Vector3 s = t.position; return p => t.position = Snap(Vector3.LerpUnclamped(s, endValue, p), snapping); });
        }

        public static Tweener DOMoveY(this Transform t, float endValue, float duration, bool snapping = false) { return Axis(t, 1, endValue, duration, () => t.position, v => t.position = v, snapping); }

        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
        {
            return Tweener.Make(t, duration, () => { Vector3 s = t.localPosition; return p => t.localPosition = Snap(Vector3.LerpUnclamped(s, endValue, p), snapping); });
        }

        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration, bool snapping = false) { return Axis(t, 0, endValue, duration, () => t.localPosition, v => t.localPosition = v, snapping); }
        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration, bool snapping = false) { return Axis(t, 1, endValue, duration, () => t.localPosition, v => t.localPosition = v, snapping); }

        /// <summary>Tweens one component; the others are read live each update, as DOTween's axis constraint does.</summary>
        static Tweener Axis(Transform t, int axis, float endValue, float duration, System.Func<Vector3> get, System.Action<Vector3> set, bool snapping = false)
        {
            return Tweener.Make(t, duration, () =>
            {
                float s = get()[axis];
                return p => { Vector3 v = get(); v[axis] = Snap(s + (endValue - s) * p, snapping); set(v); };
            });
        }

        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration)
        {
            // This takes no RotateMode argument and always acts as Fast, whereas real DORotate
            // also accepts FastBeyond360, WorldAxisAdd and LocalAxisAdd.
            return Rotation(t, endValue, duration, () => t.eulerAngles, v => t.eulerAngles = v);
        }

        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration)
        {
            return Rotation(t, endValue, duration, () => t.localEulerAngles, v => t.localEulerAngles = v);
        }

        /// <summary>Tweens Euler angles the shortest way round each axis (DOTween's RotateMode.Fast).</summary>
        static Tweener Rotation(Transform t, Vector3 endValue, float duration, System.Func<Vector3> get, System.Action<Vector3> set)
        {
            return Tweener.Make(t, duration, () =>
            {
                Vector3 s = get(), e = endValue;
                for (int i = 0; i < 3; i++) e[i] = s[i] + Mathf.DeltaAngle(s[i], endValue[i]);
                return p => set(p == 1f ? endValue : Vector3.LerpUnclamped(s, e, p));
            });
        }

        /// <summary>
        /// This has no complete flag, whereas real DOKill(true) first sends the target's tweens to
        /// their end values before killing them.
        /// </summary>
        public static int DOKill(this Component target) { return DOTween.Kill(target); }
    }
}
