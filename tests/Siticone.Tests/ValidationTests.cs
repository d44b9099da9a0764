using Siticone.Desktop.UI.Security;
using Xunit;

namespace Siticone.Tests
{
    public class ValidationTests
    {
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
        [InlineData("john..doe@mail.com", "The domain name is not valid")]
        public void EmailRulesGiveTheirMessage(string email, string message)
        {
            Assert.Equal(message, new CybernetixEmail(email).Sequre);
        }

        [Theory]
        [InlineData(64, 255, "Email is valid")]
        [InlineData(65, 255, "The user name is too long")]
        [InlineData(64, 256, "The domain name is too long")]
        public void EmailLengthLimits(int user, int domain, string message)
        {
            Assert.Equal(message, new CybernetixEmail(new string('u', user) + "@" + new string('d', domain - 4) + ".com").Sequre);
        }
    }
}
