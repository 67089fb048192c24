/*
 * Puts vehicles onto the road it feeds. Each tick Run draws a number and, if it does not exceed
 * Intensity, builds a RoadVehicle with fixed size and limits and offers it to the road; a rejected
 * vehicle is removed from the model. The generator itself never accepts objects.
 */
using Road3App.Model.RoadNs;
using System;

namespace Road3App.Model
{
    public class VehicleGenerator : Container
    {
        private double _Intensity;
        public virtual double Intensity
        {
            get { return _Intensity; }
            set { 
                _Intensity = value; 
                RaisePropertyChanged("Intensity"); 
            }
        }

        private Vehicle GenerateVehicle()
        {
            RoadVehicle vehicle = new RoadVehicle();
            vehicle.Color = GlobalRandom.Random.Next(Int32.MaxValue);
            // With the generator as its container, the vehicle passes Road.CanTakeObj's check for
            // vehicles coming from a generator.
            vehicle.Container = this;
            vehicle.Length = 15;
            vehicle.MaxAcceleration = 2;
            vehicle.MinAcceleration = -2;
            vehicle.MaxSpeed = 20;
            Road road = NextContainer as Road;
            // MaxSpeed is set just above, so this speed is capped. Next(−10, 10) adds −10 to 9, so
            // with a speed limit of 15 the speed lies between 5 and 20.
            vehicle.CurrentSpeed = road.SpeedLimit + GlobalRandom.Random.Next(-10, 10);
            return vehicle;
        }

        public VehicleGenerator() : this(GlobalRandom.Random.NextDouble()) { }

        public VehicleGenerator(double intensity)
        {
            Intensity = intensity;
        }

        public override void Run()
        {
            Road nextContainer = NextContainer as Road;
            if (nextContainer == null)
                return;
            // Intensity acts as a per-tick probability: 0.3 spawns on about 30% of ticks, and 1 or
            // more spawns on every tick.
            if (GlobalRandom.Random.NextDouble() > Intensity)
                return;
            Vehicle vehicle = GenerateVehicle();
            if (nextContainer.CanTakeObj(vehicle))
                nextContainer.TakeObj(vehicle);
            else
                vehicle.RemoveFromModel();
        }

        public override void TakeObj(Obj obj)
        {
            throw new InvalidOperationException("VehicleGenerator can't take objects");
        }

        public override bool CanTakeObj(Obj o)
        {
            return false;
        }
    }
}
