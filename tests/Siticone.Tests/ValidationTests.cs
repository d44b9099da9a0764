/*
 * Binds each validation tool to ordinary or Siticone text boxes and labels, types text into them
 * and checks the validity flag or status, the message and its colour that the tool writes back.
 * The asserts follow the text changes directly, so the tools must react to each change
 * synchronously. The theories cover the card rules by type, prefix, length and checksum, the
 * password rules for each strength level, and the email rules read from CybernetixEmail.Sequre,
 * including its length limits.
 */
using Siticone.Desktop.UI.Security;
using Siticone.Desktop.UI.Winforms;

namespace Siticone.Tests
{
    /// <summary>
    /// Tests for the credit card, email and password validation tools and the email checker behind
    /// them.
    /// </summary>
    public class ValidationTests
    {
        [Fact]
        public void ToolsCheckTheTextBoxesOfAFormAndWriteTheirMessages()
        {
            using (var form = new Form())
            {
                TextBox card = new TextBox(), password = new TextBox();
                SiticoneTextBox email = new SiticoneTextBox(), confirm = new SiticoneTextBox();
                Label cardLabel = new Label(), emailLabel = new Label(), passwordLabel = new Label();
                form.Controls.AddRange(new Control[] { card, password, email, confirm, cardLabel, emailLabel, passwordLabel });
                // Showing the form creates the window handles of the form and its children before
                // the tools are bound to them.
                form.Show();
                var cardTool = new SiticoneCreditCardValidationTool { CardType = CardTypes.Visa, CardInputControl = card, MessageDisplayControl = cardLabel };
                var emailTool = new SiticoneEmailValidatingTool { EmailTextbox = email, MessageDescription = emailLabel };
                var passwordTool = new SiticonePasswordValidationTool { PasswordStrength = Strength.Strong, PasswordTextBox = password, PasswordTextBoxConfirm = confirm, MessageLabel = passwordLabel };

                // Same prefix and length as the valid number below, but the last digit 2 breaks
                // the checksum, so only the checksum can reject it.
                card.Text = "4111111111111112";
                Assert.Equal((false, "Credit card number is not valid", Color.Red), (cardTool.IsValid, cardLabel.Text, cardLabel.ForeColor));
                card.Text = "4111111111111111";
                Assert.Equal((true, "Credit card is valid", Color.DodgerBlue), (cardTool.IsValid, cardLabel.Text, cardLabel.ForeColor));

                email.Text = "john@mail";
                Assert.Equal((false, "The domain should contain a '.' symbol", Color.Red), (emailTool.IsValid, emailLabel.Text, emailLabel.ForeColor));
                // The expected result shows that spaces around an otherwise valid address do not
                // make it invalid.
                email.Text = " john@mail.com ";
                Assert.Equal((true, "Email is valid", Color.DodgerBlue), (emailTool.IsValid, emailLabel.Text, emailLabel.ForeColor));

                // The password is typed first and the confirmation second; the confirmation lacks
                // the final 3, so the pair mismatches.
                password.Text = "Secret123";
                confirm.Text = "Secret12";
                // On a mismatch the tool reports Passcode.Invalid rather than a separate state,
                // and paints the label red.
                Assert.Equal((Passcode.Invalid, "Password do not match", Color.Red), (passwordTool.PasswordStatus, passwordLabel.Text, passwordLabel.ForeColor));
                confirm.Text = "Secret123";
                Assert.Equal((Passcode.Valid, "Password is valid", Color.DodgerBlue), (passwordTool.PasswordStatus, passwordLabel.Text, passwordLabel.ForeColor));
            }
        }

