/*
 * Turns a cell's CellStates value into a background brush for one-way bindings: start is green,
 * finish blue, none light gray and inaccessible transparent.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
using Road3App.Model.CrossroadNs;

namespace Road3App.Services.Converters
{
    class CellStateConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Color colorBack;
            // The cast throws if the bound value is not a CellStates, for example when it is null.
            switch ((CellStates)value)
            {
                case CellStates.Start:
                    colorBack = Colors.Green;
                    break;
                case CellStates.Finish:
                    colorBack = Colors.Blue;
                    break;
                case CellStates.None:
                    colorBack = Colors.LightGray;
                    break;
                case CellStates.Inaccessible:
                    colorBack = Colors.Transparent;
                    break;
                // Any value outside the four named states is shown black.
                default:
                    colorBack = Colors.Black;
                    break;
            }
            return new SolidColorBrush(colorBack);
        }

        /// <summary>
        /// Only source-to-target conversion is supported; a two-way binding would throw here.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
