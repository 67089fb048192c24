/*
 * Presents a crossroad's cells for editing their states. A CrossroadViewModel is built over the
 * crossroad, and a left click on any of its cell controls passes that cell's data to
 * Cell.SwitchState. Four separate sample cells each hold one of the states None, Start, Finish and
 * Inaccessible for the view to bind. The click handlers are attached once, in the constructor, so
 * only cells present in CellCollection at that point respond to clicks.
 */
using Road3App.Model.CrossroadNs;
using Road3App.Views.UserControls.EditControls.Crossroad;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Road3App.ViewModels
{
    public class EditCrossRoadCellStatesViewModel : ViewModelBase
    {
        private CrossRoad _cr;
        private CrossroadViewModel _crvm;
        public CrossroadViewModel CrossroadVM
        {
            get { return _crvm; }
            set
            {
                _crvm = value;
                RaisePropertyChanged("CrossroadVM");
            }
        }

        /// <summary>
        /// This cell is not part of the crossroad grid and carries only the None state; the other
        /// three sample properties follow the same pattern, each with its own state.
        /// </summary>
        private Cell _CellNoneState;
        public Cell CellNoneState
        {
            get { return _CellNoneState; }
            set
            {
                _CellNoneState = value;
                RaisePropertyChanged("CellNoneState");
            }
        }

        private Cell _CellStartState;

        public Cell CellStartState
        {
            get { return _CellStartState; }
            set
            {
                _CellStartState = value;
                RaisePropertyChanged("CellStartState");
            }
        }

        private Cell _CellFinishState;

        public Cell CellFinishState
        {
            get { return _CellFinishState; }
            set
            {
                _CellFinishState = value;
                RaisePropertyChanged("CellFinishState");
            }
        }

        private Cell _CellInaccessibleState;
        public Cell CellInaccessibleState
        {
            get { return _CellInaccessibleState; }
            set
            {
                _CellInaccessibleState = value;
                RaisePropertyChanged("CellInaccessibleState");
            }
        }



        public EditCrossRoadCellStatesViewModel(CrossRoad cr)
        {
            _cr = cr;
            CrossroadVM = new CrossroadViewModel(_cr, "cell");
            CellNoneState = new Cell() { State = CellStates.None };
            CellStartState = new Cell() { State = CellStates.Start };
            CellFinishState = new Cell() { State = CellStates.Finish };
            CellInaccessibleState = new Cell() { State = CellStates.Inaccessible };

            // ToList is needed because ForEach is a List method; the handler is attached to each
            // cell control present now.
            CrossroadVM.CellCollection.ToList().ForEach(c => c.MouseLeftButtonDown += c_MouseLeftButtonDown);
        }

        void c_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            CellUC cell = sender as CellUC;

            // A control without a Cell as its DataContext is ignored.
            Cell DataCell = cell.DataContext as Cell;
            if (DataCell == null) return;

            Cell.SwitchState(DataCell);
        }
    }
}
