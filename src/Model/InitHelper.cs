/*
 * Builds a DispatcherTimer, not yet started, that runs the handler on each tick; the interval is
 * in milliseconds and capped at 1000, so 1500 becomes 1000.
 */
using System;
using System.Windows.Threading;

namespace Road3App.Model
{
    public static class InitHelper
    {
        public static DispatcherTimer InitTimer(int interval, EventHandler handler)
        {
            DispatcherTimer dt = new DispatcherTimer();
            dt.Interval = new TimeSpan(0, 0, 0, 0, interval < 1000 ? interval : 1000);
            dt.Tick += handler;
            return dt;
        }
    }
}
