/*
 * A road segment that holds vehicles and moves each one every tick through Drive. Entry is decided
 * by CanTakeObj and carried out by TakeObj, which builds a new RoadVehicle from the arriving
 * vehicle, places its front one vehicle length past the start, announces it and removes the old
 * object from the model. CheckLane judges lane room by a 30-unit gap behind the entry.
 */
using Road3App.Model.CrossroadNs;
using System;
using System.Linq;

namespace Road3App.Model.RoadNs
{
    public class Road : Container
    {
        private int _Length;
        public virtual int Length
        {
            get { return _Length; }
            set { 
                _Length = value; 
                RaisePropertyChanged("Length"); 
            }
        }

        private int _Lanes;
        /// <summary>
        /// Количество полос
        /// </summary>
        public virtual int Lanes
        {
            get { return _Lanes; }
            set
            {
                _Lanes = value;
                RaisePropertyChanged("Lanes");
            }
        }

        private int _SpeedLimit;
        public virtual int SpeedLimit
        {
            get { return _SpeedLimit; }
            set { 
                _SpeedLimit = value; 
                RaisePropertyChanged("SpeedLimit"); 
            }
        }

        public override void Run()
        {
            // ToList takes a snapshot first, so the loop walks a fixed list even if vehicles leave
            // the collection while they drive.
            this.ObjCollection
                .OfType<Vehicle>()
                .ToList()
                .ForEach(v => v.Drive());
        }

        /// <summary>
        /// A vehicle from a crossroad keeps the lane its exit cell is linked to and starts at speed
        /// 5; other vehicles take the first lane with room and keep their speed.
        /// </summary>
        public override void TakeObj(Obj obj)
        {
            var v = obj as CrossRoadVehicle;
            if (v != null)
            {
                var road = v.Container as CrossRoad;
                // The exit cell must be linked in the crossroad's connector, because the lane
                // number is read from the record found here.
                var rv = road.RCRConnector[v.CurrentCell];
                RoadVehicle vehicle = new RoadVehicle(v);
                ObjCollection.Add(vehicle);
                vehicle.Container = this;
                vehicle.Lane = rv.Lane;
                vehicle.CurrentSpeed = 5;
                // Distance is the position of the vehicle's front, so setting it to Length puts
                // the rear exactly at the road start.
                vehicle.Distance = vehicle.Length;
                RaiseObjectAdded(vehicle);
                v.RemoveFromModel();
            }
            else
            {
                var u = obj as RoadVehicle;
                RoadVehicle vehicle = new RoadVehicle(u);
                // CurrentSpeed belongs to RoadVehicle, so it is carried over here explicitly.
                vehicle.CurrentSpeed = u.CurrentSpeed;

                // Lanes are tried from 0 upward, and the first one with room is taken.
                for (int i = 0; i < Lanes; i++)
                    if (CheckLane(i))
                    {
                        vehicle.Lane = i;
                        break;
                    }

                ObjCollection.Add(vehicle);
                vehicle.Container = this;
                vehicle.Distance = vehicle.Length;
                RaiseObjectAdded(vehicle);
                u.RemoveFromModel();
            }
        }

        /// <summary>
        /// Crossroad vehicles need room in their linked lane; vehicles from a generator or another
        /// road need room in any lane; anything else is refused.
        /// </summary>
        public override bool CanTakeObj(Obj obj)
        {
            if (obj is CrossRoadVehicle)
            {
                var vehicle = obj as CrossRoadVehicle;
                CrossRoad cr = vehicle.Container as CrossRoad;
                var rv = cr.RCRConnector[vehicle.CurrentCell];
                if (CheckLane(rv.Lane))
                    return true;
            }
            else if ((obj as Vehicle).Container is VehicleGenerator || (obj as Vehicle).Container is Road)
            {
                for (int i = 0; i < Lanes; i++)
                    if (CheckLane(i))
                        return true;
            }
            return false;
        }

        private bool CheckLane(int lane)
        {
            int gap = 30;
            // A lane is free only if no vehicle in it has its rear within 30 of the start. A
            // vehicle of length 15 at Distance 40 has its rear at 25 and blocks the lane; at
            // Distance 46 its rear is at 31 and the lane is free.
            return ObjCollection.OfType<RoadVehicle>()
                    .Where(rv => rv.Lane == lane)
                    .Where(rv => (rv.Distance - rv.Length) <= gap)
                    .Count() == 0;
        }
    }
}
