/*
 * Checks one email string and returns the message for the first rule it breaks, or the valid
 * message if it breaks none. The constructor only stores the string. Each read of Sequre reruns
 * every check from the start in a fixed order: first the whole string, then the count of '@', then
 * the part after '@' (the domain) and the part before it (the user name), and last the length
 * limits.
 */
using System;

namespace Siticone.Desktop.UI.Security
{
    /// <summary>
    /// Message texts that Sequre returns. Each read returns exactly one of them, and Valid only
    /// when every check passes.
    /// </summary>
    internal class EmailMessages
    {
        internal const string Blank = "Email cannot be blank";
        internal const string StartsWithPeriod = "Email cannot start with period '.'";
        internal const string StartsWithAt = "Email cannot start with '@'";
        internal const string Valid = "Email is valid";
        internal const string MissingAt = "Email should contain '@' symbol";
        internal const string MultipleAt = "Email must have one '@' symbol";
        internal const string HyphenAfterAt = "The domain cannot have '-' immediately after '@'";
        internal const string MissingDomainDot = "The domain should contain a '.' symbol";
        internal const string EndsWithWeb = "The domain cannot end with '.web'";
        internal const string EndsWithDot = "The domain cannot end with a '.' symbol";
        internal const string UserNameQuotes = "User name must start and end with double quote";
        internal const string DomainBrackets = "Domain name must start and end with block i.e [...]";
        internal const string InvalidDomain = "The domain name is not valid";
        internal const string DomainTooLong = "The domain name is too long";
        internal const string UserNameTooLong = "The user name is too long";
        internal const string InvalidUserName = "The user name is not valid";
    }

    internal class CybernetixEmail
    {
        int atCount;
        readonly string email;

        public CybernetixEmail(string str)
        {
            email = str;
        }

        /// <summary>
        /// The property returns on the first failing check, so an address with several faults
        /// reports only the earliest one. For example, "a..b@-x" reports HyphenAfterAt rather than
        /// the double period.
        /// </summary>
        internal string Sequre
        {
            get
            {
                if (string.IsNullOrWhiteSpace(email))
                    return EmailMessages.Blank;

                if (email.StartsWith("."))
                    return EmailMessages.StartsWithPeriod;

                if (email.StartsWith("@"))
                    return EmailMessages.StartsWithAt;

                // atCount is a field that outlives each read, so without this reset a second read
                // would add to the old count and report MultipleAt.
                atCount = 0;
                var allChars = email.ToCharArray();
                int e = 0;
                while (e < allChars.Length)
                {
                    if (allChars[e] == '@')
                        atCount++;
                    e++;
                }

                // Together with the next check this leaves exactly one '@', so Split('@')[1] below
                // always exists.
                if (atCount == 0)
                    return EmailMessages.MissingAt;

                if (atCount > 1)
                    return EmailMessages.MultipleAt;

                // This must come before the next check, which reads index 0 of the domain and
                // would throw on an empty array. After trimming, "a@ " has an empty domain and
                // fails here.
                if (email.Split('@')[1].Trim() == string.Empty)
                    return EmailMessages.InvalidDomain;

                if (email.Split('@')[1].Trim().ToCharArray()[0] == '-')
                    return EmailMessages.HyphenAfterAt;

                if (!email.Split('@')[1].Trim().Contains("."))
                    return EmailMessages.MissingDomainDot;

                if (email.Split('@')[1].Trim().EndsWith(".web"))
                    return EmailMessages.EndsWithWeb;

                if (email.Split('@')[1].Trim().EndsWith("."))
                    return EmailMessages.EndsWithDot;

                // A user name quoted at only one end fails. A user name with quotes at both ends
                // passes, and so does one with no quotes.
                if (email.Split('@')[0].Trim().StartsWith("\"") && !email.Split('@')[0].Trim().EndsWith("\""))
                    return EmailMessages.UserNameQuotes;

                if (!email.Split('@')[0].Trim().StartsWith("\"") && email.Split('@')[0].Trim().EndsWith("\""))
                    return EmailMessages.UserNameQuotes;

                // The same pairing rule applies to square brackets around the domain.
                if (email.Split('@')[1].Trim().StartsWith("[") && !email.Split('@')[1].Trim().EndsWith("]"))
                    return EmailMessages.DomainBrackets;

                if (!email.Split('@')[1].Trim().StartsWith("[") && email.Split('@')[1].Trim().EndsWith("]"))
                    return EmailMessages.DomainBrackets;

                if (email.Split('@')[1].Trim().StartsWith("[") || email.Split('@')[1].Trim().EndsWith("]")
                    || email.Split('@')[1].Trim().StartsWith("]") || email.Split('@')[1].Trim().EndsWith("["))
                {
                    var octets = email.Split('@')[1].Trim().Replace("[", string.Empty).Replace("]", string.Empty).Split('.');
                    int i = 0;
                    if (octets.Length != 4)
                        return EmailMessages.InvalidDomain;

                    while (i < octets.Length)
                    {
                        if (octets[i].Length == 0)
                            return EmailMessages.InvalidDomain;

                        if (octets[i].Length > 3 || !byte.TryParse(octets[i], System.Globalization.NumberStyles.None, null, out _))
                            return EmailMessages.InvalidDomain;

                        i++;
                    }

                }

                var charArr = email.Split('@')[1].Trim().ToCharArray();
                var domain = email.Split('@')[1].Trim();

                int n = 0;
                while (n < charArr.Length)
                {
                    // char.IsSymbol catches characters such as '+', '$', '=' and '|'. Most
                    // characters in the list below are punctuation rather than symbols, so they
                    // are tested separately.
                    if (char.IsSymbol(charArr[n]))
                        return EmailMessages.InvalidDomain;
                    n++;
                }

                if (domain.EndsWith("-"))
                    return EmailMessages.InvalidDomain;

                if (domain.Contains("`") || domain.Contains("~") || domain.Contains("!") || domain.Contains("#")
                    || domain.Contains("%") || domain.Contains("&") || domain.Contains("*") || domain.Contains("(")
                    || domain.Contains(")") || domain.Contains("_") || domain.Contains("{") || domain.Contains("}")
                    || domain.Contains("\\") || domain.Contains("/") || domain.Contains(",") || domain.Contains("?"))
                    return EmailMessages.InvalidDomain;

                if (email.Trim().Contains(".."))
                    return domain.Contains("..") ? EmailMessages.InvalidDomain : EmailMessages.InvalidUserName;

                // The length limits come last, so an overlong address with any earlier fault
                // reports that fault instead. The domain is counted after trimming and the user
                // name before trimming.
                if (charArr.Length > 255)
                    return EmailMessages.DomainTooLong;

                if (email.Split('@')[0].Length > 64)
                    return EmailMessages.UserNameTooLong;

                return EmailMessages.Valid;
            }
        }
    }
}
