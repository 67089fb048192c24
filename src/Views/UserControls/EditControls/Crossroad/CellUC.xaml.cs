/*
 * Shows one crossroad cell, bound to that Cell and placed in a Grid at row Coords.Y and column
 * Coords.X, so X counts columns and Y counts rows.
 */
using Road3App.Model.CrossroadNs;
using System.Windows;
using System.Windows.Controls;

namespace Road3App.Views.UserControls.EditControls.Crossroad
{
    /// <summary>
    /// Логика взаимодействия для CellUC.xaml
    /// </summary>
    public partial class CellUC : UserControl
    {

        public CellUC()
        {
            InitializeComponent();
        }

        public CellUC(Cell cell)
            : this()
        {
            DataContext = cell;
            SetValue(Grid.RowProperty, cell.Coords.Y);
            SetValue(Grid.ColumnProperty, cell.Coords.X);
        }

    }
}
