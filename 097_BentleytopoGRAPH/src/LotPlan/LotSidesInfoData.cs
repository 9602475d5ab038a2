/*
 * Holds one record made of an element type, two points, two strings and a rotation; the
 * constructor sets all of them and public setters leave each one changeable.
 */
using System;
using Bentley.Interop.MicroStationDGN;

namespace Bentley.topoGRAPH.LotPlan
{
    public class LotSidesInfoData
    {
        public MsdElementType EleType { get; set; }
        public Point3d PosVal1 { get; set; }
        public Point3d PosVal2 { get; set; }
        public String StrVal1 { get; set; }
        public String StrVal2 { get; set; }
        /// <summary>
        /// Stored exactly as passed in; no unit or range is enforced here.
        /// </summary>
        public double Rotation { get; set; }

        public LotSidesInfoData(MsdElementType type, Point3d pos1, Point3d pos2, String val1, String val2, double rotation)
        {
            EleType = type;
            PosVal1 = pos1;
            PosVal2 = pos2;
            StrVal1 = val1;
            StrVal2 = val2;
            Rotation = rotation;
        }
    }
}
