/*
 * Integer grid coordinates, used for cell positions and as the key of a phase's state map.
 * ToString writes them as "X;Y", and the == and != operators compare both coordinates.
 */
namespace Road3App.Model
{
    public struct Point
    {
        private int _X;
        public int X
        {
            get { return _X; }
            set { _X = value; }
        }

        private int _Y;
        public int Y
        {
            get { return _Y;  }
            set { _Y = value; }
        }

        public Point(int x, int y)
        {
            _X = x;
            _Y = y;
        }

        public override string ToString()
        {
            return string.Format("{0};{1}", X, Y);
        }

        public static bool operator ==(Point a, Point b)
        {
            if (object.ReferenceEquals(a, null))
                if (object.ReferenceEquals(b, null))
                    return true;
                else
                    return false;
            else
                if (object.ReferenceEquals(b, null))
                    return false;

            // Points are equal only when both coordinates match: (2;3) equals (2;3) but not (3;2).
            if (a.X == b.X && a.Y == b.Y)
                return true;

            return false;
        }

        public static bool operator !=(Point a, Point b)
        {
            return !(a == b);
        }
    }
}
