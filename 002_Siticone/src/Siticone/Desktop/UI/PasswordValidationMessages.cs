/*
 * Holds fixed English messages for password checks: one success text, a password and
 * confirm-password pair for each missing character class and for whitespace and blank input, and
 * one mismatch text.
 */
namespace Siticone.Desktop.UI
{
    /// <summary>
    /// All members are const strings, so each value is compiled directly into any code that reads
    /// it.
    /// </summary>
    internal class PasswordValidationMessages
    {
        /// <summary>
        /// This is the only success message; every other constant here reports a failure.
        /// </summary>
        internal const string PasswordIsValid = "Password is valid";
        internal const string PasswordMissingUppercase = "Password must contains at least 1 uppercase";
        internal const string PasswordMissingLowercase = "Password must contains at least 1 lowercase";
        internal const string ConfirmPasswordMissingUppercase = "Confirm password must contains at least 1 uppercase";
        internal const string ConfirmPasswordMissingLowercase = "Confirm password must contains at least 1 lowercase";
        internal const string PasswordMissingDigit = "Password must contains at least 1 digit";
        internal const string ConfirmPasswordMissingDigit = "Confirm password must contains at least 1 digit";
        internal const string PasswordMissingSpecialCharacter = "Password must contains at least 1 special character";
        internal const string ConfirmPasswordMissingSpecialCharacter = "Confirm password must contains at least 1 special character";
        /// <summary>
        /// This message covers whitespace anywhere in the password, not only at its ends.
        /// </summary>
        internal const string PasswordContainsWhitespace = "Password cannot contain trailing, in-between or leading whitespace";
        internal const string ConfirmPasswordContainsWhitespace = "Confirm password cannot contain trailing, in-between or leading whitespace";
        internal const string PasswordBlank = "Password cannot be blank";
        internal const string ConfirmPasswordBlank = "Confirm password cannot be blank";
        /// <summary>
        /// This is the only failure message that has no confirm-password counterpart, because it
        /// compares the two fields.
        /// </summary>
        internal const string PasswordsDoNotMatch = "Password do not match";
    }
}
