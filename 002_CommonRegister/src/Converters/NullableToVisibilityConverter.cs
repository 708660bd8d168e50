/*
 * Maps a bound value to a Visibility and treats null, or a value whose ToString is empty, as
 * empty. The converter parameter decides which state empty and non-empty values get. Conversion is
 * one-way only.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace CommonRegister.Converters
{
    class NullableToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Visibility visibility = Visibility.Visible;
            string mode = parameter as string;
            // Inverse makes empty Visible and anything else Collapsed. Hidden makes empty Hidden
            // and anything else Visible. Either combined name makes empty Visible and anything
            // else Hidden. Any other parameter, including null, makes empty Collapsed and anything
            // else Visible.
            switch (mode)
            {
                case "Inverse":
                    visibility = ((value == null || string.IsNullOrEmpty(value.ToString())) ? Visibility.Visible : Visibility.Collapsed);
                    break;
                case "Hidden":
                    visibility = ((value == null || string.IsNullOrEmpty(value.ToString())) ? Visibility.Hidden : Visibility.Visible);
                    break;
                case "HiddenAndInverse":
                case "InverseAndHidden":
                    visibility = ((value == null || string.IsNullOrEmpty(value.ToString())) ? Visibility.Visible : Visibility.Hidden);
                    break;
                default:
                    visibility = ((value == null || string.IsNullOrEmpty(value.ToString())) ? Visibility.Collapsed : Visibility.Visible);
                    break;

            }
            return visibility;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

    }
}
