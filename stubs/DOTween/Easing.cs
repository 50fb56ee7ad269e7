// Stand-in for DOTween's ease equations (Penner's curves).
using System;

namespace DG.Tweening
{
    internal static class Easing
    {
        const double Back = 1.70158, Pi2 = Math.PI * 2;

        internal static float Evaluate(Ease ease, float f)
        {
            double t = f;
            switch (ease)
            {
                case Ease.Linear: return f;
                case Ease.InSine: return (float)(1 - Math.Cos(t * Math.PI / 2));
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InOutSine: return (float)(-0.5 * (Math.Cos(Math.PI * t) - 1));
                case Ease.InQuad: return (float)(t * t);
                case Ease.OutQuad: return (float)(-t * (t - 2));
                case Ease.InOutQuad: return (float)(t < 0.5 ? 2 * t * t : -2 * t * t + 4 * t - 1);
                case Ease.InCubic: return (float)(t * t * t);
                case Ease.OutCubic: return (float)(Math.Pow(t - 1, 3) + 1);
                case Ease.InOutCubic: return (float)(t < 0.5 ? 4 * t * t * t : Math.Pow(2 * t - 2, 3) / 2 + 1);
                case Ease.InQuart: return (float)Math.Pow(t, 4);
                case Ease.OutQuart: return (float)(1 - Math.Pow(t - 1, 4));
                case Ease.InOutQuart: return (float)(t < 0.5 ? 8 * Math.Pow(t, 4) : 1 - Math.Pow(-2 * t + 2, 4) / 2);
                case Ease.InQuint: return (float)Math.Pow(t, 5);
                case Ease.OutQuint: return (float)(1 + Math.Pow(t - 1, 5));
                case Ease.InOutQuint: return (float)(t < 0.5 ? 16 * Math.Pow(t, 5) : 1 + Math.Pow(2 * t - 2, 5) / 2);
                case Ease.InExpo: return (float)(t == 0 ? 0 : Math.Pow(2, 10 * (t - 1)));
                case Ease.OutExpo: return (float)(t == 1 ? 1 : 1 - Math.Pow(2, -10 * t));
                case Ease.InOutExpo: return (float)(t == 0 || t == 1 ? t : t < 0.5 ? Math.Pow(2, 20 * t - 10) / 2 : (2 - Math.Pow(2, -20 * t + 10)) / 2);
                case Ease.InCirc: return (float)(1 - Math.Sqrt(1 - t * t));
                case Ease.OutCirc: return (float)Math.Sqrt(1 - (t - 1) * (t - 1));
                case Ease.InOutCirc: return (float)(t < 0.5 ? (1 - Math.Sqrt(1 - 4 * t * t)) / 2 : (Math.Sqrt(1 - Math.Pow(-2 * t + 2, 2)) + 1) / 2);
                case Ease.InElastic: return (float)(t == 0 || t == 1 ? t : -Math.Pow(2, 10 * t - 10) * Math.Sin((t * 10 - 10.75) * Pi2 / 3));
                case Ease.OutElastic: return (float)(t == 0 || t == 1 ? t : Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * Pi2 / 3) + 1);
                case Ease.InOutElastic:
                    return (float)(t == 0 || t == 1 ? t : t < 0.5 ? -(Math.Pow(2, 20 * t - 10) * Math.Sin((20 * t - 11.125) * Pi2 / 4.5)) / 2
                        : Math.Pow(2, -20 * t + 10) * Math.Sin((20 * t - 11.125) * Pi2 / 4.5) / 2 + 1);
                case Ease.InBack: return (float)(t * t * ((Back + 1) * t - Back));
                case Ease.OutBack: return (float)((t - 1) * (t - 1) * ((Back + 1) * (t - 1) + Back) + 1);
                case Ease.InOutBack:
                    {
                        double c = Back * 1.525;
                        return (float)(t < 0.5 ? Math.Pow(2 * t, 2) * ((c + 1) * 2 * t - c) / 2 : (Math.Pow(2 * t - 2, 2) * ((c + 1) * (t * 2 - 2) + c) + 2) / 2);
                    }
                case Ease.InBounce: return 1f - Bounce(1 - t);
                case Ease.OutBounce: return Bounce(t);
                case Ease.InOutBounce: return (float)(t < 0.5 ? (1 - Bounce(1 - 2 * t)) / 2 : (1 + Bounce(2 * t - 1)) / 2);
                default: return (float)(-t * (t - 2));
            }
        }

        static float Bounce(double t)
        {
            const double n = 7.5625, d = 2.75;
            if (t < 1 / d) return (float)(n * t * t);
            if (t < 2 / d) { t -= 1.5 / d; return (float)(n * t * t + 0.75); }
            if (t < 2.5 / d) { t -= 2.25 / d; return (float)(n * t * t + 0.9375); }
            t -= 2.625 / d;
            return (float)(n * t * t + 0.984375);
        }
    }
}
