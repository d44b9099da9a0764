/*
 * String constants that name property-grid categories, usable as arguments to Category attributes
 * on component properties.
 */
namespace Siticone.Desktop.UI.Winforms
{
    internal class ControlCategories
    {
        public const string Policy = "Policy";
        public const string Configuration = "Configuration";
        public const string Input = "Input";
        public const string Result = "Result";
        public const string Display = "Display";
        public const string Theme = "Theme";
    }
}
