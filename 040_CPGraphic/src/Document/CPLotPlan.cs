/*
 * Describes a lot plan: its address, its owner, the property and tract names, the blocks of lots,
 * and settings seeded from the owning document's settings. Both constructors build the same empty
 * sub-objects, so serialization can read straight into them. The binary stream carries only the
 * base fields, the address, the owner, the two names and the settings, in that order. The blocks,
 * the path and the point numbers are not part of it.
 */
using System.IO;
using SysaNix;

using TortaTix.Georeferencing;
using TortaTix.GeoReferencing;
using CPGraphic.Document.Settings;

namespace CPGraphic.Document
{
    public class CPLotPlan : CPNameable
    {
        #region PROPRIETA'
        public CPAddress Location { get; set; }
        public CPOwner Owner { get; set; }
        public string PropertyName { get; set; }
        public string Tract { get; set; }
        public CPLotBlockCollection Blocks { get; set; }
        public string MetesAndBoundsPath { get; set; }
        public int FirstOrStartPointNumber { get; set; }
        public int SecondPointNumber { get; set; }

        public CPLotPlanSettings LotPlanSettings { get; set; }
        #endregion

        #region VARIABILI

        private CPGraphDoc graphDoc;

        #endregion

        #region COSTRUTTORI

        /// <summary>
        /// The document must not be null, because its Settings seed the new lot plan settings.
        /// </summary>
        public CPLotPlan(CPGraphDoc currentGraphDoc) : base()
        {
            graphDoc = currentGraphDoc;
            Location = new CPAddress();
            Owner = new CPOwner();
            Blocks = new CPLotBlockCollection();

            LotPlanSettings = new CPLotPlanSettings(graphDoc.Settings, null);

            MetesAndBoundsPath = "C:\\";
        }

        public CPLotPlan(CPGraphDoc currentGraphDoc, string name, string description) : base(name, description)
        {
            graphDoc = currentGraphDoc;
            Location = new CPAddress();
            Owner = new CPOwner();
            Blocks = new CPLotBlockCollection();

            LotPlanSettings = new CPLotPlanSettings(graphDoc.Settings, null);

            MetesAndBoundsPath = "C:\\";
        }

        #endregion              

        #region METODI PUBBLICI

        /// <summary>
        /// Returns true as soon as any block holds at least one lot, and false for an empty block
        /// collection.
        /// </summary>
        public bool HasLots()
        {
            foreach (CPLotBlock block in this.Blocks)
                if (block.Lots.Count > 0) return true;
            return false;
        }

        public void ResetLotPointNumbers()
        {
            this.FirstOrStartPointNumber = 0;
            this.SecondPointNumber = 0;
        }

        // Serializza da file
        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);

            // Reads into the objects made by the constructor, so the order must match SerializeOut
            // exactly.
            this.Location.SerializeIn(binStream);
            this.Owner.SerializeIn(binStream);
            this.PropertyName = binStream.ReadString();
            this.Tract = binStream.ReadString();

            LotPlanSettings.SerializeIn(binStream);
        }

        // Serializza su file
        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);

            Location.SerializeOut(binStream);
            this.Owner.SerializeOut(binStream);
            // Null names are written as empty strings, so they read back as empty rather than
            // null.
            binStream.Write(PropertyName ?? string.Empty);
            binStream.Write(Tract ?? string.Empty);

            LotPlanSettings.SerializeOut(binStream);
        }
        #endregion
    }
}
