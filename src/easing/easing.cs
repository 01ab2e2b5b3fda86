/*
 * Holds easing curves that each take t elapsed, b start value, c change and d duration, and return
 * the value at t; most divide by d first, so d must not be 0. EaseUtils picks a curve from a table
 * by type and direction. GetRate turns elapsed time into a clamped 0..1 fraction and runs it
 * through the chosen curve with b 0, c 1 and d 1. Most curves give b at t 0 and b + c at t d; Back
 * leaves that range between the ends.
 */
using System;
using UnityEngine;

namespace easing
{

    public static class EaseUtils
    {
        //[EaseType][InOutType]
        private static EaseFunc[,] func_arr = new EaseFunc[,]{
			{Linear.easeIn,Linear.easeOut,Linear.easeInOut},
			{Back.easeIn,Back.easeOut,Back.easeInOut},
			{Bounce.easeIn,Bounce.easeOut,Bounce.easeInOut},
			{Circ.easeIn,Circ.easeOut,Circ.easeInOut},
			{Cubic.easeIn,Cubic.easeOut,Cubic.easeInOut},
			{Expo.easeIn,Expo.easeOut,Expo.easeInOut},
			{Quad.easeIn,Quad.easeOut,Quad.easeInOut},
			{Quart.easeIn,Quart.easeOut,Quart.easeInOut},
			{Quint.easeIn,Quint.easeOut,Quint.easeInOut},
			{Sine.easeIn,Sine.easeOut,Sine.easeInOut},
			{Strong.easeIn,Strong.easeOut,Strong.easeInOut},
		};

        /// <summary>
        /// The row is (int)ease_type and the column is (int)in_out_type, so those enum values must
        /// count from 0 in the table's row order and in In, Out, InOut order; anything else throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static EaseFunc GetEaseFunc(EaseType ease_type, InOutType in_out_type)
        {
            return func_arr[(int)ease_type, (int)in_out_type];
        }

        /// <summary>
        /// 返回完成度0~1
        /// </summary>
        public static float GetRate(float time_pass, float duration, EaseFunc func)
        {
            // A zero or negative duration counts as finished. Otherwise the fraction is clamped to
            // 0..1 before easing, so a null func gives the linear fraction: 1.5 s of 2 s is 0.75.
            if (duration <= 0)
            {
                return 1;
            }
            float rate = Mathf.Clamp01(time_pass / duration);
            if (func != null)
            {
                rate = func(rate, 0, 1, 1);
            }
            return rate;
        }
    }

    public class Back
    {
        /// <summary>
        /// easeIn and easeOut use 2.70158, which is s + 1; easeInOut scales s by 1.525 in each
        /// half.
        /// </summary>
        private const float s = 1.70158f;

        public Back()
        {
        }

        public static float easeIn(float t, float b, float c, float d)
        {
            // Dips below b before rising: Back.easeIn(0.2, 0, 1, 1) is about -0.046.
            t = t / d;
            return c * t * t * (2.70158f * t - s) + b;
        }

        public static float easeOut(float t, float b, float c, float d)
        {
            // Overshoots: at 0.8 of d it gives about b + 1.046c.
            t = t / d - 1;
            return c * (t * t * (2.70158f * t + s) + 1) + b;
        }

        public static float easeInOut(float t, float b, float c, float d)
        {
            float overshoot = s;
            if ((t = t / (d * 0.5f)) < 1)
            {
                overshoot = overshoot * 1.525f;
                return c * 0.5f * (t * t * ((overshoot + 1) * t - overshoot)) + b;
            }
            t = t - 2;
            overshoot = overshoot * 1.525f;
            return c / 2 * (t * t * ((overshoot + 1) * t + overshoot) + 2) + b;
        }
    }

    public class Bounce
    {
        public Bounce()
        {
        }

        public static float easeOut(float t, float b, float c, float d)
        {
            // Four parabola pieces split at 1/2.75, 2/2.75 and 2.5/2.75 of the duration. Each
            // later piece is shifted and lifted so the last ends exactly at b + c: 0.125/2.75
            // squared times 7.5625 is 0.015625, plus 0.984375.
            if ((t = t / d) < (1f / 2.75f))
            {
                return c * (7.5625f * t * t) + b;
            }
            else if (t < (2f / 2.75f))
            {
                t = t - (1.5f / 2.75f);
                return c * (7.5625f * t * t + .75f) + b;
            }
            else if (t < (2.5f / 2.75f))
            {
                t = t - (2.25f / 2.75f);
                return c * (7.5625f * t * t + .9375f) + b;
            }
            else
            {
                t = t - (2.625f / 2.75f);
                return c * (7.5625f * t * t + .984375f) + b;
            }
        }

