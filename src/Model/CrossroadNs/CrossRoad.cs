/*
 * Runs a crossroad as a grid of cells with phased traffic lights and vehicles moving cell by cell.
 * Each Run switches the phase, which sets every light from the current phase, and then drives a
 * snapshot of the vehicles. Road vehicles enter through TakeObj at the cell RCRConnector maps to
 * their road and lane, and they leave again from finish cells. CrossRoadHelper adds the grid work:
 * building a grid with a one-cell border, picking cells by coordinate pairs, setting states,
 * placing lights on start cells and pushing phase states onto them.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;


namespace Road3App.Model.CrossroadNs
{
    public class CrossRoad : Container
    {
        #region Fields

        private int _width;
        private int _height;
        /// <summary>
        /// Counts ticks spent in the current phase; SwitchPhase resets it to 0 once it reaches the
        /// phase Length.
        /// </summary>
        private int _counter;

        private RCRConnector _RCRConnector;
        private ObservableCollection<Cell> _Grid;
        private ObservableCollection<Route> _RouteCollection;
        private ObservableCollection<Phase> _PhaseCollection;
        private Phase _CurrentPhase;

        #endregion

        #region Properties
        public int width
        {
            get { return _width; }
            set
            {
                _width = value;
                RaisePropertyChanged("width");
            }
        }
        public int height
        {
            get { return _height; }
            set
            {
                _height = value;
                RaisePropertyChanged("height");
            }
        }

        public int counter
        {
            get { return _counter; }
            set
            {
                _counter = value;
                RaisePropertyChanged("counter");
            }
        }

        public RCRConnector RCRConnector
        {
            get { return _RCRConnector; }
            set 
            { 
                _RCRConnector = value;
                RaisePropertyChanged("RCRConnector");
            }
        }
        public ObservableCollection<Cell> Grid
        {
            get { return _Grid; }
            set
            {
                _Grid = value;
                RaisePropertyChanged("Grid");
            }
        }
        public ObservableCollection<Route> RouteCollection
        {
            get { return _RouteCollection; }
            set
            {
                _RouteCollection = value;
                RaisePropertyChanged("RouteCollection");
            }
        }
        public ObservableCollection<Phase> PhaseCollection
        {
            get { return _PhaseCollection; }
            set
            {
                _PhaseCollection = value;
                RaisePropertyChanged("PhaseCollection");
            }
        }
        public Phase CurrentPhase
        {
            get { return _CurrentPhase; }
            set
            {
                _CurrentPhase = value;
                RaisePropertyChanged("CurrentPhase");
            }
        }

        /// <summary>
        /// Gives the share of None cells that hold a vehicle, leaving out start, finish and
        /// inaccessible cells. With 10 None cells and 3 of them occupied it gives 0.3.
        /// </summary>
        public double OccupiedCoef 
        {
            get
            {
                int occupied = Grid.Where(c => c.State == CellStates.None).Where(c => c.IsOccupied).Count();
                int maximum = Grid.Where(c => c.State == CellStates.None).Count();
                return (double)occupied / maximum;
            }
        }

        public int OccupiedCount
        {
            get
            {
                return Grid.Where(c => c.State == CellStates.None).Where(c => c.IsOccupied).Count();
            }
        }
        #endregion

        #region Events
        public event EventHandler GridChanged;
        #endregion

        public void OnGridChanged()
        {
            if (GridChanged != null)
            {
                GridChanged(this, EventArgs.Empty);
            }
        }

        public CrossRoad(int width, int height)
            :this()
        {
            this.CreateGrid(width, height);
        }

        public CrossRoad()
        {
            Grid = new ObservableCollection<Cell>();
            PhaseCollection = new ObservableCollection<Phase>();
            RouteCollection = new ObservableCollection<Route>();
            RCRConnector = new RCRConnector();   
        }

        #region Methods
          
        public override void Run()
        {
           SwitchPhase();
            // Lights are set before any vehicle moves, so vehicles see this tick's phase. ToList
            // takes a copy because Drive can remove a vehicle from ObjCollection, and changing an
            // ObservableCollection while enumerating it throws.
            ObjCollection.OfType<Vehicle>().ToList()
               .ForEach(v => v.Drive()); // drive vehicles in crossroad to their finish cells   
        }

        /// <summary>
        /// Each call is one tick. The first call takes the first phase and sets the lights from it.
        /// A phase of Length 3 runs ticks 1 to 3; on the fourth call counter is reset, the next
        /// phase is taken with wrap to the first, and lights are updated. Without any phases this
        /// does nothing.
        /// </summary>
        public void SwitchPhase()
        {
            if (CurrentPhase == null)
            {
                Phase firstPhase =  PhaseCollection.FirstOrDefault();
                if (firstPhase == null) return;
                else CurrentPhase = firstPhase;
                this.UpdateTrafficLightStates();
            }
            if (counter >= CurrentPhase.Length)
            {
                counter = 0;
                // If CurrentPhase is no longer in the collection, IndexOf gives -1, and the first
                // phase is taken next.
                int index = PhaseCollection.IndexOf(CurrentPhase);
                if (index + 1 < PhaseCollection.Count) CurrentPhase = PhaseCollection[index + 1];
                else CurrentPhase = PhaseCollection[0];
                this.UpdateTrafficLightStates();
            }
            counter++;
        }

        /// <summary>
        /// Copies the road vehicle into a CrossRoadVehicle with the same ID, puts it in this
        /// crossroad's collection and on the connector cell for its road and lane, and announces
        /// it. The connector lookup reads v.Container, so the road vehicle leaves its model only at
        /// the end, once its container is no longer needed. It expects the lookup to find an entry,
        /// which CanTakeObj checks.
        /// </summary>
        public override void TakeObj(Obj obj)
        {
            var v = obj as Road3App.Model.RoadNs.RoadVehicle;
            if (v != null)
            {
                RCRCI rcrci = RCRConnector[v.Container as Road3App.Model.RoadNs.Road, v.Lane];
                #region Transport between models shit
                CrossRoadVehicle vehicle = new CrossRoadVehicle(v);

                ObjCollection.Add(vehicle);
                vehicle.Container = this;

                vehicle.CurrentCell = rcrci.Cell;
                rcrci.Cell.Vehicle = vehicle;

                RaiseObjectAdded(vehicle);
                #endregion
                v.RemoveFromModel();
            }
        }
        /// <summary>
        /// Returns true only for a road vehicle whose road and lane have a connector entry with a
        /// free cell; any other object gets false.
        /// </summary>
        public override bool CanTakeObj(Obj obj)
        {
            var v = obj as Road3App.Model.RoadNs.RoadVehicle;
            if (v != null)
            {
                RCRCI rcrci = RCRConnector[v.Container as Road3App.Model.RoadNs.Road, v.Lane];
                if (rcrci == null) return false;
                if (!rcrci.Cell.IsOccupied) return true;
            }
            return false;
        }
        #endregion
    }

    public static class CrossRoadHelper
    {
        /// <summary>
        /// Reads coords as x, y pairs: GetCells(1, 2, 3, 4) returns the cells at (1, 2) and (3, 4),
        /// and pairs with no matching cell are skipped.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<Cell> GetCells(this CrossRoad cr, params int[] coords)
        {
            System.Collections.Generic.List<Cell> cells = new System.Collections.Generic.List<Cell>();
            Cell cell;
            for (int i = 0; i < coords.Length; i += 2)
            {
                cell = cr.Grid.Where(c => c.Coords.X == coords[i]).Where(c => c.Coords.Y == coords[i + 1]).FirstOrDefault();
                if (cell != null) cells.Add(cell);
            }
            return cells;
        }

        public static void SetCellStates(this CrossRoad cr, CellStates state, System.Collections.Generic.IEnumerable<Cell> cells)
        {
            foreach (Cell cell in cells)
            {
                cell.State = state;
            }
        }

        /// <summary>
        /// Each cell that has a light gets the state the current phase holds for that cell's
        /// Coords, so CurrentPhase must be set first.
        /// </summary>
        public static void UpdateTrafficLightStates(this CrossRoad cr)
        {
            foreach (Cell cell in cr.Grid.Where(c => c.TrafficLight != null)) cell.TrafficLight.State = cr.CurrentPhase.States[cell.Coords];
        }

        /// <summary>
        /// Every Start cell gets a new light, replacing any light it already had.
        /// </summary>
        public static void CreateTrafficLights(this CrossRoad cr)
        {
            foreach (Cell cell in cr.Grid.Where(c => c.State == CellStates.Start)) cell.TrafficLight = new TrafficlightNs.TrafficLight();
        }

        /// <summary>
        /// Clears the grid and adds a one-cell border on each side: CreateGrid(3, 2) makes 5 by 4 =
        /// 20 cells with X 0 to 4 and Y 0 to 3, added column by column. GridChanged is raised once,
        /// after all cells are in.
        /// </summary>
        public static void CreateGrid(this CrossRoad cr, int width, int height)
        {
            cr.Grid.Clear();
            cr.width = width;
            cr.height = height;
            for (int i = 0; i < width+2; i++)
            {
                for (int j = 0; j < height+2; j++)
                    cr.Grid.Add(new Cell { Coords = new Point(i, j) });
            }
            cr.OnGridChanged(); // raise event
        }
        public static void CreateGrid(this CrossRoad cr)
        {
            // Rebuilds from the stored width and height.
            CreateGrid(cr,cr.width,cr.height);
        }
    }

}
