/*
 * Exception carrying only a fixed message about the latest path.
 */
using System;

namespace RenreNex
{
    public class LatestPathNotFoundException : Exception
    {
        public LatestPathNotFoundException() : base("Couldn't get the latest path!")
        { }
    }
}
