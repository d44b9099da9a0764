/// <summary>
/// Quadratic ease-out −p(p−2): 0 at 0, 0.75 at 0.5, 1 at 1.
/// </summary>
internal static class QuadraticEasing
{
    public static double EaseOut(
      double progress)
    {
        return (-1.0 * progress) * (progress - 2.0);
    }
}
