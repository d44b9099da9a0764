/*
 * Validates an email address as the user types. Assigning EmailTextbox hooks that control's
 * TextChanged event, and each change trims the text, passes it to Security.CybernetixEmail and
 * reads its Sequre string. Only the exact string "Email is valid" sets IsValid to true; any other
 * string sets it to false. The string is stored in ErrorMessage and copied into the optional
 * MessageDescription control, colored EmailNoError or EmailError. Hooking is skipped in design
 * mode, and Dispose unhooks the handler and drops both control references.
 */
using Siticone.Desktop.UI.WinForms;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Siticone.Desktop.UI.Winforms
{
    public class SiticoneEmailValidatingTool : Component
    {
        //Fields 
        #region =============== Field Members (6) ===============

        private Control _emailTextbox;
        /// <summary>
        /// Optional output control; when it is null, results are kept only in IsValid and
        /// ErrorMessage.
        /// </summary>
        private Control _messageDescription;
        private bool _isValid;
        /// <summary>
        /// These initial colors match the DefaultValue attributes below, so the designer treats Red
        /// and DodgerBlue as unchanged and does not serialize them.
        /// </summary>
        private Color _emailError = Color.Red;
        private Color _emailNoError = Color.DodgerBlue;
        private string _errorMessage = string.Empty;
        #endregion 


        //Constructors 
        #region =============== Constructors (1) ===============

        public SiticoneEmailValidatingTool()
        {
        }
        #endregion 


        //Properties 
        #region =============== Properties (6) ===============

        [Description("The error message that will be shown after email validation completes")]
        [Category("Message")]
        public string ErrorMessage { get => _errorMessage; private set => _errorMessage = value; }

        [Description("The error Color that will be shown after email validation completes")]
        [Category(ControlCategories.Theme)]
        [DefaultValue(typeof(Color), "Red")]
        public Color EmailError
        {
            get => _emailError;
            set => _emailError = value;
        }

        [Description("The success Color that will be shown after email validation completes")]
        [Category(ControlCategories.Theme)]
        [DefaultValue(typeof(Color), "DodgerBlue")]
        public Color EmailNoError
        {
            get => _emailNoError;
            set => _emailNoError = value;
        }

        [Description("The textbox control that will hold the email address e.g. a SiticoneTextBox")]
        [Category("Target")]
        [DefaultValue(typeof(Control), "")]
        public Control EmailTextbox
        {
            get
            {
                return _emailTextbox;
            }
            set
            {
                // Assigning the same control again does nothing, so the handler is never attached
                // twice to one control.
                if (value != _emailTextbox)
                {
                    // A rejected value throws before any field changes, so the previous textbox
                    // stays assigned and hooked.
                    if (!IsValidTarget(value))
                        throw new Exception("Property value is not valid.");

                    // The detach must run before the field is replaced, because DetachTextChanged
                    // works on _emailTextbox; in the other order the old control would keep its
                    // subscription.
                    DetachTextChanged();
                    _emailTextbox = value;
                    AttachTextChanged();
                }
            }
        }

        /// <summary>
        /// Any control is accepted here without checks; validation only writes its Text and
        /// ForeColor.
        /// </summary>
        [Description("The error description message that will be shown after email validation completes")]
        [Category("Message")]
        [DefaultValue(typeof(Control), "")]
        public Control MessageDescription
        {
            get => _messageDescription;
            set => _messageDescription = value;
        }

        /// <summary>
        /// Stays false until the first handled text change, because assigning EmailTextbox does not
        /// run a validation.
        /// </summary>
        [Description("The boolean property that will hold the validation result. True for valid and false for invalid")]
        [Category(ControlCategories.Result)]
        public bool IsValid { get => _isValid; private set => _isValid = value; }

        #endregion 


        //Other Methods 
        #region =============== Other Methods (6) ===============

        private bool IsValidTarget(Control control)
        {
            bool isValidTarget = false;

            // Accepts a TextBox, a SiticoneTextBox, null (which clears the target), or a container
            // whose first or second child is a TextBox. For example, a panel with a Label at index
            // 0 and a TextBox at index 1 passes, while one whose only TextBox is at index 2 fails.
            if (control is TextBox)
            {
                isValidTarget = true;
            }
            else if (control is SiticoneTextBox)
            {
                isValidTarget = true;
            }
            else
            {
                if (control != null)
                {
                    if (control.Controls.Count > 0)
                    {
                        if (control.Controls[0] is TextBox)
                            isValidTarget = true;

                        if (control.Controls.Count > 1)
                        {
                            if (control.Controls[1] is TextBox)
                                isValidTarget = true;
                        }
                    }
                }
                else
                    isValidTarget = true;
            }

            return isValidTarget;
        }

        private void AttachTextChanged()
        {
            // In the designer no handler is attached, and detaching is skipped the same way.
            if (!DesignMode)
            {
                if (_emailTextbox != null)
                {
                    if (!_emailTextbox.IsDisposed)
                        _emailTextbox.TextChanged += OnEmailTextChanged;
                }
            }
        }

        private void DetachTextChanged()
        {
            if (!DesignMode)
            {
                if (_emailTextbox != null)
                {
                    if (!_emailTextbox.IsDisposed)
                        _emailTextbox.TextChanged -= OnEmailTextChanged;
                }
            }
        }

        /// <summary>
        /// Returns the target's Text, or an empty string when no textbox is assigned.
        /// </summary>
        private string GetEmailText()
        {
            if (_emailTextbox is SiticoneTextBox siticoneTextBox)
                return siticoneTextBox.Text;

            var textbox = _emailTextbox;

            if (textbox != null)
                return textbox.Text;
            return string.Empty;
        }

        private void OnEmailTextChanged(object sender, EventArgs e)
        {
            if (_emailTextbox != null)
            {
                // Events from any control other than the current target are ignored.
                if (_emailTextbox == sender && !_emailTextbox.IsDisposed)
                {
                    var text = new Security.CybernetixEmail(GetEmailText().Trim()).Sequre;

                    // The comparison is exact and case-sensitive; every other returned string
                    // counts as a failure.
                    if (text == "Email is valid")
                        IsValid = true;
                    else
                        IsValid = false;

                    // ErrorMessage holds the returned string even on success, so it reads "Email
                    // is valid" after a valid entry.
                    ErrorMessage = text;

                    if (_messageDescription != null)
                    {
                        if (!_messageDescription.IsDisposed)
                        {
                            _messageDescription.Text = text;
                            // The color is chosen from the IsValid value set just above, so it
                            // always agrees with the displayed result.
                            _messageDescription.ForeColor = IsValid
                                        ? _emailNoError : _emailError;
                        }
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Cleanup runs whether or not disposing is true, and any exception is swallowed so
            // that base.Dispose always runs.
            try
            {
                DetachTextChanged();
                _messageDescription = null;
                _emailTextbox = null;
            }
            catch
            {

            }
            base.Dispose(disposing);
        }
        #endregion 

    }
}
