/*
 * Exposes a CrossRoad to the view as bindable collections of cell and traffic light controls, plus
 * its size and rotation. On each GridChanged from the crossroad, it rebuilds both collections from
 * the grid and copies the width and height. It then raises its own GridChanged, so views react
 * only after the new data is in place. RotationAngle is read from the crossroad once, at
 * construction.
 */
using System;
using System.Linq;
using Road3App.Model.CrossroadNs;
using Road3App.Views.UserControls.EditControls.Crossroad;
using Road3App.Model.CrossroadNs.TrafficlightNs;
using System.Collections.ObjectModel;

namespace Road3App.ViewModels
{
    public class CrossroadViewModel : ViewModelBase
    {
        private CrossRoad _cr;

        private double _angle;
        public double RotationAngle
        {
            get
            {
                return _angle;
            }
            set
            {
                _angle = value;
                RaisePropertyChanged("RotationAngle");
            }
        }

        public event EventHandler GridChanged;
        public void OnGridChanged()
        {
            // The handler is copied to a local so it cannot become null between the check and the
            // call.
            var h = GridChanged;
            if (h != null)
            {
                h(this, EventArgs.Empty);
            }
        }

        private ObservableCollection<CellUC> _cellCollection;
        public ObservableCollection<CellUC> CellCollection
        {
            get
            {
                return _cellCollection;
            }
            set
            {
                _cellCollection = value;
                RaisePropertyChanged("CellCollection");
            }
        }

        private ObservableCollection<TrafficLightUC> _tlCollection;
        public ObservableCollection<TrafficLightUC> TrafficLightCollection
        {
            get
            {
                return _tlCollection;
            }
            set
            {
                _tlCollection = value;
                RaisePropertyChanged("TrafficLightCollection");
            }
        }

        private int _width;
        public int width
        {
            get
            {
                return _width;
            }
            set
            {
                _width = value;
                RaisePropertyChanged("width");
            }
        }

        private int _height;
        public int height
        {
            get
            {
                return _height;
            }
            set
            {
                _height = value;
                RaisePropertyChanged("height");
            }
        }
        /// <summary>
        /// The setter raises no change notification, so later changes do not reach bindings.
        /// </summary>
        string _param;
        public string Param
        {
            get { return _param; }
            set { _param = value; }
        }
        public CrossroadViewModel(CrossRoad cr, string param)
        {
            _cr = cr;
            Param = param;
            // Starts empty, so CellCollection is not null before the first rebuild;
            // TrafficLightCollection stays null until then.
            CellCollection = new ObservableCollection<CellUC>();
            width = _cr.width;
            height = _cr.height;
            RotationAngle = _cr.Angle;
            _cr.GridChanged += (s, ea) => 
            {
                // Whole new collections replace the old ones, so bindings refresh through the
                // property change and the earlier controls are dropped.
                CellCollection = new ObservableCollection<CellUC>(_cr.Grid.Select(c => new CellUC(c)));
                // Makes one TrafficLightUC per grid cell, so both collections have the same
                // length.
                TrafficLightCollection = new ObservableCollection<TrafficLightUC>(_cr.Grid.Select(c => new TrafficLightUC(c)));
                width = _cr.width;
                height = _cr.height;
                OnGridChanged();
            };
            // Must follow the subscription above; called earlier, this first notification would
            // miss the handler.
            _cr.OnGridChanged();
        }
    }
}
