namespace Siticone.Desktop.UI.Winforms
{
    /// <summary>
    /// The character checks SiticonePasswordValidationTool calls on a password, answered by TextCharacterInspector.
    /// </summary>
    internal static class TextCharacterExtensions
    {
        internal static bool IsUpperAvailable(this string text) => new TextCharacterInspector(text).HasUppercase;

        internal static bool IsLowerAvailable(this string text) => new TextCharacterInspector(text).HasLowercase;

        internal static bool IsDigitsAvailable(this string text) => new TextCharacterInspector(text).HasDigit;

        internal static bool IsSpecialCharacterAvailable(this string text) => !new TextCharacterInspector(text).HasOnlyLettersDigitsOrSpaces;
    }
}
