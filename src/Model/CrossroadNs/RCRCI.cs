/*
 * Record that ties one lane of a Road to a Cell; RCRConnector stores these and looks them up by
 * cell or by road and lane. Each property raises its own change notification, including when it is
 * set from the constructor.
 */
using Road3App.Model.RoadNs;

namespace Road3App.Model.CrossroadNs
{
    public class RCRCI : BaseObj
    {
        private int _Lane;
        public virtual int Lane
        {
            get { return _Lane; }
            set
            {
                _Lane = value;
                RaisePropertyChanged("Lane");
            }
        }

        private Road _Road;
        public virtual Road Road
        {
            get { return _Road; }
            set
            {
                _Road = value;
                RaisePropertyChanged("Road");
            }
        }

        private Cell _Cell;
        public virtual Cell Cell
        {
            get { return _Cell; }
            set
            {
                _Cell = value;
                RaisePropertyChanged("Cell");
            }
        }


        public RCRCI(Road road, int lane, Cell cell)
        {
            Road = road;
            Lane = lane;
            Cell = cell;
        }
    }
}
