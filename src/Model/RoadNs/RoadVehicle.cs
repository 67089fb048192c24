/*
 * Moves one vehicle along a road, one tick at a time. Drive gets an acceleration for the current
 * lane from GetAcceleration, which follows the form of the Intelligent Driver Model, and compares
 * it with the neighbouring lanes that CanChangeLane finds open. It then either hands the vehicle
 * on at the road end or advances its Distance and speed. Distance is the front of the vehicle
 * measured from the road start, and the rear is at Distance minus Length. The containing Road must
 * hold only RoadVehicle objects, because Cast throws otherwise.
 */
using System;
using System.Linq;

namespace Road3App.Model.RoadNs
{
    public class RoadVehicle : Vehicle
    {
        private int _Lane;
        /// <summary>
        /// Полоса движения
        /// </summary>
        public virtual int Lane
        {
            get { return _Lane; }
            set
            {
                _Lane = value;
                RaisePropertyChanged("Lane");
            }
        }

        private int _Distance;
        public virtual int Distance
        {
            get { return _Distance; }
            set
            {
                _Distance = value;
                RaisePropertyChanged("Distance");
            }
        }

        private int _CurrentSpeed;
        public virtual int CurrentSpeed
        {
            get { return _CurrentSpeed; }
            set
            {
                // Clamps to the range 0 to MaxSpeed, so MaxSpeed must be set before a speed is
                // assigned. With MaxSpeed 20, a value of 27 becomes 20 and −3 becomes 0.
                if (value > 0)
                    _CurrentSpeed = Math.Min(value, MaxSpeed);
                else
                    _CurrentSpeed = 0;
                RaisePropertyChanged("CurrentSpeed");
            }
        }

        private int _DesiredSpeed;
        public int DesiredSpeed
        {
            get { return _DesiredSpeed; }
            set { 
                _DesiredSpeed = value; 
                RaisePropertyChanged("DesiredSpeed"); 
            }
        }

        private int _CurrentAcceleration;
        public virtual int CurrentAcceleration
        {
            get { return _CurrentAcceleration; }
            set
            {
                // Clamps to the range MinAcceleration to MaxAcceleration; with the generator's −2
                // and 2, a value of 5 is stored as 2.
                if (value > MaxAcceleration)
                    _CurrentAcceleration = MaxAcceleration;
                else if (value < MinAcceleration)
                    _CurrentAcceleration = MinAcceleration;
                else
                    _CurrentAcceleration = value;
                RaisePropertyChanged("CurrentAcceleration");
            }
        }

        private int GetAcceleration(int lane)
        {
            double res;

            // The leader is the nearest vehicle in the given lane whose rear is ahead of this
            // vehicle's front. With a positive Length, a vehicle never counts as its own leader.
            var front =  (this.Container as Road).ObjCollection
                .Cast<RoadVehicle>()
                .Where(veh => veh.Lane == lane)
                .Where(veh => (veh.Distance - veh.Length) > this.Distance)
                .OrderBy(veh => veh.Distance).FirstOrDefault();

            double maxAcceleration = this.MaxAcceleration;
            double minAcceleration = Math.Abs(this.MinAcceleration);
            double currentSpeed = this.CurrentSpeed;
            // DesiredSpeed is reset to 20 on every call and lowered to 10 within 100 units of the
            // road end. It is also written when neighbouring lanes are checked.
            this.DesiredSpeed = 20;
            double desiredSpeed = this.DesiredSpeed;

            int raceLenEnd = (this.Container as Road).Length - this.Distance;
            if( raceLenEnd < 100 )
            {
                this.DesiredSpeed = 10;
                desiredSpeed = this.DesiredSpeed;
            }

            double powDelay = 4;
            double safetyDistant = 2;
            double safetyTime = 2;

            if( front != null )
            {
                double distance = front.Distance - front.Length - this.Distance;
                double deltaV = this.CurrentSpeed - front.CurrentSpeed;
                // e is the wanted gap: 2 units, plus two ticks of travel, plus a term that grows
                // when closing on the leader. minAcceleration is the magnitude of MinAcceleration,
                // so the square root stays real.
                double e = safetyDistant + currentSpeed * safetyTime + currentSpeed * deltaV / (2 * Math.Sqrt(maxAcceleration * minAcceleration));

                // Example: speed 10, desired speed 20, a leader at the same speed with a 44-unit
                // gap, and maximum acceleration 2 give e = 22 and res = 2 × (1 − 0.0625 − 0.25) =
                // 1.375, floored to 1.
                res = maxAcceleration * (1 - Math.Pow(currentSpeed / desiredSpeed, powDelay) - Math.Pow(e / distance, 2));
            }
            else
            {
                res = maxAcceleration * (1 - Math.Pow(currentSpeed / desiredSpeed, powDelay));
            }

            return (int)Math.Floor(res);
        }

