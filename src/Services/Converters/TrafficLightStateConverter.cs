/*
 * Maps a traffic light's TrafficLightStates value to a frame brush for one-way bindings, using
 * red, orange-red, yellow or green.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
using Road3App.Model.CrossroadNs.TrafficlightNs;

namespace Road3App.Services.Converters
{
    class TrafficLightStateConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Color colorFrame;
            switch ((TrafficLightStates)value)
            {
                case TrafficLightStates.Red:
                    colorFrame = Colors.Red;
                    break;
                // RedYellow is OrangeRed here, while TrafficLightStateToColorConverter fills it
                // with Orange.
                case TrafficLightStates.RedYellow:
                    colorFrame = Colors.OrangeRed;
                    break;
                case TrafficLightStates.Yellow:
                    colorFrame = Colors.Yellow;
                    break;
                case TrafficLightStates.Green:
                    colorFrame = Colors.Green;
                    break;
                // Blinking yellow gets the same frame as steady yellow, so the frame alone cannot
                // tell them apart.
                case TrafficLightStates.YellowBlinking:
                    colorFrame = Colors.Yellow;
                    break;
                // Values outside the five named states get a black frame.
                default:
                    colorFrame = Colors.Black;
                    break;
            }
            return new SolidColorBrush(colorFrame);
        }

        /// <summary>
        /// Conversion back is not supported and throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