        public static float easeIn(float t, float b, float c, float d)
        {
            // Mirrors easeOut in time, so the bounces happen near the start.
            return c - easeOut(d - t, 0, c, d) + b;
        }

        public static float easeInOut(float t, float b, float c, float d)
        {
            // The first half runs easeIn at double speed scaled to half the change; the second
            // half runs easeOut and adds the first half's c/2.
            if (t < d * 0.5f)
            {
                return easeIn(t * 2, 0, c, d) * .5f + b;
            }
            else
            {
                return easeOut(t * 2 - d, 0, c, d) * .5f + c * .5f + b;
            }
        }
    }


    public class Circ
    {
        public Circ()
        {
        }

        public static float easeIn(float t, float b, float c, float d)
        {
            // Depends on t/d staying within -1..1; past that, Mathf.Sqrt gets a negative number
            // and returns NaN, which GetRate's clamp prevents.
            t = t / d;
            return -c * (Mathf.Sqrt(1 - t * t) - 1) + b;
        }

        public static float easeOut(float t, float b, float c, float d)
        {
            t = t / d - 1;
            return c * Mathf.Sqrt(1 - t * t) + b;
        }

        public static float easeInOut(float t, float b, float c, float d)
        {
            // t is rescaled to 0..2 over the duration; below 1 is the first half, and subtracting
            // 2 puts the second half at -1..0.
            if ((t = t / (d * 0.5f)) < 1)
            {
                return -c * 0.5f * (Mathf.Sqrt(1 - t * t) - 1) + b;
            }
            t = t - 2;
            return c * 0.5f * (Mathf.Sqrt(1 - t * t) + 1) + b;

        }
    }

    public class Cubic
    {
        private const uint Power = 2;

        public Cubic()
        {
        }

        public static float easeIn(float t, float b, float c, float d)
        {
            t = t / d;
            // Cube of the fraction: half way gives b + 0.125c.
            return c * t * t * t + b;
        }

        public static float easeOut(float t, float b, float c, float d)
        {
            t = t / d - 1;
            return c * (t * t * t + 1) + b;
        }

        public static float easeInOut(float t, float b, float c, float d)
        {
            if ((t = t / (d * 0.5f)) < 1)
            {
                return c * 0.5f * t * t * t + b;
            }
            t = t - 2;
            return c * .5f * (t * t * t + 2) + b;

        }
    }
    public class Expo
    {
        public Expo()
        {
        }

        public static float easeIn(float t, float b, float c, float d)
        {
            // t exactly 0 gives b. Any other t subtracts 0.001c, so at t = d the result is b +
            // 0.999c, while just after 0 it is within 0.00003c of b.
            return (t == 0) ? b : c * Mathf.Pow(2f, 10 * (t / d - 1f)) + b - c * 0.001f;
        }

        public static float easeOut(float t, float b, float c, float d)
        {
            // t exactly d returns b + c; elsewhere the result is 1 - 2^(-10t/d) of c, about 0.969c
            // half way.
            return (t == d) ? b + c : c * (-Mathf.Pow(2, -10 * t / d) + 1) + b;
        }

        public static float easeInOut(float t, float b, float c, float d)
        {
            // Exact start and end return b and b + c before the halves are computed; each half is
            // an Expo curve compressed to half the change.
            if (t == 0)
            {
                return b;
            }
            else if (t == d)
            {
                return b + c;
            }
            if ((t = t / (d * 0.5f)) < 1)
            {
                return c * 0.5f * Mathf.Pow(2, 10 * (t - 1f)) + b;
            }
            return c * 0.5f * (-Mathf.Pow(2, -10 * (t = t - 1)) + 2) + b;
        }
    }
    public class Linear
    {
        private const uint Power = 0;

        public Linear()
        {
        }

