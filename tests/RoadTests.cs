/*
 * Tests one driving step and what a road does with a vehicle that passes its end. The cases are
 * braking behind a slower leader, changing lane, leaving the model, waiting for a busy crossroad
 * cell or a full next road, and entering from a generator.
 */
using System.Linq;
using Road3App.Model;
using Road3App.Model.CrossroadNs;
using Road3App.Model.RoadNs;
using Xunit;

namespace Road3App.Tests
{
    public class RoadTests
    {
        /// <summary>
        /// A vehicle with the generator's limits, placed on the road as Road.TakeObj places one.
        /// </summary>
        static RoadVehicle Put(Road road, int lane, int distance, int speed)
        {
            // Length 15, a speed cap of 20, and acceleration limited to the range -2..2.
            RoadVehicle v = new RoadVehicle() { Length = 15, MaxSpeed = 20, MaxAcceleration = 2, MinAcceleration = -2 };
            v.CurrentSpeed = speed;
            road.ObjCollection.Add(v);
            v.Container = road;
            v.Lane = lane;
            v.Distance = distance;
            return v;
        }

        [Fact]
        public void FollowerBrakesBehindASlowerLeader()
        {
            Road road = new Road() { Lanes = 1, Length = 1000 };
            RoadVehicle follower = Put(road, 0, 70, 15);
            Put(road, 0, 100, 5);
            Road free = new Road() { Lanes = 1, Length = 1000 };
            RoadVehicle alone = Put(free, 0, 70, 15);

            follower.Drive();
            alone.Drive();

            // The follower brakes at the floor of -2, so its speed drops from 15 to 13 and
            // Distance goes from 70 to 84, the mean of the two speeds (14) added once.
            Assert.Equal(-2, follower.CurrentAcceleration);
            Assert.Equal(13, follower.CurrentSpeed);
            Assert.Equal(84, follower.Distance);
            // With no leader, the same vehicle speeds up instead.
            Assert.True(alone.CurrentSpeed > 15);
        }

        [Fact]
        public void VehicleChangesLaneWhenThatGainsAcceleration()
        {
            Road road = new Road() { Lanes = 2, Length = 1000 };
            RoadVehicle v = Put(road, 0, 100, 15);
            Put(road, 0, 130, 0);

            v.Drive();

            // With a stopped car 30 ahead in lane 0, moving to the empty lane 1 lets the vehicle
            // accelerate.
            Assert.Equal(1, v.Lane);
            Assert.True(v.CurrentAcceleration > 0);
        }

        [Fact]
        public void VehicleAtTheEndOfARoadWithNothingAfterLeavesTheModel()
        {
            Road road = new Road() { Lanes = 1, Length = 100 };
            RoadVehicle v = Put(road, 0, 95, 10);
            Obj removed = null;
            road.ObjectRemoved += (s, e) => removed = e.Obj;

            // At 95 with speed 10 the vehicle passes the end at 100, and with no NextContainer it
            // is dropped.
            road.Run();

            Assert.Empty(road.ObjCollection);
            Assert.Same(v, removed);
            // Removal raises ObjectRemoved with the vehicle and clears its Container.
            Assert.Null(v.Container);
        }

        [Fact]
        public void VehicleRefusedByTheNextCrossroadStopsAndWaits()
        {
            Road road = new Road() { Lanes = 1, Length = 100 };
            CrossRoad cr = new CrossRoad(1, 1);
            Cell entry = cr.GetCells(0, 1).Single();
            entry.State = CellStates.Start;
            RCRConnector.AddConnections(cr, road, new[] { entry });
            road.NextContainer = cr;
            entry.Vehicle = new CrossRoadVehicle();
            RoadVehicle v = Put(road, 0, 95, 10);

            road.Run();

            Assert.Same(v, road.ObjCollection.Single());
            // The occupied entry cell refuses the vehicle, so it stops at 95 instead of moving
            // past the end.
            Assert.Equal(0, v.CurrentSpeed);
            Assert.Equal(95, v.Distance);

            // Once the cell is free the vehicle rolls up to the end again and enters.
            entry.Vehicle = null;
            // The bound of five runs keeps the test finite if the vehicle never enters.
            for (int i = 0; i < 5 && road.ObjCollection.Count > 0; i++)
                road.Run();

            Assert.Empty(road.ObjCollection);
            CrossRoadVehicle taken = cr.ObjCollection.OfType<CrossRoadVehicle>().Single();
            // On entering, it becomes a CrossRoadVehicle with the same ID and occupies the entry
            // cell.
            Assert.Equal(v.ID, taken.ID);
            Assert.Same(taken, entry.Vehicle);
        }

        [Fact]
        public void VehicleAtTheEndOfARoadPassesToTheNextRoadWhenALaneHasRoom()
        {
            Road first = new Road() { Lanes = 1, Length = 100 };
            Road second = new Road() { Lanes = 2, Length = 100 };
            first.NextContainer = second;
            RoadVehicle blocker = Put(second, 0, 20, 0);
            Put(second, 1, 25, 0);
            RoadVehicle v = Put(first, 0, 95, 10);

            // Both lanes of second hold stopped cars near their start, so v is refused and stops.
            first.Run();

            Assert.Same(v, first.ObjCollection.Single());
            Assert.Equal(0, v.CurrentSpeed);

            blocker.RemoveFromModel();
            for (int i = 0; i < 5 && first.ObjCollection.Count > 0; i++)
                first.Run();

            Assert.Empty(first.ObjCollection);
            RoadVehicle passed = second.ObjCollection.OfType<RoadVehicle>().Single(rv => rv.ID == v.ID);
            Assert.Equal(0, passed.Lane);
            Assert.Equal(passed.Length, passed.Distance);
            Assert.Equal(v.CurrentSpeed, passed.CurrentSpeed);
            // Once lane 0 is cleared, v enters it with Distance equal to its Length and its own
            // speed, which is above zero because it moved off again.
            Assert.True(passed.CurrentSpeed > 0);
        }

        [Fact]
        public void GeneratedVehicleEntersTheRoadWithTheSpeedItWasGiven()
        {
            Road road = new Road() { SpeedLimit = 20, Lanes = 2, Length = 300 };
            VehicleGenerator vg = new VehicleGenerator(1) { NextContainer = road };

            vg.Run();

            RoadVehicle v = road.ObjCollection.OfType<RoadVehicle>().Single();
            Assert.InRange(v.CurrentSpeed, 10, 20);
            // The generated vehicle starts between half and all of the limit of 20, with Distance
            // equal to Length.
            Assert.Equal(v.Length, v.Distance);
        }
    }
}
