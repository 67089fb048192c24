/*
 * Hosts the connector dialog's content. It caches its AddConnectorViewModel whenever the
 * DataContext changes and passes the remove button's click to RemoveCellFromSequence.
 */
using Road3App.ViewModels;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Road3App.Views.UserControls.EditControls
{
    /// <summary>
    /// Логика взаимодействия для AddConnectorUC.xaml
    /// </summary>
    public partial class AddConnectorUC : UserControl
    {
        AddConnectorViewModel _viewModel;

        public AddConnectorUC()
        {
            InitializeComponent();
            DataContextChanged += AddConnectorUC_DataContextChanged;

        }

        void AddConnectorUC_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            _viewModel = DataContext as AddConnectorViewModel;

            // The grid is rotated by the crossroad view model's RotationAngle, about the centre of
            // the grid's current size.
            grid.LayoutTransform =
                new RotateTransform(_viewModel.CrossroadVM.RotationAngle, grid.ActualWidth / 2, grid.ActualHeight / 2);
        }

        private void RemoveButton_Click(object sender, RoutedEventArgs e)
        {
            _viewModel.RemoveCellFromSequence();
        }
    }
}