        /// <summary>
        /// After both boxes are set to null, typing into them must neither throw nor write a
        /// message, so the label keeps its empty text.
        /// </summary>
        [Fact]
        public void PasswordTextBoxesCanBeUnboundWithNull()
        {
            TextBox first = new TextBox(), second = new TextBox();
            var label = new Label();
            var tool = new SiticonePasswordValidationTool { PasswordTextBox = first, PasswordTextBoxConfirm = second, MessageLabel = label };
            tool.PasswordTextBox = null;
            tool.PasswordTextBoxConfirm = null;
            // A valid Medium password in both boxes, which would have produced "Password is valid"
            // had the boxes still been bound.
            first.Text = second.Text = "Secretss";
            Assert.Equal((null, null, ""), (tool.PasswordTextBox, tool.PasswordTextBoxConfirm, label.Text));
        }

        /// <summary>
        /// For Visa, 13 and 16 digits pass while 14 digits fail with a valid prefix; 12 is too
        /// short and 17 too long. A valid Mastercard number fails as Visa and passes as Mastercard,
        /// so the prefix is checked per type.
        /// </summary>
        [Theory]
        [InlineData(CardTypes.Visa, "4111111111111111", "Credit card is valid")]
        [InlineData(CardTypes.Visa, "4222222222222", "Credit card is valid")]
        [InlineData(CardTypes.Visa, "42222222222222", "Credit card number is not valid")]
        [InlineData(CardTypes.Visa, "5500000000000004", "Credit card number is not valid")]
        [InlineData(CardTypes.Visa, "4111-1111", "Credit card number must have digits only")]
        [InlineData(CardTypes.Visa, "411111111111", "Credit card number is too short")]
        [InlineData(CardTypes.Visa, "41111111111111111", "Credit card number is too long")]
        [InlineData(CardTypes.Mastercard, "5500000000000004", "Credit card is valid")]
        [InlineData(CardTypes.Mastercard, "5500000000000005", "Credit card number is not valid")]
        [InlineData(CardTypes.AmericanExpress, "340000000000009", "Credit card is valid")]
        [InlineData(CardTypes.Discover, "6011111111111117", "Credit card is valid")]
        [InlineData(CardTypes.JCB, "3530111333300000", "Credit card is valid")]
        [InlineData(CardTypes.JCB, "213100000000001", "Credit card is valid")]
        [InlineData(CardTypes.JCB, "180000000000002", "Credit card is valid")]
        [InlineData(CardTypes.DinersClub, "30569309025904", "Credit card is valid")]
        public void CardNumbersAreCheckedByPrefixLengthAndChecksum(CardTypes type, string number, string message)
        {
            // No message control is bound here, so the result is read from IsValid and
            // ErrorMessage on the tool itself.
            var tool = new SiticoneCreditCardValidationTool { CardType = type, CardInputControl = new TextBox() };
            tool.CardInputControl.Text = number;
            // IsValid is derived from the message: only the success text counts as valid.
            Assert.Equal((message == "Credit card is valid", message), (tool.IsValid, tool.ErrorMessage));
        }

