/*
 * A modal dialog that hosts a supplied editing control in its PlaceHolder panel and reports the
 * choice through DialogResult, which closes the dialog.
 */
using System.Windows;
using System.Windows.Controls;

namespace Road3App.Views
{
    /// <summary>
    /// Interaction logic for EditWindow.xaml
    /// </summary>
    public partial class EditWindow : Window
    {
        public EditWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chains to the parameterless constructor so that InitializeComponent creates PlaceHolder
        /// before the control is added.
        /// </summary>
        public EditWindow(UserControl uc) : this()
        {
            PlaceHolder.Children.Add(uc);
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
    }
}
