/*
 * Returns the given double unchanged, with no rounding or conversion applied.
 */
using System.Windows.Forms;

internal static class DoubleHelper
{
    public static double Identity(double value) { return value; }
}
