/*
 * Edits the traffic-light phases of a crossroad. The phase list is the crossroad's own
 * PhaseCollection, so every add, insert and remove here changes the crossroad directly. Choosing a
 * phase through SelectedPhase copies its stored states onto the crossroad's lights via LoadStates.
 * SaveStates goes the other way, recording each light's current state into the selected phase;
 * when nothing is selected it selects the first phase, creating one first if there are none.
 */
using Road3App.Model.CrossroadNs;
using Road3App.Model.CrossroadNs.TrafficlightNs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace Road3App.ViewModels
{
    public class EditCrossRoadPhasesViewModel : ViewModelBase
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

        public ObservableCollection<Phase> PhaseCollection
        {
            get { return _cr.PhaseCollection; }
            set
            {
                _cr.PhaseCollection = value;
                RaisePropertyChanged("PhaseCollection");
            }
        }

        private Phase _selectedPhase;
        public Phase SelectedPhase
        {
            get
            {
                return _selectedPhase;
            }
            set
            {
                _selectedPhase = value;
                RaisePropertyChanged("SelectedPhase");
                // Runs after the change notice, so picking a phase at once shows its states on the
                // lights; setting null leaves the lights as they are.
                LoadStates();
            }
        }

        public EditCrossRoadPhasesViewModel(CrossRoad cr)
        {
            _cr = cr;
            CrossroadVM = new CrossroadViewModel(_cr, "trafficlight");
        }

        public void LoadStates()
        {
            if (SelectedPhase == null) return;
            // Each light is looked up by its cell's Coords in the phase's States.
            _cr.Grid.Where(c => c.TrafficLight != null).ToList().
                ForEach(c => c.TrafficLight.State = SelectedPhase.States[c.Coords]);
        }

        public void SaveStates()
        {
            if (SelectedPhase == null)
            {
                if (PhaseCollection.Count == 0) AddPhase();
                // The field is set, not SelectedPhase, whose LoadStates would overwrite the lights
                // with the phase's stored states before they are read back.
                _selectedPhase = PhaseCollection.First();
                RaisePropertyChanged("SelectedPhase");
            }
            // Each light's current state is stored under its cell's coordinates.
            _cr.Grid.Where(c => c.TrafficLight != null).ToList().
                    ForEach(c => SelectedPhase.AddState(c.Coords, c.TrafficLight.State));
        }

        public void AddPhase()
        {
            // A new phase has Length 20, and every light on the grid starts Red.
            Phase newPhase = new Phase() { Length = 20 };
            newPhase.AddStates(TrafficLightStates.Red,
                _cr.Grid.Where((c) => c.TrafficLight != null));
            PhaseCollection.Add(newPhase);
        }
        public void InsertPhase()
        {
            if (SelectedPhase == null)
            {
                AddPhase();
                return;
            }
            int index = PhaseCollection.IndexOf(SelectedPhase);
            // IndexOf gives -1 when the selected phase is not in the collection; then, as with no
            // selection, the new phase is appended instead.
            if (index < 0)
            {
                AddPhase();
                return;
            }
            Phase newPhase = new Phase() { Length = 20 };
            
            newPhase.AddStates(TrafficLightStates.Red, 
                _cr.Grid.Where((c) => c.TrafficLight != null));
            // The new phase is placed right after the selected one: a selection at index 2 gives
            // the new phase index 3.
            PhaseCollection.Insert(index + 1, newPhase);
        }

        public void RemovePhase()
        {
            if (SelectedPhase == null) return;
            PhaseCollection.Remove(SelectedPhase);
        }
    }
}
