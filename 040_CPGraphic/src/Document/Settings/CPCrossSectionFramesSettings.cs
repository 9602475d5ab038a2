/*
 * Keeps the display properties of a cross-section's frames and the title layout they share,
 * parented to a CPSectionSettings. The first constructor builds defaults: one frame entry per
 * CrossSectionFrameType value, the order 1, 2, 3, and the default titles. The second constructor
 * rebuilds every list from another instance. The indexer maps a frame type to its list slot.
 * SerializeOut writes a base header marked V100, then an inner version byte, count-prefixed frame
 * and order lists and the title values, and SerializeIn reads them back in that same order.
 */
using SysaNix;
using TortaTix.General;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

namespace CPGraphic.Document.Settings
{
    /// <summary>
    /// Class <c>CPCrossSectionFramesSettings</c> constains the set of properties og the frames (terrain, grade, area) of a cross-section
    /// 
    /// </summary>
    public class CPCrossSectionFramesSettings : CPObject
    {
        public CPCrossSectionFramesSettings(CPSectionSettings sSettings)
        : base(ObjectType.Undefined, 1)
        {
            // Parent must be set first, because the loop below reaches the drawing context through
            // SectionSettings, which casts Parent.
            Parent = sSettings;

            FrameOrder = new List<int>();
            FrameOrder.Add(1);
            FrameOrder.Add(2);
            FrameOrder.Add(3);

            framesProperties = new List<CPFrameProperties>();
            foreach (CrossSectionFrameType type in Enum.GetValues(typeof(CrossSectionFrameType)))
            {
                // Entries are added in the order the enum values are listed, so the indexer's
                // value-minus-one mapping lines up only while that order matches the numbering.
                framesProperties.Add(new CPFrameProperties(SectionSettings.ParentSettings.ParentSettings));
            }

            //set default titles
            this[CrossSectionFrameType.TerrainElevation].Title = GraphDocStrings.Frame_section_terrain_title;
            this[CrossSectionFrameType.GradeElevation].Title = GraphDocStrings.Frame_section_grade_title;
            this[CrossSectionFrameType.Area].Title = GraphDocStrings.Area;
            TitleOrientation = FrameTextOrientation.Vertical;
            TitleWidth = 6;
            TitleDistance = 4;
            TopDistance = 1;
        }

        public CPCrossSectionFramesSettings(CPCrossSectionFramesSettings frameSettings, CPSectionSettings sSettings)
        : base(ObjectType.Undefined, 1)
        {
            Parent = sSettings;

            framesProperties = new List<CPFrameProperties>();
            foreach (CPFrameProperties prop in frameSettings.framesProperties)
            {
                // Each entry is rebuilt with the new parent's settings chain rather than the
                // source's, so the result belongs to sSettings.
                framesProperties.Add(new CPFrameProperties(prop, sSettings.ParentSettings.ParentSettings));
            }

            // A new list is filled entry by entry, so later edits to this order do not change the
            // source's list.
            FrameOrder = new List<int>();
            foreach (int order in frameSettings.FrameOrder)
            {
                FrameOrder.Add(order);
            }

            TitleOrientation = frameSettings.TitleOrientation;
            TitleWidth = frameSettings.TitleWidth;
            TitleDistance = frameSettings.TitleDistance;
            TopDistance = frameSettings.TopDistance;
        }

        /// <summary>
        /// Returns a string that represents this instance
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return "Frames";
        }

        /// <summary>
        /// Parent section settings
        /// </summary>
        public CPSectionSettings SectionSettings
        {
            get { return (CPSectionSettings)Parent; }
        }

        /// <summary>
        /// List of frames properties
        /// </summary>
        private List<CPFrameProperties> framesProperties = null;

        /// <summary>
        /// Frames order
        /// </summary>
        public List<int> FrameOrder { get; set; }

        /// <summary>
        /// Get or set a frame properties
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public CPFrameProperties this[CrossSectionFrameType type]
        {
            get
            {
                // The slot is the enum's integer value minus one, so a type with value 1 reads
                // index 0. A value of 0, or one past the list's end, throws
                // ArgumentOutOfRangeException.
                return framesProperties[(int)type - 1];
            }
            set
            {
                framesProperties[(int)type - 1] = value;
            }
        }

        /// <summary>
        /// Orientation of the titles
        /// </summary>
        public FrameTextOrientation TitleOrientation { get; set; }

        /// <summary>
        /// Width of the titles
        /// </summary>
        [TypeConverter(typeof(CPDimensionConverter))]
        public double TitleWidth { get; set; }

        /// <summary>
        /// Distance between titles and frames
        /// </summary>
        [TypeConverter(typeof(CPDimensionConverter))]
        public double TitleDistance { get; set; }

        /// <summary>
        /// Distance between document top and frames
        /// </summary>
        [TypeConverter(typeof(CPDimensionConverter))]
        public double TopDistance { get; set; }

        /// <summary>
        /// Serialize this instance in a binary stream
        /// </summary>
        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);

            // Data whose base header is below V100 has no inner version byte, so the base version
            // chooses the layout directly. From V100 on, the byte read next replaces it;
            // SerializeOut writes V3 there.
            byte version = Version;

            if (Version >= Versions.V100)
            {
                version = binStream.ReadByte();
            }
            if (version >= Versions.V1)
            {
                // The constructor's default entries are discarded here. The stored count may
                // differ from the number of enum values, and that changes which types the indexer
                // can reach.
                framesProperties.Clear();
                int count = binStream.ReadInt32();
                for (int i = 0; i < count; ++i)
                {
                    CPFrameProperties prop = new CPFrameProperties(SectionSettings.ParentSettings.ParentSettings);
                    prop.SerializeIn(binStream);
                    framesProperties.Add(prop);
                }

                // The order list is cleared for the same reason, so the stored order replaces the
                // default 1, 2, 3 instead of being appended to it.
                FrameOrder.Clear();
                count = binStream.ReadInt32();
                for (int i = 0; i < count; ++i)
                {
                    FrameOrder.Add(binStream.ReadInt32());
                }

                TitleOrientation = (FrameTextOrientation)binStream.ReadInt32();
                TitleWidth = binStream.ReadDouble();
                TitleDistance = binStream.ReadDouble();
                TopDistance = binStream.ReadDouble();
            }

            // Version 2 data has three booleans after the title values. They are read and dropped
            // so that any data after this object starts at the right position.
            if (version == Versions.V2)
            {
                binStream.ReadBoolean();
                binStream.ReadBoolean();
                binStream.ReadBoolean();
            }
        }

        /// <summary>
        /// Serialize this instance in a binary stream
        /// </summary>
        public override void SerializeOut(BinaryWriter binStream)
        {
            // Setting V100 before the base header is written tells SerializeIn to expect the inner
            // version byte that follows.
            Version = Versions.V100;
            base.SerializeOut(binStream);
            byte version = Versions.V3;
            binStream.Write(version);

            // Each list is prefixed by its count so that SerializeIn knows how many entries to
            // read before the next field.
            binStream.Write(framesProperties.Count);
            foreach (CPFrameProperties prop in framesProperties)
            {
                prop.SerializeOut(binStream);
            }

            binStream.Write(FrameOrder.Count);
            foreach (int order in FrameOrder)
            {
                binStream.Write(order);
            }

            binStream.Write((int)TitleOrientation);
            binStream.Write(TitleWidth);
            binStream.Write(TitleDistance);
            binStream.Write(TopDistance);
        }
    }

}
