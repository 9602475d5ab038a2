/*
 * Represents one point of a section profile with its Distance and Elevation, where Elevation is
 * stored as the Z of Position and X and Y pass through to that same point. Both nullable values
 * use positive infinity as the stored marker for null, so the getters turn infinity back into null
 * and IsValid is true only when both are set. Serialization writes the raw stored values, so an
 * unset distance or elevation survives a round trip as infinity.
 */
using SysaNix;
using TortaTix.Point;
using TortaTix.Roads.Sections.Template;
using System;
using System.ComponentModel;
using System.IO;

namespace TortaTix.Roads.Sections {
    public class CPSectionProfilePoint : CPNameable {

        #region Properties

        [Browsable(false)]
        public CPPoint3D Position { get; set; }

        [Browsable(false)]
        public double X {
            get {
                return Position.X;
            }
            set {
                Position.X = value;
            }
        }

        [Browsable(false)]
        public double Y {
            get {
                return Position.Y;
            }
            set {
                Position.Y = value;
            }
        }

        [Browsable(false)]
        public TemplateCode Code { get; set; }

        [Browsable(false)]
        public double Signal { get; set; }

        /// <summary>
        /// Not serialized: SerializeIn resets it to null, and the copy constructor shares the same
        /// object rather than copying it.
        /// </summary>
        [Browsable(false)]
        public CPObject Reference { get; set; }

        [Browsable(false)]
        public bool IsValid {
            get {
                return Distance != null && Elevation != null;
            }
        }

        /// <summary>
        /// Backing store for Distance, with positive infinity meaning no distance. Example: setting
        /// Distance = null stores infinity, the getter then returns null and IsValid is false;
        /// assigning infinity itself also reads back as null.
        /// </summary>
        [Browsable(false)]
        double dist;
        /// <summary>
        /// Abstand
        /// </summary>
        public double? Distance {
            get {
                if (dist == double.PositiveInfinity){

                    return null;
                }

                return dist;
            }
            set {
                if (value == null) {
                    dist = double.PositiveInfinity;
                }
                else {
                    dist = (double)value;
                }
            }
        }

        /// <summary>
        /// Hoehe
        /// </summary>
        public double? Elevation {
            get {
                // Z uses the same infinity marker as dist.
                if (Position.Z == double.PositiveInfinity){

                    return null;
                }

                return Position.Z;
            }
            set {
                if (value == null) {
                    Position.Z = double.PositiveInfinity;
                }
                else {
                    Position.Z = (double)value;
                }
            }
        }

        #endregion Properties

        #region Constructors

        public CPSectionProfilePoint()
            : base("*", "") {
            Position = new CPPoint3D();
            // The default point has no distance, so IsValid stays false until Distance is set.
            Distance = null;
            Code = TemplateCode.None;
            Reference = null;
            Signal = 0;
        }

        public CPSectionProfilePoint(double distance, double elevation, TemplateCode code, double signal = 0, string name = "*", string description = "")
            : base(name, description) {
            // Position must exist before Elevation is assigned, since the Elevation setter writes
            // Position.Z.
            Position = new CPPoint3D();
            Elevation = elevation;
            Distance = distance;
            Code = code;
            Signal = signal;
            Reference = null;
        }

        public CPSectionProfilePoint(CPSectionProfilePoint pt)
            : base(pt.Name, pt.Description) {
            // Position gets its own CPPoint3D built from the source's instead of sharing the
            // source's instance.
            Position = new CPPoint3D(pt.Position);
            Distance = pt.Distance;
            Code = pt.Code;
            Signal = pt.Signal;
            Reference = pt.Reference;
        }

        #endregion Constructors

        #region Serialisation

        public override void SerializeIn(BinaryReader binStream) {
            base.SerializeIn(binStream);
            // Fields are read in the order SerializeOut writes them: position, raw distance, Code
            // as Int32, then Signal.
            if (Version >= 1) {
                Reference = null;
                Position.SerializeIn(binStream);
                // Reads into the field directly so a stored infinity marker is restored as it is.
                dist = binStream.ReadDouble();
                Code = (TemplateCode)binStream.ReadInt32();
                Signal = binStream.ReadDouble();
            }
        }

        public override void SerializeOut(BinaryWriter binStream) {
            base.SerializeOut(binStream);
            Position.SerializeOut(binStream);
            binStream.Write(dist);
            binStream.Write((int)Code);
            binStream.Write(Signal);
        }

        #endregion Serialisation

    }
}
