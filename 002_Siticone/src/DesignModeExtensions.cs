/*
 * Reports whether a control or any of its ancestors is in design mode. It reads the non-public
 * DesignMode property through reflection and ORs in the result for each Parent, recursing up the
 * chain.
 */
using System.Reflection;
using System.Windows.Forms;

internal static class DesignModeExtensions
{
    public static bool IsInDesignMode(
      this Control control) => CheckDesignMode(control);

    public static bool IsInDesignMode(
      this UserControl control) => CheckDesignMode(control);

    private static bool CheckDesignMode(
      Control c)
    {
        bool result;
        try
        {
            var designMode = (bool)c.GetType().GetProperty("DesignMode", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(c, null);
            if (c.Parent != null)
            {
                designMode |= CheckDesignMode(c.Parent);
            }

            result = designMode;
        }
        catch
        {
            // Any reflection failure, such as no matching property, makes the answer false rather
            // than letting the exception escape.
            result = false;
        }

        return result;
    }
}
