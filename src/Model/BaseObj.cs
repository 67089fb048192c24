using System;
using System.ComponentModel;

namespace Road3App.Model
{
    /// <summary>
    /// Base for model objects: an identity that survives copies between containers, and change
    /// notification for the views that bind to the model.
    /// </summary>
    public abstract class BaseObj : INotifyPropertyChanged
    {
        private Guid _ID;
        public Guid ID
        {
            get { return _ID; }
            set
            {
                _ID = value;
                RaisePropertyChanged("ID");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public BaseObj() : this(Guid.NewGuid()) { }

        public BaseObj(Guid id)
        {
            ID = id;
        }
    }
}
