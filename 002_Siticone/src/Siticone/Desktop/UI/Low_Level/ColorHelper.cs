using System.Drawing;
using Siticone.Desktop.UI.WinForms.Helpers;

namespace Siticone.Desktop.UI.Low_Level
{
    /// <summary>
    /// The colour helpers under the names that the control box calls; each points to
    /// <see cref="GraphicsHelper"/>.
    /// </summary>
    internal static class ColorHelper
    {
        public static Color AutoShade(Color color, Color colorLightDesired, Color colorDarkDesired, int amount) => GraphicsHelper.AutoShade(color, colorLightDesired, colorDarkDesired, amount);

        public static Color Blend(int amount, Color baseColor, Color colorDesired) => GraphicsHelper.Blend(baseColor, colorDesired, amount);
    }
}
