using System;
using System.Drawing;

namespace Manager.Util
{
    public static class MMath
    {
        /// <summary>
        /// current as a percentage of total, e.g. 512 of 1024 gives 50.0; 0 when total is 0.
        /// </summary>
        public static double CalculatePercentToDouble(long current, long total)
        {
            if (total == 0)
            {
                return 0;
            }

            return current * 100.0 / total;
        }

        /// <summary>
        /// The straight-line distance between two points in pixels.
        /// </summary>
        public static double GetDistance(Point point1, Point point2)
        {
            int dx = point2.X - point1.X;
            int dy = point2.Y - point1.Y;
            return Math.Sqrt(dx * dx + dy * dy);
        }
    }
}
