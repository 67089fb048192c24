/*
 * Models one square of a crossroad grid: its coordinates, its role as a plain, start, finish or
 * blocked square, an optional traffic light and the vehicle standing on it. Occupancy is derived
 * from Vehicle. SwitchState cycles a square's role, and GetCrPosition tells which edge of the
 * crossroad a square lies on.
 */
using System;
using System.Linq;
using Road3App.Model.CrossroadNs.TrafficlightNs;

namespace Road3App.Model.CrossroadNs
{
    public class Cell : BaseObj
    {
        #region Fields

        private TrafficLight _TrafficLight;
        private CellStates _State = CellStates.None;
        private Point _Coords;
        private CrossRoadVehicle _Vehicle;

        #endregion

        #region Properties
        public virtual bool IsOccupied
        {
            get
            {
                return Vehicle != null;
            }
        }
        public virtual TrafficLight TrafficLight
        {
            get { return _TrafficLight; }
            set
            {
                _TrafficLight = value;
                RaisePropertyChanged("TrafficLight");
            }
        }
        public virtual CellStates State
        {
            get { return _State; }
            set
            {
                _State = value;
                RaisePropertyChanged("State");
            }
        }
        public virtual Point Coords
        {
            get { return _Coords; }
            set
            {
                _Coords = value;
                RaisePropertyChanged("Coords");
            }
        }

        public virtual CrossRoadVehicle Vehicle
        {
            get { return _Vehicle; }
            set
            {
                _Vehicle = value;
                RaisePropertyChanged("Vehicle");
                // IsOccupied has no field of its own, so its change is announced here along with
                // the vehicle.
                RaisePropertyChanged("IsOccupied");
            }
        }

        #endregion

        #region Statics

        /// <summary>
        /// Cycles None, Start, Finish, Inaccessible and back to None; a null cell is ignored.
        /// </summary>
        public static void SwitchState(Cell cell)
        {
            if (cell == null) return;
            switch (cell.State)
            {
                case CellStates.None:
                    cell.State = CellStates.Start;
                    break;
                case CellStates.Start:
                    cell.State = CellStates.Finish;
                    break;
                case CellStates.Finish:
                    cell.State = CellStates.Inaccessible;
                    break;
                case CellStates.Inaccessible:
                    cell.State = CellStates.None;
                    break;
            }
        }

        /// <summary>
        /// Edges come from the largest X and Y in the grid, not from cr.width and cr.height: a grid
        /// built by CreateGrid(3, 2) has X 0 to 4 and Y 0 to 3, so a cell at X 4 is right. Checks
        /// run left, right, top, bottom, so the corner (0, 0) reports left, and inner cells fall
        /// through to the last return.
        /// </summary>
        public static string GetCrPosition(Cell cell, CrossRoad cr)
        {
            int width = cr.Grid.Max(c => c.Coords.X);
            int height = cr.Grid.Max(c => c.Coords.Y);

            int x = cell.Coords.X;
            int y = cell.Coords.Y;
            if (x == 0) return "left";
            if (x == width) return "right";
            if (y == 0) return "top";
            if (y == height) return "bottom";
            return "unknwon";
        }

        #endregion

        #region Object Methods
        public override string ToString()
        {
            return string.Format("{0}x{1} - {2}", Coords.X, Coords.Y, State);
        }
        #endregion


    }
}
