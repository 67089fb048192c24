/*
 * An edit view that binds to the Road passed to its constructor as its DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using Road3App.Model.RoadNs;



namespace Road3App.Views.UserControls
{
	public partial class EditRoadUC : UserControl
	{
		public EditRoadUC()
		{
			InitializeComponent();
		}
		public EditRoadUC(Road road)
			: this()
		{
			DataContext = road;
		}
	}
}
