/*
 * Backs a view where the user builds a path across a crossroad by clicking its cells. The
 * crossroad is wrapped in a CrossroadViewModel with the "cell" parameter. Left clicks on that view
 * model's cell controls append the clicked cell to CellSequence, in click order.
 * RemoveCellFromSequence takes out whichever sequence entry is selected. CellStartState and
 * CellFinishState are standalone cells that carry the Start and Finish states and belong to no
 * grid.
 */
using System.Collections.Generic;
using System.Linq;
using Road3App.Model.CrossroadNs;
using System.Collections.ObjectModel;
using Road3App.Model.RoadNs;
using Road3App.Views.UserControls.EditControls.Crossroad;
using System.Windows.Input;

namespace Road3App.ViewModels
{
    class AddConnectorViewModel : ViewModelBase
    {
        private CrossRoad _cr;
        private Road _road;

        private CrossroadViewModel _crvm;
        public CrossroadViewModel CrossroadVM
        {
            get
            {
                return _crvm;
            }
            set
            {
                _crvm = value;
                RaisePropertyChanged("CrossroadVM");
            }
        }

        private ObservableCollection<Cell> _cellSeq;
        public ObservableCollection<Cell> CellSequence
        {
            get
            {
                return _cellSeq;
            }
            set
            {
                _cellSeq = value;
                RaisePropertyChanged("CellSequence");
            }
        }

        private Cell _selectedCell;
        public Cell SelectedCell
        {
            get
            {
                return _selectedCell;
            }
            set
            {
                _selectedCell = value;
                RaisePropertyChanged("SelectedCell");
            }
        }

        private Cell _CellStartState;
        public Cell CellStartState
        {
            get
            {
                return _CellStartState;
            }
            set
            {
                _CellStartState = value;
                RaisePropertyChanged("CellStartState");
            }
        }
        private Cell _CellFinishState;
        public Cell CellFinishState
        {
            get
            {
                return _CellFinishState;
            }
            set
            {
                _CellFinishState = value;
                RaisePropertyChanged("CellFinishState");
            }
        }
        private string _message;
        public string Message
        {
            get
            {
                return _message;
            }
            set
            {
                _message = value;
                RaisePropertyChanged("Message");
            }
        }
        public AddConnectorViewModel(CrossRoad cr, Road road, string message)
        {
            _cr = cr;
            _road = road;
            Message = message;
            CrossroadVM = new CrossroadViewModel(_cr, "cell");
            CellStartState = new Cell() { State = CellStates.Start };
            CellFinishState = new Cell() { State = CellStates.Finish };
            CellSequence = new ObservableCollection<Cell>();
            // Handlers attach only to the cell controls present now. When the crossroad's grid
            // changes, CrossroadVM swaps in new controls that have no handler, so clicks on those
            // controls add nothing.
            CrossroadVM.CellCollection.ToList().ForEach(c => c.MouseLeftButtonDown += new MouseButtonEventHandler(c_MouseLeftButtonDown));
        }

        void c_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Clicks from anything other than a CellUC, or from a CellUC whose DataContext is not
            // a Cell, are ignored.
            CellUC cuc = sender as CellUC;
            if (cuc == null) return;
            Cell currentCell = cuc.DataContext as Cell;
            if (currentCell == null) return;
            // The same cell can be added more than once; each click appends another entry.
            CellSequence.Add(currentCell);
        }

        public void RemoveCellFromSequence()
        {
            if (SelectedCell != null)
            {
                // Removes only the first occurrence of the selected cell, and does nothing when no
                // cell is selected.
                CellSequence.Remove(SelectedCell);
            }
        }
    }
}
