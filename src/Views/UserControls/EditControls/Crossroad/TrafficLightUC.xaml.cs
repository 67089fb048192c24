/*
 * Displays one Cell and places itself in the parent Grid at the cell's coordinates. Clicking the
 * rectangle switches the cell's traffic light state, and cells without a light ignore clicks.
 */
using Road3App.Model.CrossroadNs;
using Road3App.Model.CrossroadNs.TrafficlightNs;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Road3App.Views.UserControls.EditControls.Crossroad
{
    /// <summary>
    /// Interaction logic for TrafficLightUC.xaml
    /// </summary>
    public partial class TrafficLightUC : UserControl
    {

        public TrafficLightUC()
        {
            InitializeComponent();
        }
        public TrafficLightUC(Cell cell) : this()
        {
            this.DataContext = cell;
            // Coords.Y sets the row and Coords.X the column; these only take effect when the
            // parent is a Grid.
            this.SetValue(Grid.RowProperty, cell.Coords.Y);
            this.SetValue(Grid.ColumnProperty, cell.Coords.X);
        }

        private void Rectangle_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Cell cell = this.DataContext as Cell;
            if (cell == null) return;
            if (cell.TrafficLight == null) return;
            TrafficLight.SwitchState(cell.TrafficLight);

        }
    }
}
