using System;
using System.Globalization;
using System.Windows.Data;

namespace Road3App.Services.Converters
{
    /// <summary>
    /// Multiplies a number by the converter parameter, e.g. a lane index or count by the lane
    /// width in pixels.
    /// </summary>
    class MultiplyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return System.Convert.ToDouble(value) * double.Parse((string)parameter, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Binding is one-way only; converting back throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
