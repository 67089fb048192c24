/*
 * Moves a vehicle across a crossroad grid one cell per Drive call. On a start cell it first builds
 * a route with WaveAlg toward the finish cell in its row or column, then waits for a green light.
 * On plain cells it steps to NextCell when that cell is free. On a finish cell it hands itself to
 * the road the connector names, or it is removed when no road is found. MoveToCell and
 * RemoveFromModel keep each cell's Vehicle in step with CurrentCell.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace Road3App.Model.CrossroadNs
{
    public class CrossRoadVehicle : Vehicle
    {
        #region Fields

        private Cell _CurrentCell;
        private Cell _NextCell;
        private Cell _PrevCell;
        private Route _Route;
        private DirectionTypes _Direction;
        #endregion

        #region Properties

        public virtual Cell CurrentCell
        {
            get { return _CurrentCell; }
            set
            {
                _CurrentCell = value;
                RaisePropertyChanged("CurrentCell");
                RaisePropertyChanged("RotationAngle");
            }
        }

        public virtual Cell NextCell
        {
            get { return _NextCell; }
            set 
            { 
                _NextCell = value;
                RaisePropertyChanged("NextCell");
                RaisePropertyChanged("RotationAngle");
            }
        }

        public virtual Cell PrevCell
        {
            get { return _PrevCell; }
            set
            {
                _PrevCell = value;
                RaisePropertyChanged("PrevCell");
                RaisePropertyChanged("RotationAngle");
            }
        }

        public virtual Route Route
        {
            get { return _Route; }
            set
            {
                _Route = value;
                RaisePropertyChanged("Route");
            }
        }

        public virtual DirectionTypes Direction
        {
            get { return _Direction; }
            set
            {
                _Direction = value;
                RaisePropertyChanged("Direction");
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Steps to NextCell: the old cell is freed and becomes PrevCell, the vehicle occupies its
        /// new cell, and the route gives the cell after it. When NextCell is null the vehicle only
        /// leaves its cell.
        /// </summary>
        public void MoveToCell(Cell cell)
        {
            CurrentCell.Vehicle = null;
            PrevCell = CurrentCell;   
            CurrentCell = NextCell;
            if (NextCell != null)
            {
                CurrentCell.Vehicle = this;
                NextCell = Route.Next(CurrentCell);
            }
        }

        public override void Drive()
        {
            // On Start with no route yet, this tick only picks a route, and later ticks wait for
            // green. On Finish the vehicle hands over to the road or leaves the model and never
            // moves on the grid. On None it goes on to the step below.
            switch(CurrentCell.State)
            {
                case CellStates.Start:
                    if (this.Route == null)
                    {
                        ChooseDirectionAndRoute();
                        if (this.Route!=null) NextCell = Route.Next(CurrentCell);
                        return;
                    }
                    if (CurrentCell.TrafficLight.State != TrafficlightNs.TrafficLightStates.Green) return;
                    break;
                case CellStates.Finish:
                    CrossRoad cr = this.Container as CrossRoad;
                    if (cr == null) throw new Exception("vehicle doesn't have crossroad");
                    RCRCI rcrci = cr.RCRConnector[this.CurrentCell];
                    if (rcrci == null) // There isn't any corressponding information about Cell (e.g. model invalid, cell might be finish,but without rcr info)
                    {
                        RemoveFromModel(); // Delete it 
                        return;
                    }
                    if (rcrci.Road == null) // No road found according to info (info in a modifying state or number of road is invalid)
                    {
                        RemoveFromModel(); // Delete it
                        return;
                    }
                    // When the road cannot take the vehicle, it stays on the finish cell and tries
                    // again next tick.
                    if (rcrci.Road.CanTakeObj(this)) rcrci.Road.TakeObj(this); // Migrate to Road
                    return;
                case CellStates.None:
                    break;
                case CellStates.Inaccessible:
                    throw new Exception("vehicle in inaccessible cell");
                default:
                    throw new Exception("unhandled cell state");
            }
            // Moves only if the next cell is free, so a blocked vehicle waits in place.
            if (!NextCell.IsOccupied) MoveToCell(NextCell);
        }

        /// <summary>
        /// A vehicle entering from the left or right edge aims for the first finish cell with the
        /// same Y, and from top or bottom for the same X, so it crosses straight over; from (0, 2)
        /// it aims at a finish cell such as (4, 2). For any other position goal stays null. Route
        /// and NextCell are then set from the WaveAlg result.
        /// </summary>
        public void ChooseDirectionAndRoute()
        {
            CrossRoad cr = this.Container as CrossRoad;
            if (cr == null) throw new Exception("vehicle doesn't have a crossroad");
            string position = Cell.GetCrPosition(this.CurrentCell, cr);
            List<Cell> finish = cr.Grid.Where(c => c.State == CellStates.Finish).ToList();
            Cell goal = null;
            switch (position)
            {
                case "left":
                case "right":
                    goal = finish.Where(c => c.Coords.Y == this.CurrentCell.Coords.Y).FirstOrDefault();
                    break;
                case "top":
                case "bottom":
                    goal = finish.Where(c => c.Coords.X == this.CurrentCell.Coords.X).FirstOrDefault();
                    break;
            }
            WaveAlg algo = new WaveAlg(cr.Grid, CurrentCell, goal);
            Route r = new Route(DirectionTypes.Forward, algo.Run());

            this.Route = r;
            Direction = r.Direction;
            NextCell = this.Route.Next(CurrentCell);
        }

        /// <summary>
        /// Frees the cell before clearing the references; the base call then leaves the container
        /// and raises ObjectRemoved.
        /// </summary>
        public override void RemoveFromModel()
        {
            CurrentCell.Vehicle = null;
            CurrentCell = NextCell = PrevCell = null;
            Route = null;
            base.RemoveFromModel();
        }

        #endregion

        #region Constructor

        public CrossRoadVehicle()
            :base()
        {}
        /// <summary>
        /// Carries over the ID and vehicle settings through the Vehicle copy constructor, while
        /// Container and the cells start empty.
        /// </summary>
        public CrossRoadVehicle(Vehicle vehicle)
            :base(vehicle)
        {
        }
        #endregion
    }
}
