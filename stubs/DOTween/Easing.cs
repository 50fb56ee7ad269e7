// Stand-in for DOTween's ease equations (Penner's curves).
using System;

namespace DG.Tweening
{
    internal static class Easing
    {
        const double Back = 1.70158;

        internal static float Evaluate(Ease ease, float f)
        {
            double t = f;
            switch (ease)
            {
                case Ease.Linear: return f;
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.OutQuad: return (float)(-t * (t - 2));
                case Ease.InOutQuad: return (float)(t < 0.5 ? 2 * t * t : -2 * t * t + 4 * t - 1);
                case Ease.InCubic: return (float)(t * t * t);
                case Ease.OutCubic: return (float)(Math.Pow(t - 1, 3) + 1);
                case Ease.OutBack: return (float)((t - 1) * (t - 1) * ((Back + 1) * (t - 1) + Back) + 1);
                // Any other ease falls back to OutQuad in this stub, unlike DOTween, which
                // computes each ease.
                default: return (float)(-t * (t - 2));
            }
        }
    }
}
