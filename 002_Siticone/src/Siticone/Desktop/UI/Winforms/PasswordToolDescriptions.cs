/*
 * Fixed help text for password-validation properties, kept as compile-time constants so they can
 * be used as attribute arguments such as Description. The class only stores wording: it checks
 * nothing, and the limits its strings state, such as the 8 and 50 character lengths or the Valid
 * and Invalid status, are not enforced here.
 */
namespace Siticone.Desktop.UI.Winforms
{
    internal class PasswordToolDescriptions
    {
        public const string Status = "This property contains the status of the password. The Password can either be Invalid or Valid";
        public const string DefaultMinimumLength = "This readonly property defines the default password minimum length, which is 8 characters long";
        public const string DefaultMaximumLength = "This readonly property defines the default password maximum length, which is 50 characters long";
        /// <summary>
        /// The 8 to 50 character range is only stated in this text; no code in this class applies
        /// it.
        /// </summary>
        public const string MaximumLength = "This property defines the maximum length of the password as defined by you. It can only be between 8 - 50 characters only.";
        public const string PasswordStrength = "This property allows you to choose the right password strength for your application";
        public const string AllowWhiteSpaces = "If true, passwords that contain trailing, in-between or leading white spaces will be allowed, otherwise false";
        /// <summary>
        /// This and the next two descriptions say the target is typed as Control, so any control
        /// can be assigned and the caller casts it to the concrete type.
        /// </summary>
        public const string PasswordTextbox = "This is the first PasswordTextbox, e.g. a SiticoneTextBox. This property should not be blank. Target is of type 'Control' hence can be casted";
        public const string ConfirmPasswordTextbox = "This is the second PasswordBox that will be used to confirm the first password provided.This property should not be blank. Target is of type 'Control' hence can be casted";
        public const string MessageDisplay = "This is the message display control and can be a G3Label. Target is of type 'Control' hence can be casted";
        public const string Message = "This property contains the description or message related to the password status. Usually you can capture such messages and display to the user";
        public const string ErrorColor = "This property stores the error color code that can be used as a visual error display on a control or message label";
        public const string Reserved = "";
    }
}
