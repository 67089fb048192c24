/*
 * Base vehicle holding color, speed, acceleration and length, with Drive as the per-tick step each
 * model implements. The copy constructor lets one model rebuild a vehicle from another's, as
 * CrossRoad does when a road vehicle enters it.
 */
using System;
namespace Road3App.Model
{
    public abstract class Vehicle : Obj
    {
        private int _Color;
        private int _MaxSpeed;
        private int _MaxAcceleration;
        private int _MinAcceleration;
        private int _Length;

        #region Interface

        /// <summary>
        /// CrossRoad.Run calls this once for each vehicle on every tick.
        /// </summary>
        public abstract void Drive();

        #endregion

        #region Properties

        public virtual int Color
        {
            get { return _Color; }
            set
            {
                _Color = value;
                RaisePropertyChanged("Color");
            }
        }

        public virtual int MaxSpeed
        {
            get { return _MaxSpeed; }
            set
            {
                _MaxSpeed = value;
                RaisePropertyChanged("MaxSpeed");
            }
        }

        public virtual int MaxAcceleration
        {
            get { return _MaxAcceleration; }
            set
            {
                _MaxAcceleration = value;
                RaisePropertyChanged("MaxAcceleration");
            }
        }

        public virtual int MinAcceleration
        {
            get { return _MinAcceleration; }
            set
            {
                _MinAcceleration = value;
                RaisePropertyChanged("MinAcceleration");
            }
        }

        public virtual int Length
        {
            get { return _Length; }
            set
            {
                _Length = value;
                RaisePropertyChanged("Length");
            }
        }


        #endregion

        #region Constructor

        /// <summary>
        /// Copies the ID, selection and vehicle settings, so the copy keeps the source's identity.
        /// Container is not copied and stays null until the new owner sets it.
        /// </summary>
        public Vehicle(Vehicle vehicle)
        {
            ID = vehicle.ID;
            IsSelected = vehicle.IsSelected;
            MaxSpeed = vehicle.MaxSpeed;
            Color = vehicle.Color;
            MaxAcceleration = vehicle.MaxAcceleration;
            MinAcceleration = vehicle.MinAcceleration;
            Length = vehicle.Length;
        }

        public Vehicle() { }
        public Vehicle(Guid id) : base(id) { }

        #endregion
    }
}
