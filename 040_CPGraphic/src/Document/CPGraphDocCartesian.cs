/*
 * Stores a Cartesian coordinate document and adds one more binary section to its parent's. The
 * base data already holds the points and the geo-reference frame, and a second copy of the frame
 * follows it. Writing and reading must keep this order.
 */
using System;

using System.IO;

using SysaNix;

using TortaTix.Point;
using TortaTix.Surveying;
using TortaTix.Surveying.Configurations;

using CPGraphic.Document.Settings;

namespace CPGraphic.Document
{
    public class CPGraphDocCartesian : CPGraphDocCoordinates
    {
        public CPGraphDocCartesian(CPProjectDoc projectDoc, string name, string description, CPSettings opt, string author = null, long ticks = 0)
            : base(projectDoc, GraphDocType.Cartesian, name, description, opt, author, ticks)
        {
        }

        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);
            // The base has already read a Version; below 1 this extra frame is not read, and the
            // frame keeps whatever the base set.
            if (this.Version >= 1)
            {
                this.Georreference.SerializeIn(binStream);
            }
        }

        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            this.Georreference.SerializeOut(binStream);
        }
    }
}
