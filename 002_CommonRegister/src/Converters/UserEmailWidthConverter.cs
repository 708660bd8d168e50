/*
 * Fits an email beside a label within a maximum width. It measures both strings with the bound
 * font and, when they overflow, shortens the email and appends an ellipsis. It expects seven
 * bindings in fixed order: email, label, padding Thickness, FontFamily, font size, Brush and
 * maximum width.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace CommonRegister.Converters
{
    class UserEmailWidthConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null)
            {
                return Binding.DoNothing;
            }
            // With any count other than seven values, the target keeps its current text.
            if (values.Length != 7)
            {
                return Binding.DoNothing;
            }
            if (values[0] == null || values[1] == null)
            {
                return Binding.DoNothing;
            }
            string email = values[0].ToString();
            string label = values[1].ToString();
            double padding = ((Thickness)values[2]).Left + ((Thickness)values[2]).Right;
            FontFamily fontFamily = values[3] as FontFamily;
            double fontSize = (double)values[4];
            Brush brush = values[5] as Brush;
            double maxWidth = (double)values[6];
            // Infinity or NaN gives no limit to compare against, so the text is left as it is.
            if (double.IsInfinity(maxWidth) || double.IsNaN(maxWidth))
            {
                return Binding.DoNothing;
            }
            FormattedText emailText = new FormattedText(email, CultureInfo.InvariantCulture, FlowDirection.LeftToRight, new Typeface(fontFamily.ToString()), fontSize, brush);
            FormattedText labelText = new FormattedText(label, CultureInfo.InvariantCulture, FlowDirection.LeftToRight, new Typeface(fontFamily.ToString()), fontSize, brush);
            // Only horizontal padding counts: the Thickness's Left plus Right is added to both
            // text widths.
            if (emailText.WidthIncludingTrailingWhitespace + labelText.WidthIncludingTrailingWhitespace + padding > maxWidth)
            {
                double ellipsisWidth = new FormattedText("...", CultureInfo.InvariantCulture, FlowDirection.LeftToRight, new Typeface(fontFamily.ToString()), fontSize, Brushes.Black).WidthIncludingTrailingWhitespace;
                // Tries prefixes from all but the last two characters downwards and keeps the
                // first, and so longest, whose width plus ellipsis, label and padding fits.
                // Example: a 10-character email tries lengths 8, 7, … down to 0. If length 5 is
                // the first to fit, the result is the first five characters plus "...". If nothing
                // fits, or the email has fewer than two characters, the full email is returned.
                for (int i = email.Length - 2; i >= 0; i--)
                {
                    if (new FormattedText(email.Substring(0, i), CultureInfo.InvariantCulture, FlowDirection.LeftToRight, new Typeface(fontFamily.ToString()), fontSize, Brushes.Black).WidthIncludingTrailingWhitespace + ellipsisWidth + labelText.WidthIncludingTrailingWhitespace + padding <= maxWidth)
                    {
                        email = email.Substring(0, i) + "...";
                        break;
                    }
                }
            }
            return email;
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
