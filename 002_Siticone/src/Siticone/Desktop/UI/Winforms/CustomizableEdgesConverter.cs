/*
 * The designer uses it to show the four corner flags as sub-properties and to read or write them
 * as one text value under the given culture.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Siticone.Desktop.UI.WinForms.Suite;

namespace Siticone.Desktop.UI.WinForms
{
    /// <summary>
    /// Shows <see cref="CustomizableEdges"/> as an expandable property and converts it to and from
    /// the text "TopLeft, TopRight, BottomLeft, BottomRight", e.g. "True, False, True, True".
    /// </summary>
    public class CustomizableEdgesConverter : ExpandableObjectConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string text)
            {
                // Splits on the culture's list separator (the current culture when none is given)
                // and on a comma. Under a culture whose separator is ';', both
                // "True;False;True;True" and "True,False,True,True" are accepted.
                string[] parts = text.Split(new[] { (culture ?? CultureInfo.CurrentCulture).TextInfo.ListSeparator[0], ',' });
                if (parts.Length != 4)
                {
                    throw new ArgumentException("Expected four values: TopLeft, TopRight, BottomLeft, BottomRight.", nameof(value));
                }

                // bool.Parse ignores case after Trim, so " true" is accepted, while any other word
                // throws FormatException.
                return new CustomizableEdges(bool.Parse(parts[0].Trim()), bool.Parse(parts[1].Trim()),
                    bool.Parse(parts[2].Trim()), bool.Parse(parts[3].Trim()));
            }

            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is CustomizableEdges edges)
            {
                // Under a ';' culture this gives "True; False; True; True", which ConvertFrom
                // splits back into the same four flags.
                string separator = (culture ?? CultureInfo.CurrentCulture).TextInfo.ListSeparator + " ";
                return string.Join(separator, edges.TopLeft, edges.TopRight, edges.BottomLeft, edges.BottomRight);
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