        public static float easeNone(float t, float b, float c, float d)
        {
            // All four methods compute the same straight line, so the direction column makes no
            // difference for Linear.
            return c * t / d + b;
        }

        public static float easeIn(float t, float b, float c, float d)
        {
            return c * t / d + b;
        }

        public static float easeOut(float t, float b, float c, float d)
        {
            return c * t / d + b;
        }

        public static float easeInOut(float t, float b, float c, float d)
        {
            return c * t / d + b;
        }
    }

    public class Quad
    {
        private const uint Power = 1;

        public Quad()
        {
        }

        public static float easeIn(float t, float b, float c, float d)
        {
            t = t / d;
            return c * t * t + b;
        }

        public static float easeOut(float t, float b, float c, float d)
        {
            t = t / d;
            // Same as 2t - t² of the fraction: half way gives b + 0.75c.
            return -c * t * (t - 2) + b;
        }

        public static float easeInOut(float t, float b, float c, float d)
        {
            if ((t = t / (d * 0.5f)) < 1)
            {
                return c * 0.5f * t * t + b;
            }
            // Subtracting 1 instead of 2 gives the mirrored parabola: at a rescaled t of 1.5 the
            // result is b + 0.875c.
            t = t - 1;
            return -c * .5f * (t * (t - 2) - 1) + b;

        }
    }

    public class Quart
    {
        private const uint Power = 3;

        public Quart()
        {
        }

        public static float easeIn(float t, float b, float c, float d)
        {
            t = t / d;
            return c * t * t * t * t + b;
        }

        public static float easeOut(float t, float b, float c, float d)
        {
            t = t / d - 1;
            // Fourth power of the remaining fraction, taken from 1: half way gives b + 0.9375c.
            return -c * (t * t * t * t - 1) + b;
        }

        public static float easeInOut(float t, float b, float c, float d)
        {
            if ((t = t / (d * 0.5f)) < 1)
            {
                return c * 0.5f * t * t * t * t + b;
            }
            t = t - 2;
            return -c * .5f * (t * t * t * t - 2) + b;

        }
    }

    public class Quint
    {
        private const uint Power = 4;

        public Quint()
        {
        }

        public static float easeIn(float t, float b, float c, float d)
        {
            t = t / d;
            // Fifth power: half way gives b + 0.03125c.
            return c * t * t * t * t * t + b;
        }

        public static float easeOut(float t, float b, float c, float d)
        {
            t = t / d - 1;
            return c * (t * t * t * t * t + 1) + b;
        }

        public static float easeInOut(float t, float b, float c, float d)
        {
            if ((t = t / (d * 0.5f)) < 1)
            {
                return c * 0.5f * t * t * t * t * t + b;
            }
            t = t - 2;
            return c * .5f * (t * t * t * t * t + 2) + b;

        }
    }


    public class Sine
    {
        private const float _HALF_PI = (float)Math.PI * 0.5f;

        public Sine()
        {
        }

        public static float easeIn(float t, float b, float c, float d)
        {
            // Quarter cosine wave: half way gives about b + 0.293c.
            return -c * Mathf.Cos(t / d * _HALF_PI) + c + b;
        }

        public static float easeOut(float t, float b, float c, float d)
        {
            return c * Mathf.Sin(t / d * _HALF_PI) + b;
        }

        public static float easeInOut(float t, float b, float c, float d)
        {
            // Half cosine from 0 to pi, so the middle gives b + 0.5c.
            return -c * 0.5f * (Mathf.Cos(Mathf.PI * t / d) - 1) + b;
        }
    }

    public class Strong
    {
        private const uint Power = 4;

        public Strong()
        {
        }

        public static float easeIn(float t, float b, float c, float d)
        {
            // Strong computes the same fifth-power curves as Quint.
            t = t / d;
            return c * t * t * t * t * t + b;
        }

        public static float easeOut(float t, float b, float c, float d)
        {
            t = t / d - 1;
            return c * (t * t * t * t * t + 1) + b;
        }

        public static float easeInOut(float t, float b, float c, float d)
        {
            if ((t = t / (d * 0.5f)) < 1)
            {
                return c * 0.5f * t * t * t * t * t + b;
            }
            t = t - 2;
            return c * .5f * (t * t * t * t * t + 2) + b;

        }
    }

}
