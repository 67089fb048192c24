/*
 * Steps a crossroad editor through three pages shown in one frame (dimensions, cell states, then
 * phases), all working on the same CrossRoad. Next builds each later page and its view model from
 * the current one, so moving forward rebuilds what follows. Back only navigates to pages that
 * already exist.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Road3App.Model.CrossroadNs;
using Road3App.ViewModels;
using Road3App.Views.UserControls.EditControls;

namespace Road3App.Views.UserControls
{
	public partial class EditCrossRoadUC : UserControl
	{
		EditDimsPage editDims;
		EditCellStatesPage editCellStates;
		EditPhasesPage editPhases;
		EditCrossRoadCellStatesViewModel _editCRCellStatesVM;
		EditCrossRoadPhasesViewModel _editCRPhasesVM;
		CrossRoad _cr;
		/// <summary>
		/// Private so the control is only created with a CrossRoad to edit.
		/// </summary>
		private EditCrossRoadUC()
		{
			InitializeComponent();

		}
		public EditCrossRoadUC(CrossRoad cr):this()
		{
			_cr = cr;

			editDims = new EditDimsPage();
			frame.Navigate(editDims);
		}

		private void NextButton_Click(object sender, RoutedEventArgs e)
		{
			
			if(frame.Content == editDims)
			{
				// Any parse or grid failure lands in the catch and keeps the dimensions page
				// shown; for example, "abc" as the width makes int.Parse throw.
				try
				{
					int width = int.Parse(editDims.crWidth.Text);
					int height = int.Parse(editDims.crHeight.Text);
					CrossRoadHelper.CreateGrid(_cr, width, height);
					editDims.message.Text = "";
					_editCRCellStatesVM = new EditCrossRoadCellStatesViewModel(_cr);
					editCellStates = new EditCellStatesPage() { DataContext =  _editCRCellStatesVM};
					frame.Navigate(editCellStates);
				}
				catch
				{
					editDims.message.Text = "failed to create grid";
				}
				
			}else if(frame.Content == editCellStates)
			{
				// new cross road - no phases in phasecollection															
				_cr.PhaseCollection.Clear();
				// remove all tl's that might exist
				_cr.Grid.Where(c => c.TrafficLight != null).ToList().ForEach(c => c.TrafficLight = null);
				CrossRoadHelper.CreateTrafficLights(_cr);

				_editCRPhasesVM = new EditCrossRoadPhasesViewModel(_cr);
				editPhases = new EditPhasesPage() { DataContext = _editCRPhasesVM };
				frame.Navigate(editPhases);

			}else if(frame.Content == editPhases)
			{
				MessageBox.Show("now you can press OK\nand create CrossRoad");
			}
		}

		private void BackButton_Click(object sender, RoutedEventArgs e)
		{
			// On the dimensions page this does nothing; the earlier pages are reused, not rebuilt,
			// so their entered values stay.
			if(frame.Content == editCellStates)
			{
				frame.Navigate(editDims);
			}else if(frame.Content == editPhases)
			{
				frame.Navigate(editCellStates);
			}
		}
	}
}
