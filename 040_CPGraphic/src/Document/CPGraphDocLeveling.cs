using System;
using System.IO;
using System.Xml;
using System.Windows.Forms;

using CPGraphic.Document.Settings;
using TortaTix.Surveying.Leveling;

namespace CPGraphic.Document
{
    /// <summary>
    ///  This class represents a leveling document.
    /// </summary>
    public class CPGraphDocLeveling : CPGraphDoc
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CPGraphDocLeveling" /> class.
        /// </summary>
        public CPGraphDocLeveling(CPProjectDoc projectDoc, string name, string description, CPSettings opt)
            : base(projectDoc, name, description, opt, GraphDocType.Leveling, "", 0, true, true)
        {
            // Created here so reading or writing never meets a null collection.
            Points = new CPLevelingPointCollection();
        }
        /// <summary>
        /// Gets or sets the points.
        /// </summary>
        public CPLevelingPointCollection Points { set; get; }
        /// <summary>
        /// Completes the tree structure.
        /// </summary>
        protected override void CompleteTreeStructure(XmlElement rootNode)
        {
        }
        /// <summary>
        /// Serializes the in.
        /// </summary>
        /// <param name="binStream">The bin stream.</param>
        public override void SerializeIn(BinaryReader binStream)
        {
            // call base method
            base.SerializeIn(binStream);
            // read solution
            byte opcode = binStream.ReadByte();
            // An opcode of 0 means no points follow. Any value of 1 or more reads the points.
            if (opcode >= 1)
            {
                // serialize the in some points
                Points.SerializeIn(binStream);
            }
        }
        /// <summary>
        /// Serializes the out.
        /// </summary>
        /// <param name="binStream">The bin stream.</param>
        public override void SerializeOut(BinaryWriter binStream)
        {
            // call base class
            Version = 100;
            // Version is forced to 100 before the base writes, so every saved leveling document
            // carries that version.
            base.SerializeOut(binStream);
            // stream out opcode
            byte opcode = 1;
            // The opcode byte must come before the points, matching the check in SerializeIn.
            binStream.Write(opcode);
            // serialize the out some points
            Points.SerializeOut(binStream);
        }
    }
}
