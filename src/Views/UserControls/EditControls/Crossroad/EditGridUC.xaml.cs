/*
 * Shows a CrossroadViewModel's cells or traffic lights in CellGrid and keeps the row and column
 * count of a Grid inside CellGrid in step with the view model's size. Which collection is shown
 * depends on the view model's Param. Each time the DataContext changes, the GridChanged handler
 * moves from the old view model to the new one. Both that change and the Loaded event call
 * OnGridChanged.
 */
using Road3App.Model;
using Road3App.Model.CrossroadNs;
using Road3App.ViewModels;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Road3App.Views.UserControls.EditControls.Crossroad
{
    public partial class EditGridUC : UserControl
    {
        String _param;
        CrossroadViewModel _viewModel;
        public EditGridUC()
        {
            InitializeComponent();
            this.DataContextChanged += new DependencyPropertyChangedEventHandler(EditGridUC_DataContextChanged);
        }

        private void EditGridUC_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Detach from the previous view model so that its GridChanged events no longer resize
            // this control's grid.
            if (e.OldValue is CrossroadViewModel)
                ((CrossroadViewModel)e.OldValue).GridChanged -= _viewModel_GridChanged;
            _viewModel = this.DataContext as CrossroadViewModel;
            if (_viewModel == null) return;
            _param = _viewModel.Param;
            
            // Any other Param value leaves ItemsSource unchanged.
            if (_param == "cell") CellGrid.ItemsSource = _viewModel.CellCollection;
            else if (_param == "trafficlight") CellGrid.ItemsSource = _viewModel.TrafficLightCollection;
            
            _viewModel.GridChanged += new EventHandler(_viewModel_GridChanged);
            _viewModel.OnGridChanged();
        }
        private void _viewModel_GridChanged(object sender, EventArgs e)
        {
            // The first Grid found in CellGrid's visual tree; it is null until the tree is built,
            // so this returns without change and CellGrid_Loaded tries again.
            Grid mainGrid = this.FindVisualChild<Grid>(CellGrid);
            if (mainGrid == null) return;

            mainGrid.RowDefinitions.Clear();
            mainGrid.ColumnDefinitions.Clear();
            // Two more rows and columns than the crossing's size, e.g. height 3 gives 5 rows.
            for (int i = 0; i < _viewModel.height + 2; i++) mainGrid.RowDefinitions.Add(new RowDefinition());
            for (int i = 0; i < _viewModel.width + 2; i++) mainGrid.ColumnDefinitions.Add(new ColumnDefinition());
       }
       /// <summary>
       /// Depth-first search that tests each child before descending into it, returning the first
       /// match or null.
       /// </summary>
       private TChildItem FindVisualChild<TChildItem>(DependencyObject obj)
            where TChildItem : DependencyObject
        {
        for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
    {
        DependencyObject child = VisualTreeHelper.GetChild(obj, i);
        if (child != null && child is TChildItem)
            return (TChildItem)child;

        TChildItem childOfChild = FindVisualChild<TChildItem>(child);
        if (childOfChild != null)
            return childOfChild;
    }

    return null;
        }

private void CellGrid_Loaded(object sender, RoutedEventArgs e)
{
// The DataContext may not be a CrossroadViewModel yet.
if (_viewModel == null) return;
_viewModel.OnGridChanged();
}
}
}
