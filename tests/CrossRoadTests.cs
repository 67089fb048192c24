/*
 * Checks the crossroad model as the editor drives it: grid creation, clicking cells and lights
 * through their states, adding lights and phases, and switching phases. Further tests run WaveAlg
 * across a 5x5 grid, round walls and gaps and into a dead end. The last test checks that
 * connecting a road a second time replaces its lane links.
 */
using System.Collections.Generic;
using System.Linq;
using Road3App.Model;
using Road3App.Model.CrossroadNs;
using Road3App.Model.CrossroadNs.TrafficlightNs;
using Road3App.Model.RoadNs;
using Xunit;

namespace Road3App.Tests
{
    public class CrossRoadTests
    {
        [Fact]
        public void WizardBuildsGridStatesLightsAndPhases()
        {
            CrossRoad cr = new CrossRoad();
            cr.CreateGrid(3, 2);
            // 20 = (3 + 2) * (2 + 2): the 3x2 interior plus a one-cell ring, so Coords run 0..4 by
            // 0..3 and the last cell is (4,3).
            Assert.Equal(20, cr.Grid.Count);
            Assert.Equal(3, cr.width);
            Assert.Equal(2, cr.height);
            Assert.All(cr.Grid, c => Assert.Equal(CellStates.None, c.State));
            Assert.Equal(new Point(4, 3), cr.Grid.Last().Coords);

            // Each click on a cell steps its state round.
            Cell west = cr.GetCells(0, 1).Single();
            Cell north = cr.GetCells(2, 0).Single();
            var seen = new List<CellStates>();
            for (int i = 0; i < 4; i++)
            {
                Cell.SwitchState(west);
                seen.Add(west.State);
            }
            // Four clicks from None go Start, Finish, Inaccessible and back to None.
            Assert.Equal(new List<CellStates> { CellStates.Start, CellStates.Finish, CellStates.Inaccessible, CellStates.None }, seen);
            Cell.SwitchState(west);
            Cell.SwitchState(north);

            cr.CreateTrafficLights();
            // Only the two Start cells get a light; all other cells are None.
            Assert.Equal(new[] { west, north }, cr.Grid.Where(c => c.TrafficLight != null));

            // Clicking a light in the phase editor steps it round.
            var lights = new List<TrafficLightStates>();
            for (int i = 0; i < 4; i++)
            {
                TrafficLight.SwitchState(west.TrafficLight);
                lights.Add(west.TrafficLight.State);
            }
            // A new light starts Red, and four clicks bring it back to Red without passing
            // YellowBlinking.
            Assert.Equal(new List<TrafficLightStates> { TrafficLightStates.RedYellow, TrafficLightStates.Yellow, TrafficLightStates.Green, TrafficLightStates.Red }, lights);

            Phase first = new Phase() { Length = 2 };
            first.AddState(west.Coords, TrafficLightStates.Green);
            first.AddState(north.Coords, TrafficLightStates.Red);
            Phase second = new Phase() { Length = 1 };
            second.AddState(west.Coords, TrafficLightStates.Red);
            second.AddState(north.Coords, TrafficLightStates.Green);
            cr.PhaseCollection.Add(first);
            cr.PhaseCollection.Add(second);

            // As the main window does when the wizard ends with OK.
            cr.SwitchPhase();
            // With no current phase, SwitchPhase takes the first one, and UpdateTrafficLightStates
            // applies its states to the lights.
            cr.UpdateTrafficLightStates();
            Assert.Same(first, cr.CurrentPhase);
            Assert.Equal(TrafficLightStates.Green, west.TrafficLight.State);
            Assert.Equal(TrafficLightStates.Red, north.TrafficLight.State);

            cr.SwitchPhase();
            // first has Length 2, so both the call that took it and this one stay on it.
            Assert.Same(first, cr.CurrentPhase);
            cr.SwitchPhase();
            Assert.Same(second, cr.CurrentPhase);
            // Moving to a new phase sets the lights without a call to UpdateTrafficLightStates.
            Assert.Equal(TrafficLightStates.Red, west.TrafficLight.State);
            Assert.Equal(TrafficLightStates.Green, north.TrafficLight.State);
            cr.SwitchPhase();
            // second has Length 1, so the very next call wraps back to first.
            Assert.Same(first, cr.CurrentPhase);
            Assert.Equal(TrafficLightStates.Green, west.TrafficLight.State);

            // A run with no phase taken yet sets the lights from the first phase.
            cr.CurrentPhase = null;
            west.TrafficLight.State = TrafficLightStates.Red;
            // Run with no current phase takes the first phase and overwrites the Red set by hand.
            cr.Run();
            Assert.Equal(TrafficLightStates.Green, west.TrafficLight.State);
        }

