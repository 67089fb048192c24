/*
 * Runs RoadNetwork end to end on the WPF dispatcher. A generator feeds a road into a one-cell
 * crossroad whose entry light has a red and a green phase, and a second road leads out. The
 * network only advances while the dispatcher runs, so the tests pump a nested frame until a
 * condition holds or a time limit passes. The last test checks that adding and removing parts
 * keeps the lists and events in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using Road3App.Model;
using Road3App.Model.CrossroadNs;
using Road3App.Model.CrossroadNs.TrafficlightNs;
using Road3App.Model.RoadNs;
using Xunit;

namespace Road3App.Tests
{
    public class SimulationTests
    {
        /// <summary>
        /// A 1x1 crossroad as the wizard and Connect mode build it: entry on the left with a light
        /// that starts red, exit on the right, the first road leading in and the second leading out.
        /// </summary>
        static CrossRoad BuildCrossRoad(Road into, Road outOf)
        {
            CrossRoad cr = new CrossRoad(1, 1);
            Cell entry = cr.GetCells(0, 1).Single();
            Cell exit = cr.GetCells(2, 1).Single();
            // From None, one click makes the entry (0,1) a Start cell and two clicks make the exit
            // (2,1) a Finish cell.
            Cell.SwitchState(entry);
            Cell.SwitchState(exit);
            Cell.SwitchState(exit);
            cr.CreateTrafficLights();
            Phase red = new Phase() { Length = 15 };
            red.AddStates(TrafficLightStates.Red, new[] { entry });
            Phase green = new Phase() { Length = 5 };
            green.AddStates(TrafficLightStates.Green, new[] { entry });
            cr.PhaseCollection.Add(red);
            cr.PhaseCollection.Add(green);
            // SwitchPhase and UpdateTrafficLightStates take the red phase first, so the entry
            // light starts red.
            cr.SwitchPhase();
            cr.UpdateTrafficLightStates();

            into.NextContainer = cr;
            RCRConnector.AddConnections(cr, into, new[] { entry });
            // outOf gets no NextContainer, so vehicles that reach its end leave the model.
            RCRConnector.AddConnections(cr, outOf, new[] { exit });
            return cr;
        }

        [Fact]
        public void StartedNetworkMovesVehiclesAcrossTheCrossroadOnGreenOnly()
        {
            RoadNetwork network = new RoadNetwork(20);
            Road into = new Road() { Lanes = 1, Length = 100, SpeedLimit = 20 };
            Road outOf = new Road() { Lanes = 1, Length = 100, SpeedLimit = 20 };
            VehicleGenerator vg = new VehicleGenerator(1) { NextContainer = into };
            CrossRoad cr = BuildCrossRoad(into, outOf);
            Cell entry = cr.GetCells(0, 1).Single();

            var lightsOnLeaving = new List<TrafficLightStates>();
            // Records the entry light each time the entry cell's Vehicle is cleared, that is, each
            // time a vehicle leaves the cell.
            entry.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == "Vehicle" && entry.Vehicle == null)
                    lightsOnLeaving.Add(entry.TrafficLight.State);
            };
            int crossed = 0;
            // Each vehicle that arrives on outOf counts as crossed.
            outOf.ObjectAdded += (s, e) => crossed++;

            network.AddRoad(into);
            network.AddRoad(outOf);
            network.AddCrossRoad(cr);
            network.AddVehGen(vg);
            network.Start();
            // Pumps the dispatcher so the timers fire, for at most 30 seconds of wall time.
            RunDispatcherUntil(() => crossed >= 3, TimeSpan.FromSeconds(30));
            network.Stop();

            Assert.True(crossed >= 3, "vehicles crossed: " + crossed);
            // Without this check, Assert.All would pass on an empty list even if no vehicle ever
            // left the cell.
            Assert.NotEmpty(lightsOnLeaving);
            // Every vehicle left the entry cell while its light was Green, so none crossed on red.
            Assert.All(lightsOnLeaving, l => Assert.Equal(TrafficLightStates.Green, l));
        }

        [Fact]
        public void NetworkBuiltWithThreeIntervalsRunsOnItsTimer()
        {
            RoadNetwork network = new RoadNetwork(20, 20, 20);
            Road road = new Road() { Lanes = 1, Length = 100, SpeedLimit = 20 };
            int added = 0;
            road.ObjectAdded += (s, e) => added++;
            network.AddRoad(road);
            network.AddVehGen(new VehicleGenerator(1) { NextContainer = road });
            network.Start();
            // Allows ten seconds for the generator to put a vehicle on the road.
            RunDispatcherUntil(() => added > 0, TimeSpan.FromSeconds(10));
            network.Stop();
            Assert.True(added > 0);
        }

        static void RunDispatcherUntil(Func<bool> done, TimeSpan limit)
        {
            // A nested frame keeps the test thread dispatching timer ticks, and PushFrame returns
            // only once Continue is set to false.
            DispatcherFrame frame = new DispatcherFrame();
            DateTime end = DateTime.Now + limit;
            DispatcherTimer check = new DispatcherTimer() { Interval = TimeSpan.FromMilliseconds(20) };
            check.Tick += (s, e) =>
            {
                // The frame ends on success or timeout alike and a timeout does not fail here;
                // callers assert the condition afterwards.
                if (done() || DateTime.Now > end)
                {
                    check.Stop();
                    frame.Continue = false;
                }
            };
            check.Start();
            Dispatcher.PushFrame(frame);
        }

        [Fact]
        public void NetworkListsPartsAndTellsOfAddingAndRemoving()
        {
            RoadNetwork network = new RoadNetwork();
            var added = new List<Container>();
            var removed = new List<Container>();
            network.ContainerAdded += (s, e) =>
            {
                // Listeners already see the part in its list.
                Assert.True(network.RoadCollection.Contains(e.Container) || network.CRCollection.Contains(e.Container)
                    || network.VGCollection.Contains(e.Container));
                added.Add(e.Container);
            };
            network.ContainerRemoved += (s, e) => removed.Add(e.Container);
            Road road = new Road();
            CrossRoad cr = new CrossRoad();
            VehicleGenerator vg = new VehicleGenerator();

            network.AddRoad(road);
            network.AddCrossRoad(cr);
            network.AddVehGen(vg);
            // Each event fires once per part, in the order the parts were added.
            Assert.Equal(new Container[] { road, cr, vg }, added);

            network.RemoveRoad(road);
            network.RemoveCrossRoad(cr);
            network.RemoveVehGen(vg);
            Assert.Equal(new Container[] { road, cr, vg }, removed);
            Assert.Empty(network.RoadCollection);
            Assert.Empty(network.CRCollection);
            // Removing the parts empties all three lists.
            Assert.Empty(network.VGCollection);
        }
    }
}
