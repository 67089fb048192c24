/*
 * A transformable view for a VehicleGenerator, which the overload sets as its DataContext so the
 * XAML bindings read from it; the parameterless constructor leaves it unset.
 */
using System.Windows;
using System.Windows.Controls;
using Road3App.Model;
using Road3App.Model.RoadNs;

namespace Road3App.Views.UserControls
{
    /// <summary>
    /// Interaction logic for VehicleGeneratorUC.xaml
    /// </summary>
    public partial class VehicleGeneratorUC : TransformControl
    {
        public VehicleGeneratorUC()
        {
            InitializeComponent();
        }
        public VehicleGeneratorUC(VehicleGenerator vg)
            : this()
        {
            this.DataContext = vg;
        }
    }
}
