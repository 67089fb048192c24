/*
 * A view for one RoadVehicle, set as its DataContext by the overload; RoadUC creates one for each
 * added vehicle and finds it again through that DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using Road3App.Model.RoadNs;
using Road3App.Model;

namespace Road3App.Views.UserControls
{
    /// <summary>
    /// Interaction logic for RoadVehicleUC.xaml
    /// </summary>
    public partial class RoadVehicleUC : UserControl
    {
        public RoadVehicleUC()
        {
            InitializeComponent();
        }
        public RoadVehicleUC(RoadVehicle vehicle)
            : this()
        {
            this.DataContext = vehicle;
        }
    }
}
