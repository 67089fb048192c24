/*
 * Keeps the RCRCI records that link road lanes to crossroad cells and answers lookups in both
 * directions: the lane a cell belongs to, and the cell a road lane leads to. Adding does not check
 * for duplicates, and both indexers return the first match or null.
 */
using Road3App.Model.RoadNs;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Road3App.Model.CrossroadNs
{
    public class RCRConnector : BaseObj
    {
        private ObservableCollection<RCRCI> _Connections;
        public virtual ObservableCollection<RCRCI> Connections
        {
            get { return _Connections; }
            set
            {
                _Connections = value;
                RaisePropertyChanged("Connections");
            }
        }

        public virtual void AddConnection(Road road, int lane, Cell cell)
        {
            Connections.Add(new RCRCI(road, lane, cell));
        }

        public void RemoveConnection(Road road)
        {
            // Only lanes 0 to Lanes−1 are cleared, so a record whose lane lies outside that range
            // stays.
            for (int i = 0; i < road.Lanes; i++)
                RemoveConnection(road, i);
        }

        public void RemoveConnection(Road road, int lane)
        {
            // The matches are copied to a list first, because removing items while the Where query
            // is still reading the collection would throw.
            var list = Connections
                .Where(i => i.Road == road && i.Lane == lane)
                .ToList();
            foreach (var item in list)
                Connections.Remove(item);
        }

        public virtual void AddConnection(Road road, int lane, CrossRoad cr, int x, int y)
        {
            var cell = cr.Grid
                .Where(c => c.Coords.X == x && c.Coords.Y == y)
                .FirstOrDefault();
            // A coordinate with no cell in the crossroad grid adds nothing and reports nothing.
            if (cell != null)
                Connections.Add(new RCRCI(road, lane, cell));
        }

        public RCRCI this[Cell cell]
        {
            get
            {
                return Connections.Where(c => c.Cell == cell).FirstOrDefault();
            }
        }

        public RCRCI this[Road road, int lane]
        {
            get
            {
                return Connections
                    .Where(c => c.Road == road)
                    .Where(c => c.Lane == lane)
                    .FirstOrDefault();
            }
        }

        public RCRConnector() : base()
        {
            Connections = new ObservableCollection<RCRCI>();
        }

        public static void AddConnections(CrossRoad cr, Road road, IEnumerable<Cell> cellSequence)
        {
            var connector = cr.RCRConnector;
            List<Cell> cells = cellSequence.ToList();
            // The road's old links are dropped first, then lane i is tied to the i-th cell. The
            // sequence needs at least Lanes cells, and any extra cells are ignored.
            connector.RemoveConnection(road);
            for (int i = 0; i < road.Lanes; i++)
            {
                connector.AddConnection(road, i, cells[i]);
            }
        }
    }
}
