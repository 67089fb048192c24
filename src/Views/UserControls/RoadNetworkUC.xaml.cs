/*
 * A road network view with only the default constructor; its DataContext is not set here, so it
 * must be inherited or set from outside.
 */
using System.Windows;
using System.Windows.Controls;
using Road3App.Model;
using Road3App.Model.RoadNs;

namespace Road3App.Views.UserControls
{
    /// <summary>
    /// Interaction logic for RoadNetworkUC.xaml
    /// </summary>
    public partial class RoadNetworkUC : UserControl
    {
        public RoadNetworkUC()
        {
            InitializeComponent();
        }
    }
}
