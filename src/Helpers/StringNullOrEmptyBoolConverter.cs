/*
 * Binding converter that gives true when the value is null, empty or not a string. Converting back
 * always throws.
 */
using System.Globalization;

namespace rentaLix.Helpers
{
    public class StringNullOrEmptyBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return string.IsNullOrEmpty(value as string);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
