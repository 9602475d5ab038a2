/*
 * Describes one user-defined column of a service note: what it shows (Contents), how it aligns,
 * its width and fixed text, and, for point columns, a point type with one info value per type.
 * ContentInfoIndex packs the info of the current point type into a single flat index and unpacks
 * it again, and ContentInfo feeds that index from an enum value. Binary serialization writes and
 * reads only the content settings, the width and the text. The editing members PointNumber,
 * StartPosition, BelongsToGroup, PropertyValue and ContentInfo are kept in memory only, and only
 * the copy constructor carries them over.
 */
using System;
using SysaNix;
using System.IO;

namespace TortaTix.Roads.Sections.ServicingNotes
{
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
        /// <summary>
        /// Text backs FixedText and is written by SerializeOut, where BinaryWriter throws
        /// ArgumentNullException on a null string, so it has to stay at least empty.
        /// </summary>
        public string Text { get; set; }

        //===============================================================================================
        //Members the service-note editor and report of part 097 use
        //===============================================================================================
        /// <summary>
        /// The column's title: its name.
        /// </summary>
        public string TitleText { get { return Name; } set { Name = value; } }

        /// <summary>
        /// The text of a FixedText column.
        /// </summary>
        public string FixedText { get { return Text; } set { Text = value; } }

        /// <summary>
        /// The number of the project point the column shows, -1 for none.
        /// </summary>
        public int PointNumber { get; set; }

        /// <summary>
        /// StartPosition, BelongsToGroup and PropertyValue are not serialized, so a column read
        /// from a stream leaves them at zero or null.
        /// </summary>
        public int StartPosition { get; set; }

        public string BelongsToGroup { get; set; }

        public string PropertyValue { get; set; }

        /// <summary>
        /// The point content as one index: the project point infos first, then the terrain ones,
        /// then the baseline ones (-1 for none); read from and written to PointType and its info.
        /// </summary>
        public int ContentInfoIndex
        {
            get
            {
                // Each branch needs both the matching PointType and an info that is not None; for
                // example, PointType Terrain with TerrainPointInfo cast from 1 gives 8 + 1 = 9.
                if (PointType == UDSNPointType.Project && ProjectPointInfo != UDSNProjectPointInfo.None)
                    return (int)ProjectPointInfo;
                if (PointType == UDSNPointType.Terrain && TerrainPointInfo != UDSNTerrainPointInfo.None)
                    return ProjectInfoCount + (int)TerrainPointInfo;
                if (PointType == UDSNPointType.BaseLine && BaseLinePointInfo != UDSNBaseLinePointInfo.None)
                    return ProjectInfoCount + TerrainInfoCount + (int)BaseLinePointInfo;
                // Any other combination, including PointType None, yields -1.
                return -1;
            }
            set
            {
                // All three infos are cleared first so that only the one chosen by the index
                // survives. PointType itself is left alone, so the getter gives the value back
                // only when PointType already matches the index's range.
                ProjectPointInfo = UDSNProjectPointInfo.None;
                TerrainPointInfo = UDSNTerrainPointInfo.None;
                BaseLinePointInfo = UDSNBaseLinePointInfo.None;
                if (value < 0)
                    return;
                // The ranges are 0 to 7 for project, 8 to 9 for terrain, and 10 and up for
                // baseline; for example, 9 becomes terrain info 1 and 12 becomes baseline info 2.
                if (value < ProjectInfoCount)
                    ProjectPointInfo = (UDSNProjectPointInfo)value;
                else if (value < ProjectInfoCount + TerrainInfoCount)
                    TerrainPointInfo = (UDSNTerrainPointInfo)(value - ProjectInfoCount);
                else
                    BaseLinePointInfo = (UDSNBaseLinePointInfo)(value - ProjectInfoCount - TerrainInfoCount);
            }
        }

        /// <summary>
        /// Both index ranges are built from these two counts, so they decide where the terrain and
        /// baseline values start in the flat index.
        /// </summary>
        private const int ProjectInfoCount = 8;
        private const int TerrainInfoCount = 2;

        private Enum contentInfo;

        /// <summary>
        /// The point content as the caller's flattened enum (see ContentInfoIndex); setting it sets
        /// ContentInfoIndex. After reading a file it is null until the owner sets it again from
        /// ContentInfoIndex.
        /// </summary>
        public Enum ContentInfo
        {
            get { return contentInfo; }
            set
            {
                contentInfo = value;
                // Convert.ToInt32 takes the enum's underlying number, so the caller's enum must
                // use the same offsets as ContentInfoIndex. A null value clears all infos through
                // index -1.
                ContentInfoIndex = value == null ? -1 : Convert.ToInt32(value);
            }
        }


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
            // The defaults are a width of 100, empty text, and PointNumber -1 for no point.
            Width = 100;
            Text = "";
            PointNumber = -1;
        }
        //-----------------------------------------------------------------------------------------------
        public CPUserDefSNColumn(UDSNContents contents, UDSNHorizAlign align, UDSNPointType pointType, Enum contentInfo,
            int width, string titleText, int pointNumber, string fixedText)
            : this()
        {
            Contents = contents;
            Align = align;
            PointType = pointType;
            // ContentInfo writes the three infos through ContentInfoIndex, which leaves the
            // PointType just assigned untouched.
            ContentInfo = contentInfo;
            Width = width;
            TitleText = titleText;
            PointNumber = pointNumber;
            FixedText = fixedText;
        }
        //-----------------------------------------------------------------------------------------------
        public CPUserDefSNColumn(CPUserDefSNColumn col)
            : base(col.Name, col.Description)
        {
            // Copies every field, including the in-memory editing members that serialization
            // drops; the name and description go through the base constructor.
            Contents = col.Contents;
            Align = col.Align;
            PointType = col.PointType;
            ProjectPointInfo = col.ProjectPointInfo;
            TerrainPointInfo = col.TerrainPointInfo;
            BaseLinePointInfo = col.BaseLinePointInfo;
            Width = col.Width;
            Text = col.Text;
            PointNumber = col.PointNumber;
            StartPosition = col.StartPosition;
            BelongsToGroup = col.BelongsToGroup;
            PropertyValue = col.PropertyValue;
            contentInfo = col.contentInfo;
        }
        //-----------------------------------------------------------------------------------------------
        /// <summary>
        /// Serialization input
        /// </summary>
        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);

            // Fields are read only when the stored Version is exactly 1; any other version leaves
            // the constructor defaults in place.
            if (Version == 1)
            {
                // The order must match SerializeOut: six enums as Int32, then the width, then the
                // length-prefixed text.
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

            // Enums are written as their Int32 values; ContentInfoIndex needs no field of its own
            // because it is derived from PointType and the three infos.
            binStream.Write((int)Contents);
            binStream.Write((int)Align);
            binStream.Write((int)PointType);
            binStream.Write((int)ProjectPointInfo);
            binStream.Write((int)TerrainPointInfo);
            binStream.Write((int)BaseLinePointInfo);
            binStream.Write(Width);
            binStream.Write(Text);
        }
    }
}
