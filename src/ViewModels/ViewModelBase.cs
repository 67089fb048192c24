/*
 * Base class for view models: RaisePropertyChanged tells bindings which property changed, by exact
 * name, and does nothing without subscribers.
 */
using System.ComponentModel;

namespace Road3App.ViewModels
{
    public class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
