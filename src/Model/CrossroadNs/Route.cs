/*
 * A route through a crossroad: a direction and the ordered cells along it, with Next and Prev
 * stepping one cell forward or back. The constructor copies the given cells into a new
 * ObservableCollection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Road3App.Model.CrossroadNs
{
    public class Route : BaseObj
    {
        private ObservableCollection<Cell> _CellSequence;
        public virtual ObservableCollection<Cell> CellSequence
        {
            get { return _CellSequence; }
            set { 
                _CellSequence = value; 
                RaisePropertyChanged("CellSequence"); 
            }
        }

        private DirectionTypes _Direction;
        public virtual DirectionTypes Direction
        {
            get { return _Direction; }
            set { 
                _Direction = value; 
                RaisePropertyChanged("Direction"); 
            }
        }

        public virtual Cell Next(Cell cell)
        {
            // IndexOf finds the first occurrence, so a cell listed twice is stepped from its first
            // position.
            int index = CellSequence.IndexOf(cell);

            if (index < 0)
                return null;

            // Returns null both when the cell is not on the route and when it is the last cell.
            if (CellSequence.Count > (index + 1))
                return CellSequence[index + 1];
            return null;
        }

        public virtual Cell Prev(Cell cell)
        {
            int index = CellSequence.IndexOf(cell);

            if (index < 0)
                return null;

            if (index > 0)
                return CellSequence[index - 1];
            return null;
        }

        public Route(DirectionTypes direction, IEnumerable<Cell> cells) : base()
        {
            Direction = direction;
            CellSequence = new ObservableCollection<Cell>(cells);
        }

    }
}
