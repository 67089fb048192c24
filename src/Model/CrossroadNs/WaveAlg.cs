/*
 * Finds a path between two grid cells with a breadth-first wave. Weights spread outward from the
 * start one step per round until the finish is reached, and the path is then read back through
 * each cell's origin. The search runs on private WaveCell copies placed in a 2D array by
 * coordinates, and the result is mapped back to the caller's cells by ID. The fronts and weights
 * live in the instance, so each instance serves one call to Run.
 */
using Road3App.Model.CrossroadNs.TrafficlightNs;
using Road3App.Model.RoadNs;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;

namespace Road3App.Model.CrossroadNs
{
    public class WaveAlg
    {
        /// <summary>
        /// Copy of a grid cell that adds the wave weight and the cell the wave reached it from.
        /// </summary>
        private class WaveCell : Cell
        {
            public int Weight { get; set; }

            public WaveCell WaveOrigin { get; set; }

            public WaveCell(Cell cell)
            {
                Coords = cell.Coords;
                State = cell.State;
                ID = cell.ID;
            }
        }

        private WaveCell[,] _grid;
        private IEnumerable<Cell> _originalGrid;
        private Cell _start;
        private Cell _finish;
        private int width;
        private int height;

        private List<WaveCell> newFront = new List<WaveCell>();
        private List<WaveCell> oldFront = new List<WaveCell>();

        public WaveAlg(IEnumerable<Cell> grid, Cell start, Cell finish)
        {
            _start = start;
            _finish = finish;
            // The array size is the largest X and Y plus one, so coordinates must be non-negative.
            width = grid.Max(c => c.Coords.X) + 1;
            height = grid.Max(c => c.Coords.Y) + 1;

            _grid = new WaveCell[width, height];
            _originalGrid = grid;
            foreach (var cell in grid)
                _grid[cell.Coords.X, cell.Coords.Y] = new WaveCell(cell) { Weight = int.MaxValue };

            _grid[_start.Coords.X, _start.Coords.Y].Weight = 0;
        }

        public IEnumerable<Cell> Run()
        {
            oldFront.Add(_grid[_start.Coords.X, _start.Coords.Y]);

            while (true)
            {
                foreach (WaveCell cell in oldFront)
                {
                    CheckNeighboring(cell);
                }

                // An empty new front means the wave can spread no further, so no path exists.
                if (newFront.Count == 0)
                    return null;

                if (newFront.Contains(_grid[_finish.Coords.X, _finish.Coords.Y]))
                    break;

                oldFront.Clear();
                oldFront.AddRange(newFront);
                newFront.Clear();
            }

            return ConstructPath();
        }

        private void CheckNeighboring(WaveCell cell)
        {
            int x = cell.Coords.X;
            int y = cell.Coords.Y;
            // Neighbours are tried left, right, y−1, then y+1. Diagonal cells are never reached in
            // one step.
            int newWeight = cell.Weight + 1;
            CheckNeighbor(x - 1, y, newWeight, cell);
            CheckNeighbor(x + 1, y, newWeight, cell);
            CheckNeighbor(x, y - 1, newWeight, cell);
            CheckNeighbor(x, y + 1, newWeight, cell);
        }

        private void CheckNeighbor(int x, int y, int newWeight, WaveCell waveOrigin)
        {
            if (x < 0 || x >= width || y < 0 || y >= height)
                return;

            // A position with no cell is not passable. The finish is let in even when its state is
            // not None, so a closed target cell can still end the path.
            if (_grid[x, y] == null || _grid[x, y].State != CellStates.None && _grid[x, y].Coords != _finish.Coords)
                return;

            if (newWeight < _grid[x, y].Weight)
            {
                // The turn penalty is added only after the comparison with the stored weight has
                // passed. For example, on (0,0) to (1,0) to (1,1), the cell (1,1) differs from
                // (0,0) in both X and Y, so it gets weight 3 instead of 2.
                if (IsTurns(_grid[x, y], waveOrigin.WaveOrigin))
                    newWeight++;

                _grid[x, y].Weight = newWeight;
                _grid[x, y].WaveOrigin = waveOrigin;
                newFront.Add(_grid[x, y]);
            }
        }

        private bool IsTurns(WaveCell next, WaveCell prev)
        {
            if (prev == null)
                return false;

            // Looks two steps back, at the origin's origin, so any bend across three consecutive
            // cells counts as a turn.
            if (next.Coords.X != prev.Coords.X
                && next.Coords.Y != prev.Coords.Y)
                return true;

            else
                return false;
        }

        private List<Cell> ConstructPath()
        {
            List<WaveCell> wList = new List<WaveCell>();
            wList.Add(_grid[_finish.Coords.X, _finish.Coords.Y]);
            WaveCell wlast;
            while (true)
            {
                wlast = wList.Last();
                // Walks back from the finish until it reaches a cell whose origin is the start.
                // For example, a finish next to the start gives [finish]; the start is then
                // appended, and the reversed list is [start, finish].
                if (wlast.WaveOrigin == _grid[_start.Coords.X, _start.Coords.Y])
                    break;
                wList.Add(wlast.WaveOrigin);
            }
            wList.Add(_grid[_start.Coords.X, _start.Coords.Y]);
            wList.Reverse();
            return wList.Select(c => _originalGrid.Where(oc => oc.ID == c.ID).FirstOrDefault()).ToList();
        }
    }
}
