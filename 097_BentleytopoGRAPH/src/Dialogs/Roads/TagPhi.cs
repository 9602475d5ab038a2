/*
 * Adapts a CPPhi for editing in a property grid. Name, X and Y pass through to the hidden Pih,
 * mapping its PositiveInfinity unset value to null. While Pih is null they return null or ignore
 * the assignment. Azimuth, Distance and Deflection are kept in the tag's own fields rather than on
 * Pih. Distance uses the same infinity-for-empty convention in its private field. The copy
 * constructor builds one tag from another.
 */
using System.ComponentModel;

using TortaTix;
using TortaTix.General;
using TortaTix.Roads;

namespace Bentley.topoGRAPH.Dialogs.Roads
{
    internal class TagPhi
    {
        private CPAzimuth azimuth = new CPAzimuth();

        /// <summary>
        /// Starts at PositiveInfinity so a new tag reports Distance as null until a value is
        /// assigned.
        /// </summary>
        private double distance = double.PositiveInfinity;

        private CPAngle deflection = new CPAngle();

        [Browsable(false)]
        public TortaTix.Roads.HorizontalAlignment.CPPhi Pih { get; set; }

        public PihType? PhiType { get; set; }

        public string Name
        {
            get
            {
                return Pih != null
                    ? Pih.Name
                    : null;
            }
            set { if (Pih != null) Pih.Name = value; }
        }

        public double? X
        {
            get
            {
                return (Pih != null && Pih.X != double.PositiveInfinity)
                    ? Pih.X
                    : null;
            }
            set
            {
                if (Pih == null)
                    return;

                if (!value.HasValue)
                {
                    Pih.X = double.PositiveInfinity;
                    return;
                }

                Pih.X = value.Value;
            }
        }

        public double? Y
        {
            get
            {
                return (Pih != null && Pih.Y != double.PositiveInfinity)
                    ? Pih.Y
                    : null;
            }
            set
            {
                if (Pih == null)
                    return;

                if (!value.HasValue)
                {
                    Pih.Y = double.PositiveInfinity;
                    return;
                }

                Pih.Y = value.Value;
            }
        }

        public CPAzimuth Azimuth
        {
            get { return this.azimuth; }
            set { this.azimuth = value; }
        }

        /// <summary>
        /// Example: assigning 40.0 stores 40.0; assigning null stores PositiveInfinity, and the
        /// getter then returns null.
        /// </summary>
        public double? Distance
        {
            get
            {
                return this.distance == double.PositiveInfinity
                    ? null
                    : distance;
            }
            set
            {
                if (!value.HasValue)
                {
                    this.distance = double.PositiveInfinity;
                    return;
                }

                this.distance = value.Value;
            }
        }

        public CPAngle Deflection
        {
            get { return this.deflection; }
            set { this.deflection = value; }
        }

        public TagPhi()
        {
        }

        /// <summary>
        /// Deflection is rebuilt with the CPAngle constructor and Pih goes through CPPhi.Copy.
        /// Azimuth, distance and PhiType are assigned directly from the source tag.
        /// </summary>
        public TagPhi(TagPhi tag)
        {
            this.azimuth = tag.azimuth;
            this.distance = tag.distance;
            this.deflection = new CPAngle(tag.deflection);
            Pih = TortaTix.Roads.HorizontalAlignment.CPPhi.Copy(tag.Pih);
            PhiType = tag.PhiType;
        }
    }
}
