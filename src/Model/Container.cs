/*
 * Base for model parts that hold objects: each has a position and angle, an observable collection
 * of Obj items, a selection and a link to a following container. Subclasses supply Run for one
 * step and a CanTakeObj/TakeObj pair for accepting objects. Both constructors start with an empty
 * collection, so ObjCollection is not null unless it is replaced. ObjectAdded and ObjectRemoved
 * are raised through the two Raise methods, which TakeObj implementations and Obj.RemoveFromModel
 * call as objects arrive or leave.
 */
using System;
using System.Collections.ObjectModel;

namespace Road3App.Model
{
    public abstract class Container : BaseObj
    {
        private double _X;
        private double _Y;
        private int _Angle;
        private ObservableCollection<Obj> _ObjCollection;
        private Obj _SelectedObj;
        private Container _NextContainer;

        #region Interface

        /// <summary>
        /// Advances this container by one step; CrossRoad switches phases and then drives its
        /// vehicles.
        /// </summary>
        public abstract void Run();
        /// <summary>
        /// CrossRoadVehicle.Drive checks CanTakeObj first and calls TakeObj only when it returns
        /// true.
        /// </summary>
        public abstract void TakeObj(Obj obj);
        public abstract bool CanTakeObj(Obj obj);

        #endregion

        #region Properties

        /// <summary>
        /// Each setter raises PropertyChanged with the property's own name on every assignment,
        /// even when the value does not change.
        /// </summary>
        public double X
        {
            get { return _X; }
            set
            {
                _X = value;
                RaisePropertyChanged("X");
            }
        }

        public double Y
        {
            get { return _Y; }
            set
            {
                _Y = value;
                RaisePropertyChanged("Y");
            }
        }

        public int Angle
        {
            get { return _Angle; }
            set
            {
                _Angle = value;
                RaisePropertyChanged("Angle");
            }
        }
        public ObservableCollection<Obj> ObjCollection
        {
            get { return _ObjCollection; }
            set
            {
                _ObjCollection = value;
                RaisePropertyChanged("ObjCollection");
            }
        }
        public virtual Obj SelectedObj
        {
            get { return _SelectedObj; }
            set
            {
                _SelectedObj = value;
                RaisePropertyChanged("SelectedObj");
            }
        }
        public virtual Container NextContainer
        {
            get { return _NextContainer; }
            set
            {
                _NextContainer = value;
                RaisePropertyChanged("NextContainer");
            }
        }
        
        #endregion

        #region Events

        public event EventHandler<ObjEventArgs> ObjectAdded;
        public event EventHandler<ObjEventArgs> ObjectRemoved;

        #endregion

        public Container()
        {
            ObjCollection = new ObservableCollection<Obj>();
        }

        public Container(Guid id)
            : base(id)
        {
            ObjCollection = new ObservableCollection<Obj>();
        }

        #region Methods

        /// <summary>
        /// Does nothing when no handler is attached; handlers get this container as the sender.
        /// </summary>
        public void RaiseObjectAdded(Obj obj)
        {
            if (ObjectAdded != null)
            {
                ObjectAdded(this, new ObjEventArgs(obj));
            }
        }

        public void RaiseObjectRemoved(Obj obj)
        {
            if (ObjectRemoved != null)
            {
                ObjectRemoved(this, new ObjEventArgs(obj));
            }
        }

        #endregion
    }


    public class ObjEventArgs : EventArgs
    {
        public Obj Obj { get; set; }

        public ObjEventArgs(Obj obj)
        {
            Obj = obj;
        }
    }


}
