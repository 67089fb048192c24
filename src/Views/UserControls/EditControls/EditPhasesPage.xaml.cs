/*
 * A page that forwards its add, insert and remove buttons to the phase-editing view model taken
 * from its DataContext. A mouse press on the edit grid tells the view model to save states.
 */
using Road3App.ViewModels;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Road3App.Views.UserControls.EditControls
{
    /// <summary>
    /// Interaction logic for EditPhasesPage.xaml
    /// </summary>
    public partial class EditPhasesPage : Page
    {
        /// <summary>
        /// Set again on every DataContext change; it is null while the context is of another type.
        /// </summary>
        EditCrossRoadPhasesViewModel _viewModel;

        public EditPhasesPage()
        {
            InitializeComponent();
            // Subscribing here keeps _viewModel in step with any DataContext assigned after
            // construction.
            this.DataContextChanged += EditPhasesPage_DataContextChanged;
        }

        void EditPhasesPage_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            _viewModel = this.DataContext as EditCrossRoadPhasesViewModel;
        }

        private void AddButton_Click(object sender, RoutedEventArgs e)
        {
            _viewModel.AddPhase();
        }

        private void InsertButton_Click(object sender, RoutedEventArgs e)
        {
            _viewModel.InsertPhase();
        }

        private void RemoveButton_Click(object sender, RoutedEventArgs e)
        {
            _viewModel.RemovePhase();
        }

        private void EditGridUC_MouseDown(object sender, MouseButtonEventArgs e)
        {
            _viewModel.SaveStates();
        }
    }
}
