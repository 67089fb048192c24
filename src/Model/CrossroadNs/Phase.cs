/*
 * Describes one traffic-light phase: its length in ticks, its index and the light state it sets at
 * each grid coordinate. Every AddState overload ends in the dictionary indexer, so a later state
 * for the same coordinates replaces the earlier one instead of failing.
 */
using Road3App.Model.CrossroadNs.TrafficlightNs;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Road3App.Model.CrossroadNs
{
    public class Phase : BaseObj
    {
        private int _Length;
        /// <summary>
        /// Длительность фазы в тиках
        /// </summary>
        public virtual int Length
        {
            get { return _Length; }
            set { 
                _Length = value;
                RaisePropertyChanged("Length"); 
            }
        }

        private int _Index;
        /// <summary>
        /// Номер фазы
        /// </summary>
        public virtual int Index
        {
            get { return _Index; }
            set { 
                _Index = value; 
                RaisePropertyChanged("Index"); 
            }
        }

        private Dictionary<Point, TrafficLightStates> _States;
        public Dictionary<Point, TrafficLightStates> States
        {
            get { return _States; }
            set { 
                _States = value; 
                RaisePropertyChanged("States"); 
            }
        }

        public Phase() : base()
        {
            // The map starts empty so the AddState methods can write to it at once; assigning
            // States replaces the whole map.
            States = new Dictionary<Point, TrafficLightStates>();
        }

        public void AddState(Point point, TrafficLightStates state)
        {
            States[point] = state;
        }

        public void AddState(int x, int y, TrafficLightStates state)
        {
            Point point = new Point(x, y);
            AddState(point, state);
        }

        public void AddStates(TrafficLightStates state, IEnumerable<Cell> cells)
        {
            // Gives every cell in the sequence the same state, keyed by the cell's Coords.
            cells.ToList().ForEach(c => AddState(c.Coords, state));
        }

    }
}
