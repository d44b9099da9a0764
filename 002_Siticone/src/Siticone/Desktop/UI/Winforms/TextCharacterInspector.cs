/*
 * Answers character-class questions about one string fixed at construction. Each property rescans
 * the characters on every read and returns as soon as one character decides the result. The tests
 * use char.IsLower, IsUpper, IsDigit, IsLetter and IsWhiteSpace, so Unicode letters and digits
 * count too. A null text makes every property throw when read.
 */
using System;

namespace Siticone.Desktop.UI.Winforms
{
    internal class TextCharacterInspector
    {
        readonly string text = string.Empty;

        public TextCharacterInspector(string text)
        {
            this.text = text;
        }

        /// <summary>
        /// Empty text gives false here and in the next two properties.
        /// </summary>
        public bool HasLowercase
        {
            get
            {
                foreach (var item in text.ToCharArray())
                {
                    if (char.IsLower(item))
                        return true;
                }
                return false;
            }
        }

        public bool HasUppercase
        {
            get
            {
                foreach (var item in text.ToCharArray())
                {
                    if (char.IsUpper(item))
                        return true;
                }
                return false;
            }
        }

        public bool HasDigit
        {
            get
            {
                foreach (var item in text.ToCharArray())
                {
                    if (char.IsDigit(item))
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Empty text gives true because no character fails. "ab 12" gives true, while "ab-12"
        /// gives false at the hyphen.
        /// </summary>
        public bool HasOnlyLettersDigitsOrSpaces
        {
            get
            {
                int x = 0;

                var sentence = text.ToCharArray();

                for (; x < sentence.Length; x++)
                {
                    var character = sentence[x];

                    //For character
                    if (char.IsLetter(character) || char.IsWhiteSpace(character))
                        continue;

                    //For number e.g. "2"
                    if (char.IsDigit(character))
                        continue;
                    else
                        return false;
                }

                return true;
            }
        }
    }
}
