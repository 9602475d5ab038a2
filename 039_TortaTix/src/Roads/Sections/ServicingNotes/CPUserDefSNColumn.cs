using System;
using SysaNix;
using System.IO;

namespace TortaTix.Roads.Sections.ServicingNotes
{
    /// <summary>
    /// One user-defined column of a servicing note, with its content selectors, alignment, width
    /// and fixed text.
    /// </summary>
    public class CPUserDefSNColumn : CPNameable
    {
        //===============================================================================================
        //Enums
        //===============================================================================================
        public UDSNContents Contents { get; set; }
        public UDSNHorizAlign Align { get; set; }
        public UDSNPointType PointType { get; set; }
        public UDSNProjectPointInfo ProjectPointInfo { get; set; }
        public UDSNTerrainPointInfo TerrainPointInfo { get; set; }
        public UDSNBaseLinePointInfo BaseLinePointInfo { get; set; }
        public int Width { get; set; }
        public string Text { get; set; }


        //===============================================================================================
        //Constructors
        //===============================================================================================
        public CPUserDefSNColumn()
            : base(ObjectType.Geometric)
        {
            Contents = UDSNContents.None;
            Align = UDSNHorizAlign.None;
            PointType = UDSNPointType.None;
            ProjectPointInfo = UDSNProjectPointInfo.None;
            TerrainPointInfo = UDSNTerrainPointInfo.None;
            BaseLinePointInfo = UDSNBaseLinePointInfo.None;
            // Default column width of 100 for new columns.
            Width = 100;
            Text = "";
        }
        //-----------------------------------------------------------------------------------------------
        public CPUserDefSNColumn(CPUserDefSNColumn col)
            : base(col.Name, col.Description)
        {
            Contents = col.Contents;
            Align = col.Align;
            PointType = col.PointType;
            ProjectPointInfo = col.ProjectPointInfo;
            TerrainPointInfo = col.TerrainPointInfo;
            BaseLinePointInfo = col.BaseLinePointInfo;
            Width = col.Width;
            Text = col.Text;
        }
        //-----------------------------------------------------------------------------------------------
        /// <summary>
        /// Serialization input
        /// </summary>
        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);

            // Only version 1 fields are read; any other version leaves the constructor defaults.
            if (Version == 1)
            {
                Contents = (UDSNContents)binStream.ReadInt32();
                Align = (UDSNHorizAlign)binStream.ReadInt32();
                PointType = (UDSNPointType)binStream.ReadInt32();
                ProjectPointInfo = (UDSNProjectPointInfo)binStream.ReadInt32();
                TerrainPointInfo = (UDSNTerrainPointInfo)binStream.ReadInt32();
                BaseLinePointInfo = (UDSNBaseLinePointInfo)binStream.ReadInt32();
                Width = binStream.ReadInt32();
                Text = binStream.ReadString();
            }
        }
        //-----------------------------------------------------------------------------------------------
        /// <summary>
        /// Serialization output
        /// </summary>
        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);

            // Each enum is written as an Int32 in the same order SerializeIn reads it; reordering
            // breaks existing files.
            binStream.Write((int)Contents);
            binStream.Write((int)Align);
            binStream.Write((int)PointType);
            binStream.Write((int)ProjectPointInfo);
            binStream.Write((int)TerrainPointInfo);
            binStream.Write((int)BaseLinePointInfo);
            binStream.Write(Width);
            // Text is written with BinaryWriter's length-prefixed string form and must not be
            // null.
            binStream.Write(Text);
        }
    }
}
