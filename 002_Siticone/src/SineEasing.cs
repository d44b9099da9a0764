/*
 * Eases progress by subtracting one full sine wave, so 0, 0.5 and 1 map to themselves and the
 * curve starts and ends slowly.
 */
using System;

internal static class SineEasing
{
    public static double Pi;

    public static double HalfPi;

    public static double Ease(
      double progress)
    {
        return Compute(progress);
    }

    private static double Compute(
      double progress)
    {
        return progress - Math.Sin(progress * 2.0 * Pi) / (2.0 * Pi);
    }

    static SineEasing()
    {
        Pi = Math.PI;
        HalfPi = 1.5707963267948966;
    }
}
