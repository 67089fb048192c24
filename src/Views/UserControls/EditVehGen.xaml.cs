/*
 * An edit view for a VehicleGenerator: the overload sets the generator as the DataContext so the
 * XAML bindings act on it, while the parameterless constructor leaves it unset.
 */
using System.Windows;
using System.Windows.Controls;
using Road3App.Model;
using Road3App.Model.RoadNs;

namespace Road3App.Views.UserControls
{
    /// <summary>
    /// Interaction logic for EditVehGen.xaml
    /// </summary>
    public partial class EditVehGen : UserControl
    {
        public EditVehGen()
        {
            InitializeComponent();
        }
        public EditVehGen(VehicleGenerator vg)
            : this()
        {
            this.DataContext = vg;
        }
    }
}
