/*
 * Returns 0 up to progress 0.6, then rises along 1 − cos to reach 1 at progress 1; at 0.8 it gives
 * about 0.29.
 */
using System;

internal static class DelayedCosineEasing
{
    public static double Ease(
      double progress)
    {
        double delay = 0.6;
        return 1.0 - Math.Cos(((((progress <= delay) ? delay : progress) - delay) * Math.PI) / (2.0 - 2.0 * delay));
    }
}
