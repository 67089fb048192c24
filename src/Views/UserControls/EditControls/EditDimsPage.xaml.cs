/*
 * Page whose code-behind only loads its XAML markup; any behaviour lives in that markup.
 */
using Road3App.Model;
using Road3App.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace Road3App.Views.UserControls.EditControls
{
    public partial class EditDimsPage : Page
    {
        public EditDimsPage()
        {
            InitializeComponent();
        }
    }
}
