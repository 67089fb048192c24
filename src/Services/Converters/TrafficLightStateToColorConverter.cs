/*
 * Maps a TrafficLightStates value to a fill brush. The palette differs from
 * TrafficLightStateConverter's frame colours for RedYellow, YellowBlinking and unknown values.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace Road3App.Services.Converters
{
    class TrafficLightStateToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Color fillColor;
            switch ((Road3App.Model.CrossroadNs.TrafficlightNs.TrafficLightStates)value)
            {
                case Model.CrossroadNs.TrafficlightNs.TrafficLightStates.Red:
                    fillColor = Colors.Red;
                    break;
                // Orange here rather than the frame's OrangeRed, so red-yellow and blinking yellow
                // stay distinct in the fill.
                case Model.CrossroadNs.TrafficlightNs.TrafficLightStates.RedYellow:
                    fillColor = Colors.Orange;
                    break;
                case Model.CrossroadNs.TrafficlightNs.TrafficLightStates.Yellow:
                    fillColor = Colors.Yellow;
                    break;
                case Model.CrossroadNs.TrafficlightNs.TrafficLightStates.Green:
                    fillColor = Colors.Green;
                    break;
                // Blinking yellow is filled OrangeRed, whereas the frame converter shows it as
                // plain yellow.
                case Model.CrossroadNs.TrafficlightNs.TrafficLightStates.YellowBlinking:
                    fillColor = Colors.OrangeRed;
                    break;
                // Unknown values are transparent, so nothing is filled; the frame converter uses
                // black instead.
                default:
                    fillColor = Colors.Transparent;
                    break;
            }
            return new SolidColorBrush(fillColor);
        }

        /// <summary>
        /// One-way only; ConvertBack throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
