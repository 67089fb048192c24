/*
 * Page with no logic of its own in code; constructing it only loads its XAML.
 */
using Road3App.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace Road3App.Views.UserControls.EditControls
{
    public partial class EditCellStatesPage : Page
    {
        public EditCellStatesPage()
        {
            InitializeComponent();
        }
    }
}
