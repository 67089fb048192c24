/*
 * Computes a vehicle's heading in degrees from the grid coordinates of its previous, current and
 * next cells. A multi-binding supplies the three cells, and any unset one becomes null. Straight
 * moves give 0 when Y falls, 90 when X grows, 180 when Y grows and 270 when X falls. Diagonal
 * moves give 45, 135, 225 or 315. The result is -1 when no direction can be found.
 */
using System;
using System.Windows;
using System.Windows.Data;
using Road3App.Model.CrossroadNs;

namespace Road3App.Services.Converters
{
    class CrossRoadVehicleRotationConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Cell current = null, prev = null, next = null;
            // values must hold the current, previous and next cells, in that order.
            if (values[0] != DependencyProperty.UnsetValue) current = (Cell)values[0];
            if (values[1] != DependencyProperty.UnsetValue) prev = (Cell)values[1];
            if (values[2] != DependencyProperty.UnsetValue) next = (Cell)values[2];
            return (double)GetRotationAngle(prev, current, next);
        }

        /// <summary>
        /// Returns -1 when the two cells are the same or lie on a diagonal.
        /// </summary>
        public static int GetRotationAngle(Cell prev, Cell next)
        {
            if (next.Coords.X == prev.Coords.X)
            {
                if (next.Coords.Y > prev.Coords.Y)
                    return 180;
                else if (next.Coords.Y < prev.Coords.Y)
                    return 0;
            }
            if (next.Coords.Y == prev.Coords.Y)
            {
                if (next.Coords.X > prev.Coords.X)
                    return 90;
                else if (next.Coords.X < prev.Coords.X)
                    return 270;
            }
            return -1;
        }

        public static int GetRotationAngle(Cell prev, Cell current, Cell next)
        {
            if (next == null && prev == null) return -1;
            if (next != null && prev != null)
            {
                int angle = GetRotationAngle(prev, next);
                if (angle != -1) return angle;
                // Reached only for diagonals; for example, prev (2,3) and next (3,2) have X
                // growing and Y falling, which gives 45.
                if (next.Coords.X > prev.Coords.X)
                {
                    if (next.Coords.Y > prev.Coords.Y)
                        return 135;
                    else if (next.Coords.Y < prev.Coords.Y)
                        return 45;
                }
                if (next.Coords.X < prev.Coords.X)
                {
                    if (next.Coords.Y > prev.Coords.Y)
                        return 225;
                    else if (next.Coords.Y < prev.Coords.Y)
                        return 315;
                }
                
            }
            // With only one neighbour known, the direction is taken between that neighbour and the
            // current cell.
            if (prev == null) return GetRotationAngle(current, next);
            else if (next == null) return GetRotationAngle(prev, current);
            return -1;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
