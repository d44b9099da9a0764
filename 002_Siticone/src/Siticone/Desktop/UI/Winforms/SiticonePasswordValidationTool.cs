/*
 * Validates a password and its confirmation as the user types. Two text controls are hooked so
 * that each text change runs one validation pass. The pass records the outcome in PasswordStatus
 * and PasswordStatusDescription, then shows the description in an optional message control,
 * colored by the outcome. Assigning either input goes through a setter that checks the control
 * kind, unhooks both inputs, swaps the reference and hooks both again. A pass checks whitespace,
 * blanks, matching, length and then the character rules for the chosen strength, in that order,
 * stopping at the first failure. Disposing unhooks the inputs and drops all three control
 * references.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Siticone.Desktop.UI.WinForms;

namespace Siticone.Desktop.UI.Winforms
{
    /// <summary>
    /// Owns no controls of its own; it only keeps references to controls placed elsewhere and
    /// reacts to their TextChanged events until they are reassigned or this component is disposed.
    /// </summary>
    public class SiticonePasswordValidationTool : Component, IDisposable
    {
        /// <summary>
        /// The watched inputs and the message target; each is null until assigned and is set back
        /// to null by Dispose.
        /// </summary>
        Control _PasswordTextBox, _PasswordTextBoxConfirm, _MessageLabel;
        bool _AllowWhitespace = false;
        SiticoneTextBox sPasswordTextBox;
        /// <summary>
        /// User-chosen upper length bound, default 16; the property setter keeps it between 8 and
        /// the 50 limit below.
        /// </summary>
        long _PasswordMaximumLength = 16;
        readonly long _PasswordMaximumLengthLimit = 50;
        /// <summary>
        /// Selects which character rules the validation pass applies after the length checks.
        /// </summary>
        Strength _PasswordStrength = Strength.Medium;
        string _PasswordStatusDescription = string.Empty;
        /// <summary>
        /// Starts as Invalid with an empty description until the first validation pass writes a
        /// result.
        /// </summary>
        Passcode _PasswordStatus = Passcode.Invalid;

        /// <summary>
        /// Read by Set_Message_Prompt to color the message: valid color for a Valid status, error
        /// color otherwise.
        /// </summary>
        Color _PasswordErrorColor = Color.Red, _PasswordValidColor = Color.DodgerBlue;

        [Browsable(true), DefaultValue(typeof(Color), "Red"), Category("Theme"),
            Description("This property stores the error color code that can be used as a visual error display on a control or message label")]
        public Color PasswordErrorColor { get => _PasswordErrorColor; set => _PasswordErrorColor = value; }

        [Browsable(true), DefaultValue(typeof(Color), "DodgerBlue"), Category("Theme"), Description("")]
        public Color PasswordValidColor { get => _PasswordValidColor; set => _PasswordValidColor = value; }

        [Browsable(true),
            Category("Result"),
            Description("This property contains the status of the password. The Password can either be Invalid or Valid")]
        public Passcode PasswordStatus { get => _PasswordStatus; private set => _PasswordStatus = value; }

        [Browsable(true), Category("Policy"), Description("This readonly property defines the default password minimum length, which is 8 characters long")]
        public int PasswordDefaultMinimumLength => 8;

        [Browsable(true), Category("Policy"), Description("This readonly property defines the default password maximum length, which is 50 characters long")]
        public int PasswordDefaultMaximumLength => 50;

        [Browsable(true), DefaultValue(16),
            Category("Configuration"),
            Description("This property defines the maximum length of the password as defined by you. It can only be between 8 - 50 characters only.")]
        public long PasswordMaximumLength
        {
            get
            {
                return _PasswordMaximumLength;
            }
            // Out-of-range values are replaced with the minimum, 8, rather than rejected: setting
            // 60 or 5 stores 8, while setting 20 stores 20. The upper bound comes from the private
            // 50 limit, not from PasswordDefaultMaximumLength, though both are 50.
            set
            {
                _PasswordMaximumLength = value;
                if (_PasswordMaximumLength >= PasswordDefaultMinimumLength && _PasswordMaximumLength <= _PasswordMaximumLengthLimit) return;
                _PasswordMaximumLength = PasswordDefaultMinimumLength;
            }
        }

        [Browsable(true), DefaultValue(Strength.Medium), Category("Configuration"),
            Description("This property allows you to choose the right password strength for your application")]
        public Strength PasswordStrength { get => _PasswordStrength; set => _PasswordStrength = value; }

        [Browsable(true), DefaultValue(false), Category("Configuration"),
            Description("If true, passwords that contain trailing, in-between or leading white spaces will be allowed, otherwise false")]
        public bool AllowWhitespace { get => _AllowWhitespace; set => _AllowWhitespace = value; }

        [Browsable(true), DefaultValue(typeof(Control), ""), Category("Input"),
            Description("This is the first PasswordTextbox, e.g. a SiticoneTextBox. This property should not be blank. Target is of type 'Control' hence can be casted")]
        public Control PasswordTextBox { get => _PasswordTextBox; set => Set_PasswordTextBox(value); }

        [Browsable(true), DefaultValue(typeof(Control), ""), Category("Input"),
            Description("This is the second PasswordBox that will be used to confirm the first password provided.This property should not be blank. Target is of type 'Control' hence can be casted")]
        public Control PasswordTextBoxConfirm { get => _PasswordTextBoxConfirm; set => Set_PasswordTextBoxConfirm(value); }

        [Browsable(true), DefaultValue(typeof(Control), ""), Category("Display"),
            Description("This is the message display control and can be a G3Label. Target is of type 'Control' hence can be casted")]
        public Control MessageLabel { get => _MessageLabel; set => _MessageLabel = value; }

        [Browsable(true), Category("Result"),
            Description("This property contains the description or message related to the password status. Usually you can capture such messages and display to the user")]
        public string PasswordStatusDescription { get => _PasswordStatusDescription; private set => _PasswordStatusDescription = value; }

        /// <summary>
        /// Accepts a SiticoneTextBox at once, a plain TextBox, or any control whose first or second
        /// child is a TextBox. A null control or one without such a child yields false. Only the
        /// control kind is checked.
        /// </summary>
        private bool IsValidTarget(Control control)
        {
            bool result = false;

            if (control is SiticoneTextBox)
            {
                return true;
            }

            if (control != null)
            {
                // Children are examined only when present, so Controls[0] is never read on an
                // empty collection; index 1 is read only when there are at least two.
                if (control.Controls.Count > 0)
                {
                    if (control.Controls.Count > 1)
                    {
                        if (control.Controls[1] is TextBox)
                        {
                            result = true;
                        }
                    }

                    if (control.Controls[0] is TextBox)
                    {
                        result = true;
                    }
                }
            }

            if (control is TextBox)
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Requires at least one uppercase and one lowercase letter, checking the password first
        /// and then the confirmation. The first failing rule writes its message to
        /// PasswordStatusDescription and returns Invalid. A full pass sets the status and
        /// description to Valid.
        /// </summary>
        private Passcode TestPasswordStrengthMedium(string password, string passwordconfirm)
        {
            if (!password.IsUpperAvailable())
            {
                PasswordStatusDescription = "Password must contains at least 1 uppercase"; PasswordStatus = Passcode.Invalid;
                return Passcode.Invalid;
            }
            if (password.IsLowerAvailable() == false)
            {
                PasswordStatusDescription = "Password must contains at least 1 lowercase";
                PasswordStatus = Passcode.Invalid;
                return Passcode.Invalid;
            }
            if (passwordconfirm.IsUpperAvailable() == false)
            {
                PasswordStatusDescription = "Confirm password must contains at least 1 uppercase";
                return Passcode.Invalid;
            }
            if (passwordconfirm.IsLowerAvailable() == false)
            {
                PasswordStatusDescription = "Confirm password must contains at least 1 lowercase";
                return Passcode.Invalid;
            }
            PasswordStatusDescription = "Password is valid";
            PasswordStatus = Passcode.Valid;
            return Passcode.Valid;
        }

        /// <summary>
        /// Repeats the medium checks and then adds a digit requirement for each string. When Strong
        /// is chosen, it runs only after the medium test has passed, so its first four checks
        /// repeat work already done.
        /// </summary>
        private Passcode TestPasswordStrengthStrong(string password, string passwordconfirm)
        {
            if (password.IsUpperAvailable() == false)
            {
                PasswordStatusDescription = "Password must contains at least 1 uppercase";
                PasswordStatus = Passcode.Invalid;
                return Passcode.Invalid;
            }
            if (password.IsLowerAvailable() == false)
            {
                PasswordStatusDescription = "Password must contains at least 1 lowercase";
                PasswordStatus = Passcode.Invalid;
                return Passcode.Invalid;
            }
            if (passwordconfirm.IsUpperAvailable() == false)
            {
                PasswordStatusDescription = "Confirm password must contains at least 1 uppercase";
                PasswordStatus = Passcode.Invalid;
                return Passcode.Invalid;
            }
            if (passwordconfirm.IsLowerAvailable() == false)
            {
                PasswordStatusDescription = "Confirm password must contains at least 1 lowercase";
                PasswordStatus = Passcode.Invalid;
                return Passcode.Invalid;
            }
            if (password.IsDigitsAvailable() == false)
            {
                PasswordStatusDescription = "Password must contains at least 1 digit";
                PasswordStatus = Passcode.Invalid;
                return Passcode.Invalid;
            }
            if (passwordconfirm.IsDigitsAvailable() == false)
            {
                PasswordStatusDescription = "Confirm password must contains at least 1 digit";
                PasswordStatus = Passcode.Invalid;
                return Passcode.Invalid;
            }
            PasswordStatusDescription = "Password is valid";
            PasswordStatus = Passcode.Valid;
            return Passcode.Valid;
        }

        /// <summary>
        /// Repeats the strong checks and then adds a special-character requirement for each string,
        /// with the same first-failure-wins reporting.
        /// </summary>
        private Passcode TestPasswordStrengthStrongEst(string password, string passwordconfirm)
        {
            if (password.IsUpperAvailable() == false)
            {
                PasswordStatusDescription = "Password must contains at least 1 uppercase";
                PasswordStatus = Passcode.Invalid;
                return Passcode.Invalid;
            }
            if (password.IsLowerAvailable() == false)
            {
                PasswordStatusDescription = "Password must contains at least 1 lowercase";
                PasswordStatus = Passcode.Invalid;
                return Passcode.Invalid;
            }
            if (passwordconfirm.IsUpperAvailable() == false)
            {
                PasswordStatusDescription = "Confirm password must contains at least 1 uppercase";
                PasswordStatus = Passcode.Invalid;
                return Passcode.Invalid;
            }
            if (passwordconfirm.IsLowerAvailable() == false)
            {
                PasswordStatusDescription = "Confirm password must contains at least 1 lowercase";
                PasswordStatus = Passcode.Invalid;
                return Passcode.Invalid;
            }
            if (password.IsDigitsAvailable() == false)
            {
                PasswordStatusDescription = "Password must contains at least 1 digit";
                PasswordStatus = Passcode.Invalid;
                return Passcode.Invalid;
            }
            if (passwordconfirm.IsDigitsAvailable() == false)
            {
                PasswordStatusDescription = "Confirm password must contains at least 1 digit";
                PasswordStatus = Passcode.Invalid;
                return Passcode.Invalid;
            }
            if (password.IsSpecialCharacterAvailable() == false)
            {
                PasswordStatusDescription = "Password must contains at least 1 special character";
                PasswordStatus = Passcode.Invalid;
                return Passcode.Invalid;
            }
            if (passwordconfirm.IsSpecialCharacterAvailable() == false)
            {
                PasswordStatusDescription = "Confirm password must contains at least 1 special character";
                PasswordStatus = Passcode.Invalid;
                return Passcode.Invalid;
            }
            PasswordStatusDescription = "Password is valid";
            PasswordStatus = Passcode.Valid;
            return Passcode.Valid;

        }

        /// <summary>
        /// Scans one character at a time with char.IsWhiteSpace, so tabs and line breaks count as
        /// well as spaces. It returns true at the first match and false for an empty string; for
        /// example, "ab c" stops at index 2.
        /// </summary>
        private bool isCollectionStringContainsWhiteSpace(string collectionString)
        {
            char[] chars = collectionString.ToCharArray();
            int i = 0;
            while (true)
            {
                if (i >= chars.Length) break;
                if (char.IsWhiteSpace(chars[i])) return true;
                i++;
            }
            return false;
        }

        /// <summary>
        /// Does nothing when no message control is set or when it has been disposed. The color is
        /// read from PasswordStatus, so callers assign the status before calling; otherwise the
        /// text would show in the previous outcome's color.
        /// </summary>
        private void Set_Message_Prompt(string message)
        {
            if (_MessageLabel != null)
            {
                if (!_MessageLabel.IsDisposed)
                {
                    _MessageLabel.Text = message;
                    _MessageLabel.ForeColor = PasswordStatus == Passcode.Valid ? PasswordValidColor : PasswordErrorColor;
                }
            }
        }

        /// <summary>
        /// Reads through the SiticoneTextBox type when the control is one, otherwise through
        /// Control.Text, and returns an empty string when no control is set.
        /// </summary>
        private string GetPasswordText()
        {
            var siticone = PasswordTextBox as SiticoneTextBox;
            if (siticone != null) return siticone.Text;
            if (PasswordTextBox != null) return PasswordTextBox.Text;
            return string.Empty;
        }

        private string GetConfirmPasswordText()
        {
            var siticone = PasswordTextBoxConfirm as SiticoneTextBox;
            if (siticone != null) return siticone.Text;
            if (PasswordTextBoxConfirm != null) return PasswordTextBoxConfirm.Text;
            return string.Empty;
        }

        /// <summary>
        /// Both handlers run the same full pass, so editing either field re-checks the pair
        /// together.
        /// </summary>
        void __PasswordPromptChanged(object sender, EventArgs e)
        {
            __ValidatePasswordPrompt();
        }

        void __ConfirmPromptChanged(object sender, EventArgs e)
        {
            __ValidatePasswordPrompt();
        }

        /// <summary>
        /// Runs on each text change of either input. Every failure branch sets the status before
        /// the description and before prompting, which keeps the message color in step with the
        /// result.
        /// </summary>
        private void __ValidatePasswordPrompt()
        {
            string password = string.Empty, confirmPassword = string.Empty;
            // If either input is missing or disposed, the pass returns without touching the status
            // or the message, so the previous result stays visible.
            if (PasswordTextBox == null) return;
            if (PasswordTextBox.IsDisposed) return;
            if (PasswordTextBoxConfirm == null) return;
            if (PasswordTextBoxConfirm.IsDisposed) return;
            password = GetPasswordText();
            confirmPassword = GetConfirmPasswordText();
            if (AllowWhitespace == false)
            {
                if (isCollectionStringContainsWhiteSpace(password) == true)
                {
                    PasswordStatus = Passcode.Invalid;
                    PasswordStatusDescription = "Password cannot contain trailing, in-between or leading whitespace";
                    Set_Message_Prompt(PasswordStatusDescription);
                    return;
                }
                if (isCollectionStringContainsWhiteSpace(confirmPassword) == true)
                {
                    PasswordStatus = Passcode.Invalid;
                    PasswordStatusDescription = "Confirm password cannot contain trailing, in-between or leading whitespace";
                    Set_Message_Prompt(PasswordStatusDescription);
                    return;
                }
            }
            // Blank means null, empty or all whitespace. This branch catches all-space entries
            // only when whitespace is allowed, since the earlier scan rejects them otherwise.
            if (string.IsNullOrWhiteSpace(password))
            {
                PasswordStatus = Passcode.Invalid;
                PasswordStatusDescription = "Password cannot be blank";
                Set_Message_Prompt(PasswordStatusDescription);
                return;
            }
            if (string.IsNullOrWhiteSpace(confirmPassword))
            {
                PasswordStatus = Passcode.Invalid;
                PasswordStatusDescription = "Confirm password cannot be blank";
                Set_Message_Prompt(PasswordStatusDescription);
                return;
            }
            // Matching is checked before length, so while the confirmation is still being typed
            // the message reports a mismatch rather than a length problem. The comparison is
            // ordinal and case sensitive.
            if (password != confirmPassword)
            {
                PasswordStatus = Passcode.Invalid;
                PasswordStatusDescription = "Password do not match";
                Set_Message_Prompt(PasswordStatusDescription);
                return;
            }
            // Both bounds are inclusive, from 8 up to PasswordMaximumLength. With the default 16,
            // a 16-character password passes and a 17-character one fails. The message shows the
            // current maximum.
            if (password.Length < PasswordDefaultMinimumLength)
            {
                PasswordStatus = Passcode.Invalid;
                PasswordStatusDescription = string.Format("Password must be between 8 - {0} characters", PasswordMaximumLength);
                Set_Message_Prompt(PasswordStatusDescription);
                return;
            }
            if (confirmPassword.Length < PasswordDefaultMinimumLength)
            {
                PasswordStatus = Passcode.Invalid;
                PasswordStatusDescription = string.Format("Confirm password must be between 8 - {0} characters", PasswordMaximumLength);
                Set_Message_Prompt(PasswordStatusDescription);
                return;
            }
            if (password.Length > PasswordMaximumLength)
            {
                PasswordStatus = Passcode.Invalid;
                PasswordStatusDescription = string.Format("Password must be between 8 - {0} characters", PasswordMaximumLength);
                Set_Message_Prompt(PasswordStatusDescription);
                return;
            }
            if (confirmPassword.Length > PasswordMaximumLength)
            {
                PasswordStatus = Passcode.Invalid;
                PasswordStatusDescription = string.Format("Confirm password must be between 8 - {0} characters", PasswordMaximumLength);
                Set_Message_Prompt(PasswordStatusDescription);
                return;
            }
            // Reaching this point means every length check passed, so the pair is marked Valid and
            // shown before the strength rules run; the switch below then rewrites or confirms that
            // result.
            if (password.Length >= PasswordDefaultMinimumLength && confirmPassword.Length <= _PasswordMaximumLengthLimit)
            {
                PasswordStatus = Passcode.Valid;
                PasswordStatusDescription = "Password is valid";
                Set_Message_Prompt(PasswordStatusDescription);
            }
            // Each stronger level runs the weaker tests first, joined with &&, so the first
            // failing test stops the chain and its description is kept. Valid is restated only
            // when every test passes. The message is refreshed at the end of each case. A Strength
            // value with no case here leaves the Valid result set above.
            switch (PasswordStrength)
            {
                case Strength.Medium:
                    if (TestPasswordStrengthMedium(password, confirmPassword) != Passcode.Invalid)
                    {
                        PasswordStatus = Passcode.Valid;
                        PasswordStatusDescription = "Password is valid";
                    }
                    Set_Message_Prompt(PasswordStatusDescription);
                    break;
                case Strength.Strong:
                    if (TestPasswordStrengthMedium(password, confirmPassword) != Passcode.Invalid && TestPasswordStrengthStrong(password, confirmPassword) != Passcode.Invalid)
                    {
                        PasswordStatus = Passcode.Valid;
                        PasswordStatusDescription = "Password is valid";
                    }
                    Set_Message_Prompt(PasswordStatusDescription);
                    break;
                case Strength.Strongest:
                    if (TestPasswordStrengthMedium(password, confirmPassword) != Passcode.Invalid && TestPasswordStrengthStrong(password, confirmPassword) != Passcode.Invalid && TestPasswordStrengthStrongEst(password, confirmPassword) != Passcode.Invalid)
                    {
                        PasswordStatus = Passcode.Valid;
                        PasswordStatusDescription = "Password is valid";
                    }
                    Set_Message_Prompt(PasswordStatusDescription);
                    break;
            };
        }

        /// <summary>
        /// Reassigning the control that is already set does nothing. Otherwise handlers come off
        /// both inputs before the swap, so the old control stops triggering validation, and go back
        /// on both afterwards, leaving each current input with one subscription. An unsupported
        /// control throws before any state changes.
        /// </summary>
        private void Set_PasswordTextBoxConfirm(Control value)
        {
            if (_PasswordTextBoxConfirm != value)
            {
                if (value == null || IsValidTarget(value))
                {
                    DetachTextChanged();
                    _PasswordTextBoxConfirm = value;
                    AttachTextChanged();
                    return;
                }
                throw new Exception("Property value is not valid.");
            }
        }
        /// <summary>
        /// Works like the confirmation setter, and also remembers the value in sPasswordTextBox
        /// when it is a SiticoneTextBox. A null or non-Siticone value leaves that field as it was.
        /// </summary>
        private void Set_PasswordTextBox(Control value)
        {
            SiticoneTextBox siticoneTextBox;
            if (_PasswordTextBox != value)
            {
                if (value == null || IsValidTarget(value))
                {
                    DetachTextChanged();
                    _PasswordTextBox = value;
                    siticoneTextBox = value as SiticoneTextBox;
                    if (siticoneTextBox != null) sPasswordTextBox = siticoneTextBox;
                    AttachTextChanged();
                    return;
                }
                throw new Exception("Property value is not valid.");
            }
        }

        /// <summary>
        /// Skipped in design mode, matching AttachTextChanged, so assignments made in the designer
        /// never subscribe. Removing a handler that was never added has no effect, so calling this
        /// before the first attach is harmless.
        /// </summary>
        private void DetachTextChanged()
        {
            if (!DesignMode)
            {
                if (_PasswordTextBox != null)
                {
                    if (!_PasswordTextBox.IsDisposed)
                    {
                        _PasswordTextBox.TextChanged -= new System.EventHandler(__PasswordPromptChanged);
                    }
                }
                if (_PasswordTextBoxConfirm != null)
                {
                    if (!_PasswordTextBoxConfirm.IsDisposed)
                    {
                        _PasswordTextBoxConfirm.TextChanged -= new System.EventHandler(__ConfirmPromptChanged);
                    }
                }
            }
        }
        /// <summary>
        /// Must follow DetachTextChanged, because adding to an input that is already hooked would
        /// subscribe the handler twice and run each validation pass twice per keystroke.
        /// </summary>
        private void AttachTextChanged()
        {
            if (!DesignMode)
            {
                if (_PasswordTextBox != null)
                {
                    if (!_PasswordTextBox.IsDisposed)
                    {
                        _PasswordTextBox.TextChanged += new System.EventHandler(__PasswordPromptChanged);
                    }
                }
                if (_PasswordTextBoxConfirm != null)
                {
                    if (!_PasswordTextBoxConfirm.IsDisposed)
                    {
                        _PasswordTextBoxConfirm.TextChanged += new System.EventHandler(__ConfirmPromptChanged);
                    }
                }
            }
        }

        /// <summary>
        /// Unhooks the inputs before clearing the fields, because DetachTextChanged needs those
        /// references to reach the controls. Exceptions raised during this cleanup are swallowed so
        /// that base disposal still runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                DetachTextChanged();
                _PasswordTextBox = null;
                _PasswordTextBoxConfirm = null;
                _MessageLabel = null;
            }
            catch { }
            base.Dispose(disposing);
        }
    }
}