        public override void Drive()
        {
            int acceleration = GetAcceleration(Lane);
            // Lanes are compared only when the vehicle cannot already accelerate at its maximum
            // and is moving faster than 10. Lane 0 has no left neighbour, and Lanes−1 has no right
            // one.
            if (acceleration < MaxAcceleration && CurrentSpeed > 10)
            {
                // Int32.MinValue marks a lane that is closed or absent, so it can never beat the
                // current lane's value.
                int accFromLeftLane = Int32.MinValue;
                int accFromRightLane = Int32.MinValue;

                bool canChangeLeft, canChangeRight;
                
                if(Lane == 0)
                    canChangeLeft = false;
                else
                {
                    canChangeLeft = this.CanChangeLane(Lane - 1);
                    if(canChangeLeft)
                        accFromLeftLane = GetAcceleration(Lane - 1);
                }



                if( Lane == (this.Container as Road).Lanes - 1 )
                    canChangeRight = false;
                else
                {
                    canChangeRight = this.CanChangeLane(Lane + 1);
                    if(canChangeRight)
                        accFromRightLane = GetAcceleration(Lane + 1);
                }




                // The left lane wins when it is strictly better; the right lane is used only when
                // the left one is not.
                if( accFromLeftLane > acceleration )
                {
                    Lane -= 1;
                    CurrentAcceleration = accFromLeftLane;
                }
                else if( accFromRightLane > acceleration )
                {
                    Lane += 1;
                    CurrentAcceleration = accFromRightLane;
                }
                else
                {               
                    CurrentAcceleration = acceleration;
                }
            }
            else
            {                
                CurrentAcceleration = acceleration;
            }

            int raceLenEnd = (this.Container as Road).Length - this.Distance;

            // When this tick's travel would reach the road end the vehicle leaves: removed if
            // nothing follows, handed on if accepted, otherwise stopped.
            if (CurrentSpeed >= raceLenEnd)
            {
                Container nextContainer = (this.Container as Road).NextContainer;
                if (nextContainer == null)
                {
                    this.RemoveFromModel();
                    return;
                }

                if (nextContainer.CanTakeObj(this))
                {
                    nextContainer.TakeObj(this);
                    return;
                }
                CurrentAcceleration = 0;
                CurrentSpeed = 0;
            }
            // Travel uses the speed before this tick's update plus half the acceleration in
            // integer division. Speed 10 with acceleration 2 moves 11 units and leaves speed 12,
            // while an acceleration of 1 adds nothing to this tick's travel.
            this.Distance += CurrentSpeed + (CurrentAcceleration / 2);
            CurrentSpeed += CurrentAcceleration;
        }

        /// <summary>
        /// Throws unless the container is a Road and the lane lies between 0 and Lanes−1.
        /// </summary>
        private bool CanChangeLane(int lane)
        {
            var road = this.Container as Road;
            if (road == null)
                throw new Exception("vehicle's container is null");
            if (lane < 0 || lane >= road.Lanes)
                throw new ArgumentException("incorrect lane", "lane");
            var veh_in_lane = (this.Container as Road).ObjCollection
                .Cast<RoadVehicle>()
                .Where(veh => veh.Lane == lane);
            // front is the nearest vehicle in the target lane level with or ahead of this front;
            // back is the nearest one behind it.
            var front = veh_in_lane.Where(veh => veh.Distance >= this.Distance)
                .OrderBy(veh => veh.Distance)
                .FirstOrDefault();
            var back = veh_in_lane.Where(veh => veh.Distance < this.Distance)
                .OrderByDescending(veh => veh.Distance)
                .FirstOrDefault();

            // A change is allowed when the front car's rear lies beyond this front plus this
            // speed, and the back car's front plus its speed stays behind this rear; a missing car
            // counts as no obstacle. Example: at Distance 100, Length 15 and speed 10, a front car
            // at 130 with length 15 (rear 115, beyond 110) and a back car at 70 with speed 12
            // (reaching 82, behind 85) allow the change.
            if (front == null)
            {
                if (back == null)
                {
                    return true;
                }
                else
                {
                    if(back.Distance + back.CurrentSpeed < this.Distance - this.Length)
                        return true;
                    else
                        return false;
                }
            }
            else
            {
                if (back == null)
                {
                    if (front.Distance - front.Length > this.Distance + this.CurrentSpeed)
                        return true;
                    else
                        return false;
                }
                else
                {
                    if (front.Distance - front.Length > this.Distance + this.CurrentSpeed)
                        if (back.Distance + back.CurrentSpeed < this.Distance - this.Length)
                            return true;
                    return false;
                }
            }
            
        }


        public RoadVehicle() : base()
        {
            
        }

        public RoadVehicle(Vehicle vehicle) : base(vehicle)
        {
            
        }
    }
}
