/*
 * Validates a payment card number live as the user types into a linked input control. Assigning
 * CardInputControl moves the TextChanged subscription from the old control to the new one. Each
 * text change then trims and upper-cases the text into _card_number and dispatches on CardType to
 * one validator. Every validator runs the same chain (prefix, blank, digits only, length, then the
 * Luhn checksum through IsLuhnValid and its digit helpers) and stops at the first failure. The
 * outcome goes into ErrorMessage and IsValid and, when MessageDisplayControl is set, into its Text
 * with SuccessColor or ErrorColor as the fore color.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Siticone.Desktop.UI.WinForms;

namespace Siticone.Desktop.UI.Winforms
{
    public class SiticoneCreditCardValidationTool : Component
    {
        /// <summary>
        /// Linked input whose TextChanged drives validation. Only null, a TextBox, a
        /// SiticoneTextBox or a container that passes _verifyCardValidationControl_Type is ever
        /// stored here, because the setter throws for anything else.
        /// </summary>
        private Control _card_input_control = null;
        /// <summary>
        /// Last validation result; it stays false until the first text change has been processed.
        /// </summary>
        private bool _is_valid = false;
        private Control _messageDisplayControl = null;
        /// <summary>
        /// Selects which validator the text-change handler runs. The DefaultValue attribute on
        /// CardType does not initialize it, so it starts as the enum's default value.
        /// </summary>
        private CardTypes _cardType;
        /// <summary>
        /// Holds the last outcome message, including the success text "Credit card is valid", not
        /// only errors.
        /// </summary>
        private string _errorMessage = string.Empty;
        /// <summary>
        /// Trimmed, upper-cased copy of the input text, made at the start of each text change and
        /// read by every validator.
        /// </summary>
        private string _card_number = string.Empty;
        private Color _error_color = Color.Red;
        private Color _success_color = Color.DodgerBlue;
        public SiticoneCreditCardValidationTool()
        {
            
        }
        /// <summary>
        /// Replacing the control detaches the handler before the field changes and attaches it
        /// afterwards. Both helpers act on _card_input_control, so this order detaches the old
        /// control and subscribes the new one. Assigning the same instance again is ignored, which
        /// also avoids a second subscription.
        /// </summary>
        [Category("Card Input")]
        [Description("The input control that will hold the credit card number e.g. a SiticoneTextBox")]
        [DefaultValue(typeof(Control), "")]
        public Control CardInputControl
        {
            get { return _card_input_control; }
            set
            {
                if (value != _card_input_control)
                {
                    // Null is accepted to unlink the input. Any other value must pass the type
                    // check; otherwise an Exception is thrown and the previously linked control
                    // stays in place.
                    if (value == null || _verifyCardValidationControl_Type(value))
                    {
                        this.Stop_ListenToErrorControlTextChange();
                        _card_input_control = value;
                        this.Save_ListenToErrorControlTextChange();
                    }
                    else
                    {
                        throw new Exception("Property value is not valid.");
                    }
                }
            }
        }

        /// <summary>
        /// Changing the type does not revalidate the current text; the new rules apply from the
        /// next text change onward.
        /// </summary>
        [Category("Card Provider")]
        [Description("Supported credit card type")]
        [DefaultValue(CardTypes.Discover)]
        public CardTypes CardType
        {
            get { return _cardType; }
            set { _cardType = value; }
        }

        /// <summary>
        /// Read-only to callers and written only by the validators, so it reflects the text as of
        /// the last change event.
        /// </summary>
        [Category("Output")]
        [Description("This property holds the all the error messages after the credit card is processed")]
        [DefaultValue("")]
        public string ErrorMessage
        {
            get { return _errorMessage; }
            private set { _errorMessage = value; }
        }
        /// <summary>
        /// Set true only after the prefix, digits, length and Luhn checks all pass; it also decides
        /// which color the display control gets.
        /// </summary>
        [Category("Output")]
        [Description("This boolean property holds the result of the credit card processing operation is completed")]
        public bool IsValid { get { return _is_valid; } private set { _is_valid = value; } }
        /// <summary>
        /// Any control may be assigned and nothing is checked here; it receives both the message in
        /// Text and the result color in ForeColor.
        /// </summary>
        [Category("Output")]
        [Description("This property holds all the error messages after the credit card processing operation is completed")]
        [DefaultValue(typeof(Control), "")]
        public Control MessageDisplayControl
        {
            get
            {
                return _messageDisplayControl;
            }
            set
            {
                _messageDisplayControl = value;
            }
        }

        /// <summary>
        /// Fore color applied to MessageDisplayControl when IsValid is false; a change takes effect
        /// only with the next message written.
        /// </summary>
        [Category("Theme")]
        [Description("This property holds the error color")]
        [DefaultValue(typeof(Color), "Red")]
        public Color ErrorColor
        {
            get { return _error_color; }
            set { _error_color = value; }
        }

        /// <summary>
        /// Fore color applied to MessageDisplayControl when IsValid is true, that is, alongside the
        /// success message.
        /// </summary>
        [Description("This property holds the success color")]
        [DefaultValue(typeof(Color), "DodgerBlue")]
        [Category("Theme")]
        public Color SuccessColor
        {
            get { return _success_color; }
            set { _success_color = value; }
        }

        /// <summary>
        /// Accepts a TextBox or SiticoneTextBox directly. For any other control with children it
        /// looks at exactly one child: the second one when there are two or more, or the first when
        /// there is only one. For example, a panel holding a label and then a TextBox passes, while
        /// a panel whose only TextBox is its third child fails. Null or a childless control returns
        /// false.
        /// </summary>
        private bool _verifyCardValidationControl_Type(Control myControl)
        {
            bool response = false;
            if (myControl == null)
            {
                return response;
            }

            if (myControl is TextBox)
            {
                response = true;
            }
            else if (myControl is SiticoneTextBox)
            {
                response = true;
            }
            else if (myControl.Controls.Count > 0)
            {
                if (myControl.Controls.Count > 1)
                {
                    if (myControl.Controls[1] is TextBox)
                    {
                        response = true;
                    }
                }
                else if (myControl.Controls[0] is TextBox)
                {
                    response = true;
                }
            }

            return response;
        }

        /// <summary>
        /// Attaches the text handler only at run time. In DesignMode, with no control or with a
        /// disposed control, it returns without subscribing, so text edited in the designer never
        /// triggers validation.
        /// </summary>
        private void Save_ListenToErrorControlTextChange()
        {
            if (DesignMode == true)
            {
                return;
            }
            if (this._card_input_control == null)
            {
                return;
            }
            if (this._card_input_control.IsDisposed == true)
            {
                return;
            }
            this._card_input_control.TextChanged += _card_input_control_TextChanged;
        }
        /// <summary>
        /// Mirror of the attach helper with the same guards; when the control is already disposed,
        /// no detach is attempted.
        /// </summary>
        private void Stop_ListenToErrorControlTextChange()
        {
            if (DesignMode == true)
            {
                return;
            }
            if (this._card_input_control == null)
            {
                return;
            }
            if (this._card_input_control.IsDisposed == true)
            {
                return;
            }
            this._card_input_control.TextChanged -= _card_input_control_TextChanged;
        }
        /// <summary>
        /// Ignores events from any control other than the current CardInputControl, so a sender
        /// that is no longer linked cannot overwrite the result. A card type without a case in the
        /// switch leaves ErrorMessage, IsValid and the display unchanged.
        /// </summary>
        private void _card_input_control_TextChanged(object sender, EventArgs e)
        {
            if (this.CardInputControl == null)
            {
                return;
            }
            if (this.CardInputControl.IsDisposed == true)
            {
                return;
            }
            if (this.CardInputControl != sender)
            {
                return;
            }
            // Upper-casing cannot turn a non-digit into a digit, so letters still fail the
            // digits-only check. Leading and trailing spaces are ignored throughout, because the
            // Luhn step trims the raw text again.
            this._card_number = this.GetCardInputText().Trim().ToUpper();
            switch (this.CardType)
            {
                case CardTypes.Discover:
                    ValidateDiscover();
                    break;
                case CardTypes.Visa:
                    ValidateVisaCard();
                    break;
                case CardTypes.Mastercard:
                    ValidateMasterCard();
                    break;
                case CardTypes.AmericanExpress:
                    ValidateAmericanExpress();
                    break;
                case CardTypes.JCB:
                    ValidateJCB();
                    break;
                case CardTypes.DinersClub:
                    ValidateDinersClub();
                    break;
            }
            return;
        }

        /// <summary>
        /// Reads IsValid to choose the color, so each validator assigns IsValid before calling
        /// this; calling it first would show the previous result's color. With no display control,
        /// or a disposed one, the result is kept only in the properties.
        /// </summary>
        private void DisplayMessageOnErrorDisplayControl(string error)
        {
            if (this.MessageDisplayControl == null)
            {
                return;
            }
            if (this.MessageDisplayControl.IsDisposed == true)
            {
                return;
            }
            this.MessageDisplayControl.Text = error;
            this.MessageDisplayControl.ForeColor = this.IsValid == true ? this.SuccessColor : this.ErrorColor;
        }

        /// <summary>
        /// Discover rules: prefix 6011 or 65, exactly 16 digits, then the Luhn checksum. Text with
        /// any other start, empty text included, falls through to the final "not valid" result.
        /// </summary>
        private void ValidateDiscover()
        {
            char[] s = this._card_number.ToCharArray();
            if (this._card_number.StartsWith("6011")
                || this._card_number.StartsWith("65"))
            {
                if (string.IsNullOrWhiteSpace(this._card_number))
                {
                    this.ErrorMessage = "Credit card number cannot be blank";
                    this.IsValid = false;
                    this.DisplayMessageOnErrorDisplayControl("Credit card number cannot be blank");
                    return;
                }

                // The first non-digit, such as a dash or inner space in "6011 0000...", ends
                // validation with the digits-only message before any length check runs.
                for (int i = 0; i < s.Length; i++)
                {
                    if (char.IsDigit(s[i]) == false)
                    {
                        ErrorMessage = "Credit card number must have digits only";
                        IsValid = false;
                        this.DisplayMessageOnErrorDisplayControl("Credit card number must have digits only");
                        return;
                    }
                }

                if (_card_number.Length < 16)
                {
                    ErrorMessage = "Credit card number is too short";
                    IsValid = false;
                    this.DisplayMessageOnErrorDisplayControl("Credit card number is too short");
                    return;
                }
                if (_card_number.Length > 16)
                {
                    ErrorMessage = "Credit card number is too long";
                    IsValid = false;
                    this.DisplayMessageOnErrorDisplayControl("Credit card number is too long");
                    return;
                }
                // Parses the trimmed raw text rather than _card_number; after the digits-only and
                // length checks exactly 16 digits remain, which fits in a long. IsLuhnValid
                // repeats a length and leading-digit test, but 6011 and 65 both begin with 6, so
                // here only the checksum can fail.
                if (!this.IsLuhnValid(Convert.ToInt64(this.GetCardInputText().Trim())))
                {
                    ErrorMessage = "Credit card number is not valid";
                    IsValid = false;
                    this.DisplayMessageOnErrorDisplayControl("Credit card number is not valid");
                    return;
                }

                // Success is also reported through ErrorMessage, so callers should read IsValid
                // rather than test ErrorMessage for emptiness.
                ErrorMessage = "Credit card is valid";
                IsValid = true;
                this.DisplayMessageOnErrorDisplayControl("Credit card is valid");
                return;
            }
            ErrorMessage = "Credit card number is not valid";
            IsValid = false;
            this.DisplayMessageOnErrorDisplayControl("Credit card number is not valid");
        }

        /// <summary>
        /// Two prefix families with different lengths: 2131 or 1800 with exactly 15 digits, or 35
        /// with exactly 16 digits. For example, a 16-digit number starting 2131 is reported as too
        /// long; it is not checked against the 35 rules.
        /// </summary>
        private void ValidateJCB()
        {
            char[] s = this._card_number.ToCharArray();
            if (this._card_number.StartsWith("2131") == true
                || this._card_number.StartsWith("1800") == true)
            {
                //must be 15 digits in length
                if (string.IsNullOrWhiteSpace(this._card_number) == true)
                {
                    ErrorMessage = "Credit card number cannot be blank";
                    IsValid = false;
                    this.DisplayMessageOnErrorDisplayControl("Credit card number cannot be blank");
                    return;
                }

                for (int i = 0; i < s.Length; i++)
                {
                    if (char.IsDigit(s[i]) == false)
                    {
                        ErrorMessage = "Credit card number must have digits only";
                        IsValid = false;
                        this.DisplayMessageOnErrorDisplayControl("Credit card number must have digits only");
                        return;
                    }
                }

                if (_card_number.Length < 15)
                {
                    ErrorMessage = "Credit card number is too short";
                    ErrorMessage = "Credit card number is too short";
                    IsValid = false;
                    this.DisplayMessageOnErrorDisplayControl("Credit card number is too short");
                    return;
                }

                if (_card_number.Length > 15)
                {
                    ErrorMessage = "Credit card number is too long";
                    ErrorMessage = "Credit card number is too long";
                    IsValid = false;
                    this.DisplayMessageOnErrorDisplayControl("Credit card number is too long");
                    return;
                }

                // 2131 and 1800 are both among IsLuhnValid's accepted leading values and 15 digits
                // lies in its 13–16 range, so only the checksum decides here.
                if (!this.IsLuhnValid(Convert.ToInt64(this.GetCardInputText().Trim())))
                {
                    ErrorMessage = "Credit card number is not valid";
                    IsValid = false;
                    this.DisplayMessageOnErrorDisplayControl("Credit card number is not valid");
                    return;
                }

                ErrorMessage = "Credit card is valid";
                IsValid = true;
                this.DisplayMessageOnErrorDisplayControl("Credit card is valid");
                return;

            }
            // Reached only when the text did not start with 2131 or 1800; a 15-digit number
            // starting 35 is reported as too short.
            if (this._card_number.StartsWith("35") == true)
            {
                if (string.IsNullOrWhiteSpace(this._card_number) == true)
                {
                    ErrorMessage = "Credit card number cannot be blank";
                    IsValid = false;
                    this.DisplayMessageOnErrorDisplayControl("Credit card number cannot be blank");
                    return;
                }

                for (int i = 0; i < s.Length; i++)
                {
                    if (char.IsDigit(s[i]) == false)
                    {
                        ErrorMessage = "Credit card number must have digits only";
                        IsValid = false;
                        this.DisplayMessageOnErrorDisplayControl("Credit card number must have digits only");
                        return;
                    }
                }

                if (_card_number.Length < 16)
                {
                    ErrorMessage = "Credit card number is too short";
                    ErrorMessage = "Credit card number is too short";
                    IsValid = false;
                    this.DisplayMessageOnErrorDisplayControl("Credit card number is too short");
                    return;
                }

                if (_card_number.Length > 16)
                {
                    ErrorMessage = "Credit card number is too long";
                    ErrorMessage = "Credit card number is too long";
                    IsValid = false;
                    this.DisplayMessageOnErrorDisplayControl("Credit card number is too long");
                    return;
                }

                // IsLuhnValid's leading-digit test matches these numbers on 3, so again only the
                // checksum can fail.
                if (!this.IsLuhnValid(Convert.ToInt64(this.GetCardInputText().Trim())))
                {
                    ErrorMessage = "Credit card number is not valid";
                    IsValid = false;
                    this.DisplayMessageOnErrorDisplayControl("Credit card number is not valid");
                    return;
                }

                ErrorMessage = "Credit card is valid";
                IsValid = true;
                this.DisplayMessageOnErrorDisplayControl("Credit card is valid");
                return;


            }
            // Reached for empty text or any start other than 2131, 1800 and 35.
            ErrorMessage = "Credit card number is not valid";
            IsValid = false;
            this.DisplayMessageOnErrorDisplayControl("Credit card number is not valid");
        }

        /// <summary>
        /// Prefix 4 with 13 or 16 digits: under 13 is too short, 14 and 15 are rejected as "not
        /// valid", and over 16 is too long. For example, 4111111111111111 has 16 digits and passes
        /// the checksum, as traced at IsLuhnValid.
        /// </summary>
        private void ValidateVisaCard()
        {
            char[] s = this._card_number.ToCharArray();

            if (this._card_number.StartsWith("4") == true)
            {
                if (string.IsNullOrWhiteSpace(this._card_number) == true)
                {
                    ErrorMessage = "Credit card number cannot be blank";
                    IsValid = false;
                    this.DisplayMessageOnErrorDisplayControl("Credit card number cannot be blank");
                    return;
                }

                for (int i = 0; i < s.Length; i++)
                {
                    if (char.IsDigit(s[i]) == false)
                    {
                        ErrorMessage = "Credit card number must have digits only";
                        IsValid = false;
                        this.DisplayMessageOnErrorDisplayControl("Credit card number must have digits only");
                        return;
                    }
                }

                if (_card_number.Length < 13)
                {
                    ErrorMessage = "Credit card number is too short";
                    IsValid = false;
                    this.DisplayMessageOnErrorDisplayControl("Credit card number is too short");
                    return;
                }

                // Lengths 14 and 15 get the generic "not valid" message instead of a length
                // message, leaving 13 and 16 as the only lengths that reach the checksum.
                if (this._card_number.Length == 15 || this._card_number.Length == 14)
                {
                    ErrorMessage = "Credit card number is not valid";
                    IsValid = false;
                    this.DisplayMessageOnErrorDisplayControl("Credit card number is not valid");
                    return;
                }

                if (_card_number.Length > 16)
                {
                    ErrorMessage = "Credit card number is too long";
                    IsValid = false;
                    this.DisplayMessageOnErrorDisplayControl("Credit card number is too long");
                    return;
                }

                if (!this.IsLuhnValid(Convert.ToInt64(this.GetCardInputText().Trim())))
                {
                    ErrorMessage = "Credit card number is not valid";
                    IsValid = false;
                    this.DisplayMessageOnErrorDisplayControl("Credit card number is not valid");
                    return;
                }

                ErrorMessage = "Credit card is valid";
                IsValid = true;
                this.DisplayMessageOnErrorDisplayControl("Credit card is valid");
                return;
            }
            ErrorMessage = "Credit card number is not valid";
            IsValid = false;
            this.DisplayMessageOnErrorDisplayControl("Credit card number is not valid");
        }

        /// <summary>
        /// Only the two-digit prefixes 51 to 55 are accepted, followed by exactly 16 digits; any
        /// other start, such as 50 or 56, falls through to "not valid".
        /// </summary>
        private void ValidateMasterCard()
        {
            char[] s = this._card_number.ToCharArray();
            if (this._card_number.StartsWith("51")
                || this._card_number.StartsWith("55")
                || this._card_number.StartsWith("52")
                || this._card_number.StartsWith("53")
                || this._card_number.StartsWith("54"))
            {
                if (string.IsNullOrWhiteSpace(this._card_number) == true)
                {
                    ErrorMessage = "Credit card number cannot be blank";
                    IsValid = false;
                    this.DisplayMessageOnErrorDisplayControl("Credit card number cannot be blank");
                    return;
                }

                for (int i = 0; i < s.Length; i++)
                {
                    if (char.IsDigit(s[i]) == false)
                    {
                        ErrorMessage = "Credit card number must have digits only";
                        IsValid = false;
                        this.DisplayMessageOnErrorDisplayControl("Credit card number must have digits only");
                        return;
                    }
                }

                if (_card_number.Length < 16)
                {
                    ErrorMessage = "Credit card number is too short";
                    ErrorMessage = "Credit card number is too short";
                    IsValid = false;
                    this.DisplayMessageOnErrorDisplayControl("Credit card number is too short");
                    return;
                }

                if (_card_number.Length > 16)
                {
                    ErrorMessage = "Credit card number is too long";
                    ErrorMessage = "Credit card number is too long";
                    IsValid = false;
                    this.DisplayMessageOnErrorDisplayControl("Credit card number is too long");
                    return;
                }

                // Every accepted prefix begins with 5, which IsLuhnValid also accepts, so only the
                // checksum can fail at this point.
                if (!this.IsLuhnValid(Convert.ToInt64(this.GetCardInputText().Trim())))
                {
                    ErrorMessage = "Credit card number is not valid";
                    IsValid = false;
                    this.DisplayMessageOnErrorDisplayControl("Credit card number is not valid");
                    return;
                }

                ErrorMessage = "Credit card is valid";
                IsValid = true;
                this.DisplayMessageOnErrorDisplayControl("Credit card is valid");
                return;
            }
            ErrorMessage = "Credit card number is not valid";
            IsValid = false;
            this.DisplayMessageOnErrorDisplayControl("Credit card number is not valid");
        }

        /// <summary>
        /// Prefixes 300 to 305, 36 or 38, with exactly 14 digits. For example, 30012345678901
        /// starts with 300 and has 14 characters, so it reaches the checksum, while a number
        /// starting 306 matches none of the prefixes and gets "not valid".
        /// </summary>
        private void ValidateDinersClub()
        {
            char[] s = this._card_number.ToCharArray();

            if (this._card_number.StartsWith("300")
                || this._card_number.StartsWith("301")
                || this._card_number.StartsWith("302")
                || this._card_number.StartsWith("303")
                || this._card_number.StartsWith("304")
                || this._card_number.StartsWith("305")
                || this._card_number.StartsWith("36")
                || this._card_number.StartsWith("38"))
            {
                if (string.IsNullOrWhiteSpace(this._card_number) == true)
                {
                    ErrorMessage = "Credit card number cannot be blank";
                    IsValid = false;
                    this.DisplayMessageOnErrorDisplayControl("Credit card number cannot be blank");
                    return;
                }

                for (int i = 0; i < s.Length; i++)
                {
                    if (char.IsDigit(s[i]) == false)
                    {
                        ErrorMessage = "Credit card number must have digits only";
                        IsValid = false;
                        this.DisplayMessageOnErrorDisplayControl("Credit card number must have digits only");
                        return;
                    }
                }

                if (_card_number.Length < 14)
                {
                    ErrorMessage = "Credit card number is too short";
                    ErrorMessage = "Credit card number is too short";
                    IsValid = false;
                    this.DisplayMessageOnErrorDisplayControl("Credit card number is too short");
                    return;
                }

                if (_card_number.Length > 14)
                {
                    ErrorMessage = "Credit card number is too long";
                    ErrorMessage = "Credit card number is too long";
                    IsValid = false;
                    this.DisplayMessageOnErrorDisplayControl("Credit card number is too long");
                    return;
                }

                // 14 digits lies in IsLuhnValid's 13–16 range and every accepted prefix begins
                // with 3, so only the checksum can fail here.
                if (!this.IsLuhnValid(Convert.ToInt64(this.GetCardInputText().Trim())))
                {
                    ErrorMessage = "Credit card number is not valid";
                    IsValid = false;
                    this.DisplayMessageOnErrorDisplayControl("Credit card number is not valid");
                    return;
                }

                ErrorMessage = "Credit card is valid";
                IsValid = true;
                this.DisplayMessageOnErrorDisplayControl("Credit card is valid");
                return;
            }
            ErrorMessage = "Credit card number is not valid";
            IsValid = false;
            this.DisplayMessageOnErrorDisplayControl("Credit card number is not valid");
        }

        /// <summary>
        /// Prefix 34 or 37 with exactly 15 digits; 14 digits gives "too short" and 16 gives "too
        /// long".
        /// </summary>
        private void ValidateAmericanExpress()
        {
            char[] s = this._card_number.ToCharArray();

            if (this._card_number.StartsWith("34")
                || this._card_number.StartsWith("37"))
            {
                if (string.IsNullOrWhiteSpace(this._card_number) == true)
                {
                    ErrorMessage = "Credit card number cannot be blank";
                    IsValid = false;
                    this.DisplayMessageOnErrorDisplayControl("Credit card number cannot be blank");
                    return;
                }

                for (int i = 0; i < s.Length; i++)
                {
                    if (char.IsDigit(s[i]) == false)
                    {
                        ErrorMessage = "Credit card number must have digits only";
                        IsValid = false;
                        this.DisplayMessageOnErrorDisplayControl("Credit card number must have digits only");
                        return;
                    }
                }

                if (_card_number.Length < 15)
                {
                    ErrorMessage = "Credit card number is too short";
                    ErrorMessage = "Credit card number is too short";
                    IsValid = false;
                    this.DisplayMessageOnErrorDisplayControl("Credit card number is too short");
                    return;
                }

                if (_card_number.Length > 15)
                {
                    ErrorMessage = "Credit card number is too long";
                    ErrorMessage = "Credit card number is too long";
                    IsValid = false;
                    this.DisplayMessageOnErrorDisplayControl("Credit card number is too long");
                    return;
                }

                if (!this.IsLuhnValid(Convert.ToInt64(this.GetCardInputText().Trim())))
                {
                    ErrorMessage = "Credit card number is not valid";
                    IsValid = false;
                    this.DisplayMessageOnErrorDisplayControl("Credit card number is not valid");
                    return;
                }

                ErrorMessage = "Credit card is valid";
                IsValid = true;
                this.DisplayMessageOnErrorDisplayControl("Credit card is valid");
                return;
            }
            ErrorMessage = "Credit card number is not valid";
            IsValid = false;
            this.DisplayMessageOnErrorDisplayControl("Credit card number is not valid");
            return;
        }

        /// <summary>
        /// Combines three tests: the number has 13 to 16 digits, it begins with 4, 5, 3, 6, 2131 or
        /// 1800, and the Luhn sum is a multiple of 10. Traced for 4111111111111111: the doubled
        /// places hold 4 and seven 1s, giving 8 + 7 × 2 = 22; the other places hold eight 1s,
        /// giving 8; 22 + 8 = 30 and 30 % 10 == 0, so it passes. Every prefix the validators accept
        /// also begins with one of these values.
        /// </summary>
        private bool IsLuhnValid(long number)
        {
            return GetSize(number) >= 13
                && GetSize(number) <= 16
                && (this.PrefixMatched(number, 4)
                    || this.PrefixMatched(number, 5)
                    || this.PrefixMatched(number, 3)
                    || this.PrefixMatched(number, 6)
                    || this.PrefixMatched(number, 2131)
                    || this.PrefixMatched(number, 1800))
                && (this.SumOfDoubleEvenPlace(number) + this.SumOfOddPlace(number)) % 10 == 0;
        }

        /// <summary>
        /// Walks leftward in steps of two from the second digit from the right, doubling each digit
        /// and folding it through GetDigit. Indexing by GetSize works because GetSize measures the
        /// same ToString text. For example, for 1234 it visits index 2 (3 becomes 6) and index 0 (1
        /// becomes 2), returning 8.
        /// </summary>
        private int SumOfDoubleEvenPlace(long number)
        {
            int sum = 0;
            string digits = number.ToString();
            for (int i = GetSize(number) - 2; i >= 0; i -= 2)
            {
                sum += this.GetDigit(int.Parse(digits[i].ToString()) * 2);
            }
            return sum;
        }

        /// <summary>
        /// Folds a doubled digit (0 to 18) into one digit by adding its tens and units, so 14 gives
        /// 1 + 4 = 5 and 18 gives 9; values below 9 come back unchanged.
        /// </summary>
        private int GetDigit(int number)
        {
            if (number < 9)
            {
                return number;
            }
            return number / 10 + number % 10;
        }

        /// <summary>
        /// Sums the undoubled digits: the rightmost one and every second digit leftward from it.
        /// For 1234 that is index 3 (4) plus index 1 (2), giving 6. With the doubled sum of 8 the
        /// total is 14, which is not a multiple of 10, so 1234 would fail.
        /// </summary>
        private int SumOfOddPlace(long number)
        {
            int sum = 0;
            string digits = number.ToString();
            for (int i = GetSize(number) - 1; i >= 0; i -= 2)
            {
                sum += int.Parse(digits[i].ToString());
            }
            return sum;
        }

        /// <summary>
        /// Compares the leading digits of number, taking as many as prefix has, with prefix itself.
        /// For example, 2131000000000008 against prefix 2131 compares 2131 with 2131 and matches,
        /// while against prefix 4 it compares 2 with 4 and fails.
        /// </summary>
        private bool PrefixMatched(long number, int prefix)
        {
            return this.GetPrefix(number, GetSize(prefix)) == prefix;
        }

        /// <summary>
        /// Counts the characters of the decimal text, which equals the digit count for the
        /// non-negative values used here; a negative value would also count its minus sign.
        /// </summary>
        public static int GetSize(long d)
        {
            return d.ToString().Length;
        }

        /// <summary>
        /// Returns the first length digits as a number, or the whole number when it has no more
        /// than length digits. For example, GetPrefix(3712, 2) is 37 and GetPrefix(37, 4) is 37.
        /// </summary>
        private long GetPrefix(long number, int length)
        {
            if (GetSize(number) > length)
            {
                return long.Parse(number.ToString().Substring(0, length));
            }
            return number;
        }

        /// <summary>
        /// Returns the Text of the linked control, or an empty string when no control is linked, so
        /// the handler and the Luhn step never trim a null.
        /// </summary>
        private string GetCardInputText()
        {
            SiticoneTextBox siticoneTextBox = this._card_input_control as SiticoneTextBox;
            if (siticoneTextBox != null)
            {
                return siticoneTextBox.Text;
            }
            Control control = this._card_input_control;
            if (control != null)
            {
                return control.Text;
            }
            return string.Empty;
        }

        /// <summary>
        /// Detaches the handler so the input control no longer calls into this component, then
        /// clears both control references. Any exception from that cleanup is swallowed, so
        /// base.Dispose still runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                this.Stop_ListenToErrorControlTextChange();
                _card_input_control = null;
                this._messageDisplayControl = null;
            }
            catch
            {

            }
            base.Dispose(disposing);
        }
    }
}
