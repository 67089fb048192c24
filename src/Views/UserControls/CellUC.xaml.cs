/*
 * A user control that shows a Cell by making the cell its DataContext, so the XAML bindings read
 * from it.
 */
using Road3App.Model.CrossroadNs;
using System.Windows.Controls;

namespace Road3App.Views.UserControls
{
    /// <summary>
    /// Interaction logic for CellUC.xaml
    /// </summary>
    public partial class CellUC : UserControl
    {
        public CellUC()
        {
            InitializeComponent();
        }

        public CellUC(Cell cell) : this()
        {
            DataContext = cell;
        }
    }
}
