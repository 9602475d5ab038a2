/*
 * Pairs a MicroStation point with a lot name; both are set by the constructor and stay publicly
 * settable.
 */
using System;
using Bentley.Interop.MicroStationDGN;

namespace Bentley.topoGRAPH.LotPlan
{
    public class LotNumberPosition
    {
        public Point3d Position { get; set; }
        public String LotName { get; set; }

        public LotNumberPosition(Point3d pos, String name)
        {
            Position = pos;
            LotName = name;
        }
    }
}
