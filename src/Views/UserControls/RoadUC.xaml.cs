/*
 * Draws a Road and keeps one RoadVehicleUC child for each RoadVehicle on it: the road's add and
 * remove events create or drop the matching child, and any other object type is ignored.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Road3App.Model;
using Road3App.Model.RoadNs;

namespace Road3App.Views.UserControls
{
	public partial class RoadUC : TransformControl
	{
		public RoadUC()
		{
			InitializeComponent();
		}
		public RoadUC(Road road)
			: this()
		{
			DataContext = road;

			road.ObjectAdded += (s, ea) =>
				{
					RoadVehicle rv = ea.Obj as RoadVehicle;
					if (rv == null) return;
					RoadVehicleUC r = new RoadVehicleUC(rv);
					LayoutRoot.Children.Add(r);
				};

			road.ObjectRemoved += (s, ea) =>
				{
					RoadVehicle rv = ea.Obj as RoadVehicle;
					if (rv == null) return;

					// The child is matched by its DataContext reference; if no match is found, the
					// removal is skipped.
					RoadVehicleUC rvuc = LayoutRoot.Children.OfType<RoadVehicleUC>().Where(r => r.DataContext as RoadVehicle == rv).FirstOrDefault();
					if (rvuc == null) return;

					LayoutRoot.Children.Remove(rvuc);
				};
		}

	}
}