        /// <summary>
        /// Medium needs 8 to 16 characters with an uppercase and a lowercase letter; Strong adds a
        /// digit, Strongest a special character. "Secretss" passes Medium but fails Strong, and
        /// "Secret12" fails Strongest. With AllowWhitespace true the same "Secret 12" is accepted.
        /// </summary>
        [Theory]
        [InlineData(Strength.Medium, false, "Secret 12", "Secret 12", "Password cannot contain trailing, in-between or leading whitespace")]
        [InlineData(Strength.Medium, true, "Secret 12", "Secret 12", "Password is valid")]
        [InlineData(Strength.Medium, false, "", "Secret12", "Password cannot be blank")]
        [InlineData(Strength.Medium, false, "Secret12", "", "Confirm password cannot be blank")]
        [InlineData(Strength.Medium, false, "Secret", "Secret", "Password must be between 8 - 16 characters")]
        [InlineData(Strength.Medium, false, "Secret1234567890x", "Secret1234567890x", "Password must be between 8 - 16 characters")]
        [InlineData(Strength.Medium, false, "secret12", "secret12", "Password must contains at least 1 uppercase")]
        [InlineData(Strength.Medium, false, "SECRET12", "SECRET12", "Password must contains at least 1 lowercase")]
        [InlineData(Strength.Medium, false, "Secretss", "Secretss", "Password is valid")]
        [InlineData(Strength.Strong, false, "Secretss", "Secretss", "Password must contains at least 1 digit")]
        [InlineData(Strength.Strongest, false, "Secret12", "Secret12", "Password must contains at least 1 special character")]
        [InlineData(Strength.Strongest, false, "Secret#12", "Secret#12", "Password is valid")]
        public void PasswordRulesGiveTheirStatusAndColour(Strength strength, bool allowWhitespace, string password, string confirm, string message)
        {
            TextBox first = new TextBox(), second = new TextBox();
            var label = new Label();
            var tool = new SiticonePasswordValidationTool { PasswordStrength = strength, AllowWhitespace = allowWhitespace, PasswordTextBox = first, PasswordTextBoxConfirm = second, MessageLabel = label };
            // The confirmation is typed last, so the asserted message is the one produced once
            // both boxes hold their text.
            first.Text = password;
            second.Text = confirm;
            var valid = message == "Password is valid";
            // Valid results must pair Passcode.Valid with DodgerBlue, and every failure
            // Passcode.Invalid with red.
            Assert.Equal((valid ? Passcode.Valid : Passcode.Invalid, message, valid ? Color.DodgerBlue : Color.Red), (tool.PasswordStatus, label.Text, label.ForeColor));
        }

        /// <summary>
        /// Besides the rejected forms, a quoted user name and a bracketed IP literal are accepted,
        /// while a bracket with only three numbers or a 4-digit part is rejected.
        /// </summary>
        [Theory]
        [InlineData("john.doe@mail.example.com", "Email is valid")]
        [InlineData("\"john doe\"@[192.168.1.10]", "Email is valid")]
        [InlineData(" ", "Email cannot be blank")]
        [InlineData(".john@mail.com", "Email cannot start with period '.'")]
        [InlineData("@mail.com", "Email cannot start with '@'")]
        [InlineData("john.mail.com", "Email should contain '@' symbol")]
        [InlineData("john@doe@mail.com", "Email must have one '@' symbol")]
        [InlineData("john@", "The domain name is not valid")]
        [InlineData("john@-mail.com", "The domain cannot have '-' immediately after '@'")]
        [InlineData("john@mail", "The domain should contain a '.' symbol")]
        [InlineData("john@mail.web", "The domain cannot end with '.web'")]
        [InlineData("john@mail.", "The domain cannot end with a '.' symbol")]
        [InlineData("\"john@mail.com", "User name must start and end with double quote")]
        [InlineData("john@[192.168.1.10", "Domain name must start and end with block i.e [...]")]
        [InlineData("john@[192.168.1]", "The domain name is not valid")]
        [InlineData("john@[1921.168.1.10]", "The domain name is not valid")]
        [InlineData("john@ma+il.com", "The domain name is not valid")]
        [InlineData("john@mail.com-", "The domain name is not valid")]
        [InlineData("john@ma_il.com", "The domain name is not valid")]
        [InlineData("john..doe@mail.com", "The user name is not valid")]
        public void EmailRulesGiveTheirMessage(string email, string message)
        {
            // The message is read from the Sequre property of a checker built from the address
            // alone.
            Assert.Equal(message, new CybernetixEmail(email).Sequre);
        }

        [Theory]
        [InlineData(64, 255, "Email is valid")]
        [InlineData(65, 255, "The user name is too long")]
        [InlineData(64, 256, "The domain name is too long")]
        public void EmailLengthLimits(int user, int domain, string message)
        {
            // The domain is padded with 'd' so that its total length equals the given value: for
            // domain 255, 251 letters plus ".com" give 255 characters. Thus 64 and 255 mark the
            // largest accepted user name and domain lengths.
            Assert.Equal(message, new CybernetixEmail(new string('u', user) + "@" + new string('d', domain - 4) + ".com").Sequre);
        }
    }
}
