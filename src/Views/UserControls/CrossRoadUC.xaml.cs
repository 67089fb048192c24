/*
 * Draws a CrossRoad, taken from the DataContext, as a Grid named LayoutRoot that holds one CellUC
 * per cell, with the cell's X as its column and Y as its row. Every DataContext change rebuilds
 * the whole grid, and the ShowGrid property is mirrored onto the grid lines.
 */
using Road3App.Model.CrossroadNs;
using System.Windows;
using System.Windows.Controls;

namespace Road3App.Views.UserControls
{
    /// <summary>
    /// Логика взаимодействия для CrossRoadUC.xaml
    /// </summary>
    public partial class CrossRoadUC : TransformControl
    {
        #region DEPENDENCY
        public static readonly DependencyProperty ShowGridProperty =
            DependencyProperty.Register("ShowGrid", typeof(bool), typeof(CrossRoadUC), new PropertyMetadata(new PropertyChangedCallback(ShowGridChangedHandler)));

        public bool ShowGrid
        {
            get { return (bool)GetValue(ShowGridProperty); }
            set { SetValue(ShowGridProperty, value); }
        }

        public static void ShowGridChangedHandler(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CrossRoadUC c = (CrossRoadUC)d;
            // Grid.ShowGridLines is not bound, so this callback is the only link between ShowGrid
            // and the visible lines.
            c.LayoutRoot.ShowGridLines = (bool)e.NewValue;
        }
        #endregion

        public CrossRoadUC()
        {
            InitializeComponent();
            DataContextChanged += (s, ea) => UpdateGrid();
            // ShowGrid defaults to false, and its callback fires only on a change, so the starting
            // state is copied here by hand.
            LayoutRoot.ShowGridLines = ShowGrid;
        }

        public CrossRoadUC(CrossRoad cr) : this()
        {
            // The DataContextChanged handler from the chained constructor is already attached, so
            // this assignment runs the first UpdateGrid.
            DataContext = cr;
        }

        public void UpdateGrid()
        {
            CrossRoad cr = DataContext as CrossRoad;
            // Any other DataContext, null included, leaves the current cells and rows in place.
            if (cr == null) return;

            LayoutRoot.Children.Clear();
            LayoutRoot.RowDefinitions.Clear();
            LayoutRoot.ColumnDefinitions.Clear();

            // The grid gets two more columns and rows than the crossroad's size: width 4 and
            // height 3 give 6 columns and 5 rows, indices 0 to 5 and 0 to 4.
            for (int i = 0; i < cr.width + 2; i++) LayoutRoot.ColumnDefinitions.Add(new ColumnDefinition());
            for (int i = 0; i < cr.height + 2; i++) LayoutRoot.RowDefinitions.Add(new RowDefinition());

            foreach (Cell c in cr.Grid)
            {
                CellUC cell = new CellUC(c);
                cell.SetValue(Grid.ColumnProperty, c.Coords.X);
                cell.SetValue(Grid.RowProperty, c.Coords.Y);
                LayoutRoot.Children.Add(cell);
            }
        }
    }
}
