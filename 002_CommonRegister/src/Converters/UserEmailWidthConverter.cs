using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace CommonRegister.Converters
{
    /// <summary>
    /// Shortens the first string with "..." so that both strings and the horizontal padding fit in
    /// the given width.
    /// </summary>
    class UserEmailWidthConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null)
            {
                return Binding.DoNothing;
            }
            // Expects seven values in this order: text, second text, padding, font family, font
            // size, brush, available width.
            if (values.Length != 7)
            {
                return Binding.DoNothing;
            }
            if (values[0] == null || values[1] == null)
            {
                return Binding.DoNothing;
            }
            string text = values[0].ToString();
            string text2 = values[1].ToString();
            double num = ((System.Windows.Thickness)values[2]).Left + ((System.Windows.Thickness)values[2]).Right;
            FontFamily fontFamily = values[3] as FontFamily;
            double num2 = (double)values[4];
            Brush brush = values[5] as Brush;
            double num3 = (double)values[6];
            // Before layout the width can be NaN or infinite, and then nothing is shortened.
            if (double.IsInfinity(num3) || double.IsNaN(num3))
            {
                return Binding.DoNothing;
            }
            FormattedText formattedText = new FormattedText(text, System.Globalization.CultureInfo.InvariantCulture, FlowDirection.LeftToRight, new Typeface(fontFamily.ToString()), num2, brush);
            FormattedText formattedText2 = new FormattedText(text2, System.Globalization.CultureInfo.InvariantCulture, FlowDirection.LeftToRight, new Typeface(fontFamily.ToString()), num2, brush);
            if (formattedText.WidthIncludingTrailingWhitespace + formattedText2.WidthIncludingTrailingWhitespace + num > num3)
            {
                double widthIncludingTrailingWhitespace = new FormattedText("...", System.Globalization.CultureInfo.InvariantCulture, FlowDirection.LeftToRight, new Typeface(fontFamily.ToString()), num2, Brushes.Black).WidthIncludingTrailingWhitespace;
                // Starts two characters short and removes one at a time until the text plus "..."
                // fits. If even the empty prefix does not fit, the text is returned unchanged.
                for (int i = text.Length - 2; i >= 0; i--)
                {
                    if (new FormattedText(text.Substring(0, i), System.Globalization.CultureInfo.InvariantCulture, FlowDirection.LeftToRight, new Typeface(fontFamily.ToString()), num2, Brushes.Black).WidthIncludingTrailingWhitespace + widthIncludingTrailingWhitespace + formattedText2.WidthIncludingTrailingWhitespace + num <= num3)
                    {
                        text = text.Substring(0, i) + "...";
                        break;
                    }
                }
            }
            return text;
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
