/*
 * Keeps the roads, crossroads and vehicle generators in three lists and advances them all from one
 * dispatcher timer. Start and Stop switch that timer, and each tick calls Run. The Add and Remove
 * methods change a list and then raise the matching container event, which is declared in the
 * observer part of this partial class.
 */
using System.Collections.Generic;
using System.Windows.Threading;
using Road3App.Model.CrossroadNs;
using Road3App.Model.RoadNs;

namespace Road3App.Model
{
    public partial class RoadNetwork
    {
        DispatcherTimer _timer;
        DispatcherTimer _timerRoads;
        DispatcherTimer _timerVGs;
        DispatcherTimer _timerCRs;
        List<CrossRoad> _CRCollection;
        public List<CrossRoad> CRCollection
        {
            get { return _CRCollection; }
            set
            {
                _CRCollection = value;
            }
        }
        List<Road> _RoadCollection;
        public List<Road> RoadCollection
        {
            get { return _RoadCollection; }
            set
            {
                _RoadCollection = value;
            }
        }
        List<VehicleGenerator> _VGCollection;
        public List<VehicleGenerator> VGCollection
        {
            get { return _VGCollection; }
            set
            {
                _VGCollection = value;
            }
        }

        /// <summary>
        /// With no argument, every part ticks every 100 ms.
        /// </summary>
        public RoadNetwork() : this(100) { }
        /// <summary>
        /// One interval is passed for all three parts; values above 1000 ms are cut to 1000 by
        /// InitHelper.
        /// </summary>
        public RoadNetwork(int interval) : this(interval, interval, interval) { }
        /// <summary>
        /// Every part runs on the single shared timer, which ticks at the road interval; the other
        /// two intervals are not used.
        /// </summary>
        public RoadNetwork(int roadInterval, int CRInterval, int VGInterval)
        {
            _timer = InitHelper.InitTimer(roadInterval, (s, ea) => Run());
            CRCollection = new List<CrossRoad>();
            RoadCollection = new List<Road>();
            VGCollection = new List<VehicleGenerator>();
        }

        /// <summary>
        /// Runs on the dispatcher thread, so ticks never overlap. Roads step first, so crossroads
        /// and then generators act on the road state left by this same tick.
        /// </summary>
        private void Run()
        {
            RoadCollection.ForEach(r => r.Run());
            CRCollection.ForEach(cr => cr.Run());
            VGCollection.ForEach(vg => vg.Run());
        }
        public void Start()
        {
            _timer.Start();
        }
        public void Stop()
        {
            _timer.Stop();
        }
        /// <summary>
        /// The item is already in its list when listeners hear of it, so a handler that reads the
        /// collection finds it.
        /// </summary>
        public void AddRoad(Road road)
        {
            RoadCollection.Add(road);
            RaiseContainerAdded(road);
        }
        public void AddCrossRoad(CrossRoad cr)
        {
            CRCollection.Add(cr);
            RaiseContainerAdded(cr);
        }
        public void AddVehGen(VehicleGenerator vg)
        {
            VGCollection.Add(vg);
            RaiseContainerAdded(vg);
        }
        /// <summary>
        /// List.Remove drops only the first match and does nothing when the item is absent, but the
        /// removed event is raised either way.
        /// </summary>
        public void RemoveRoad(Road road)
        {
            RoadCollection.Remove(road);
            RaiseContainerRemoved(road);
        }
        public void RemoveCrossRoad(CrossRoad cr)
        {
            CRCollection.Remove(cr);
            RaiseContainerRemoved(cr);
        }
        public void RemoveVehGen(VehicleGenerator vg)
        {
            VGCollection.Remove(vg);
            RaiseContainerRemoved(vg);
        }
    }
}
