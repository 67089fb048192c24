/*
 * Hosts the vehicle view defined in its markup; the code only builds the XAML tree and keeps no
 * state or behaviour of its own.
 */
using Road3App.Model;
using Road3App.Model.CrossroadNs;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Road3App.Views.UserControls
{
    /// <summary>
    /// Логика взаимодействия для CrossRoadVehicleUC.xaml
    /// </summary>
    public partial class CrossRoadVehicleUC : UserControl
    {
        public CrossRoadVehicleUC()
        {
            InitializeComponent();
        }
    }
}