        static CrossRoad Grid5x5()
        {
            // A 5x5 grid; start and finish sit midway along the left and right ring edges.
            CrossRoad cr = new CrossRoad(3, 3);
            cr.GetCells(0, 2).Single().State = CellStates.Start;
            cr.GetCells(4, 2).Single().State = CellStates.Finish;
            return cr;
        }

        static List<Cell> Route(CrossRoad cr)
        {
            // Run yields the path with both end cells included, or null when no path exists.
            IEnumerable<Cell> path = new WaveAlg(cr.Grid, cr.GetCells(0, 2).Single(), cr.GetCells(4, 2).Single()).Run();
            return path == null ? null : path.ToList();
        }

        [Fact]
        public void WaveFindsTheStraightPathAsTheGridsOwnCells()
        {
            CrossRoad cr = Grid5x5();
            // Equal compares cell references, so the path must hold the grid's own cells in order.
            Assert.Equal(cr.GetCells(0, 2, 1, 2, 2, 2, 3, 2, 4, 2), Route(cr));
        }

        [Fact]
        public void WaveGoesRoundInaccessibleCells()
        {
            CrossRoad cr = Grid5x5();
            // This wall leaves only the ring cells (2,0) and (2,4) open in column 2.
            cr.SetCellStates(CellStates.Inaccessible, cr.GetCells(2, 1, 2, 2, 2, 3));

            List<Cell> path = Route(cr);

            Assert.Same(cr.GetCells(0, 2).Single(), path.First());
            Assert.Same(cr.GetCells(4, 2).Single(), path.Last());
            Assert.All(path.Skip(1).Take(path.Count - 2), c => Assert.Equal(CellStates.None, c.State));
            // Each step changes one coordinate by one, so there are no diagonal moves and no
            // jumps.
            for (int i = 1; i < path.Count; i++)
                Assert.Equal(1, System.Math.Abs(path[i].Coords.X - path[i - 1].Coords.X) + System.Math.Abs(path[i].Coords.Y - path[i - 1].Coords.Y));

            // A position with no cell at all is gone round as well.
            cr = Grid5x5();
            cr.Grid.Remove(cr.GetCells(2, 2).Single());
            // The missing cell at (2,2) must be gone round, just as a wall is.
            Assert.Same(cr.GetCells(4, 2).Single(), Route(cr).Last());
        }

        [Fact]
        public void WaveReturnsNullWhenTheFinishCannotBeReached()
        {
            CrossRoad cr = Grid5x5();
            // Walling all of column 2, ring included, cuts the start off from the finish.
            cr.SetCellStates(CellStates.Inaccessible, cr.GetCells(2, 0, 2, 1, 2, 2, 2, 3, 2, 4));
            Assert.Null(Route(cr));
        }

        [Fact]
        public void ConnectingARoadAgainReplacesItsLaneLinks()
        {
            CrossRoad cr = new CrossRoad(3, 3);
            Road road = new Road() { Lanes = 2 };
            RCRConnector.AddConnections(cr, road, cr.GetCells(0, 1, 0, 2));
            RCRConnector.AddConnections(cr, road, cr.GetCells(0, 3, 0, 2));

            Assert.Equal(2, cr.RCRConnector.Connections.Count);
            Assert.Same(cr.GetCells(0, 3).Single(), cr.RCRConnector[road, 0].Cell);
            Assert.Equal(1, cr.RCRConnector[cr.GetCells(0, 2).Single()].Lane);
            // Cells map to lanes in the order given, so the second call puts lane 0 at (0,3) and
            // keeps (0,2) as lane 1; it replaces the old links, leaving two connections and (0,1)
            // unlinked.
            Assert.Null(cr.RCRConnector[cr.GetCells(0, 1).Single()]);
        }
    }
}
