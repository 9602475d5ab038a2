/*
 * Holds the layout of a vertical profile's frame band: one CPFrameProperties per
 * VerticalFrameType, a list giving the frame order, and the title orientation and spacing values.
 * Frames are reached through an indexer keyed by frame type, backed by a private list in which a
 * frame's position is its enum value minus one. The first constructor builds one default frame per
 * enum value and sets titles and a marker color; the second deep-copies another instance.
 * Serialization writes count-prefixed lists, so reading replaces the frame list and the order list
 * with whatever the stream holds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SysaNix;
using TortaTix.General;

namespace CPGraphic.Document.Settings
{
    public class CPVerticalFramesSettings : CPObject
    {
        /// <summary>
        /// A read-only view of Parent; each constructor assigns Parent before anything uses this,
        /// because frame construction reaches the root settings through it.
        /// </summary>
        public CPVerticalSettings VerticalSettings
        {
            get { return (CPVerticalSettings)this.Parent; }
        }

        /// <summary>
        /// Defaults to 1 through 8 in the first constructor; the copy constructor and SerializeIn
        /// take the list as given.
        /// </summary>
        public List<int> FrameOrder { get; set; }
        /// <summary>
        /// Maps a frame type to a list index by subtracting one, so a value of 1 reads index 0.
        /// This works only if the enum values start at 1 and run without gaps, and the list holds
        /// an entry for each of them.
        /// </summary>
        public CPFrameProperties this[VerticalFrameType type]
        {
            get { return this.framesProperties[(int)type - 1]; }
            set { this.framesProperties[(int)type - 1] = value; }
        }
        public FrameTextOrientation TitleOrientation { get; set; }
        [System.ComponentModel.TypeConverter(typeof(CPDimensionConverter))]
        public double TitleWidth { get; set; }
        [System.ComponentModel.TypeConverter(typeof(CPDimensionConverter))]
        public double TitleDistance { get; set; }
        [System.ComponentModel.TypeConverter(typeof(CPDimensionConverter))]
        public double TopDistance { get; set; }
        private List<CPFrameProperties> framesProperties;

        public CPVerticalFramesSettings(CPVerticalSettings vSettings) : base (ObjectType.Undefined)
        {
            // Must come before the loop below, which reaches
            // VerticalSettings.ParentSettings.ParentSettings through Parent.
            this.Parent = vSettings;

            this.FrameOrder = new List<int>();
            this.FrameOrder.Add(1);this.FrameOrder.Add(2);this.FrameOrder.Add(3);this.FrameOrder.Add(4);
            this.FrameOrder.Add(5);this.FrameOrder.Add(6);this.FrameOrder.Add(7);this.FrameOrder.Add(8);

            this.framesProperties = new List<CPFrameProperties>();
            // Adds one entry per enum value in GetValues order, which is ascending by value, so
            // each entry lines up with the indexer when the values run 1, 2, 3 and so on.
            foreach (VerticalFrameType type in Enum.GetValues(typeof(VerticalFrameType)))
            {
                this.framesProperties.Add(new CPFrameProperties(this.VerticalSettings.ParentSettings.ParentSettings));
            }

            // These writes go through the indexer, so they rely on the list just built.
            this[VerticalFrameType.Alignment].Marker.Color = System.Drawing.Color.Red;

            this[VerticalFrameType.Name].Title = GraphDocStrings.Name;
            this[VerticalFrameType.Progressive].Title = GraphDocStrings.Progressive;
            this[VerticalFrameType.TerrainElevation].Title = GraphDocStrings.Frame_terrain_title;
            this[VerticalFrameType.GradeElevation].Title = GraphDocStrings.Frame_grade_title;
            this[VerticalFrameType.Alignment].Title = GraphDocStrings.Frame_alignment_title;
            this[VerticalFrameType.Horizontal].Title = GraphDocStrings.Frame_horizontal_title;
            this[VerticalFrameType.Vertical].Title = GraphDocStrings.Frame_vertical_title;
            this[VerticalFrameType.SuperElevation].Title = GraphDocStrings.Frame_super_elevation_title;
            this[VerticalFrameType.Kilometers].Title = GraphDocStrings.Kilometers;
            this[VerticalFrameType.DeltaH].Title = GraphDocStrings.Frame_deltaH_title;

            this.TitleOrientation = FrameTextOrientation.Vertical;
            this.TitleWidth = 6;
            this.TitleDistance = 4.0;
            this.TopDistance = 1.0;
        }

        public CPVerticalFramesSettings(CPVerticalFramesSettings frameSettings, CPVerticalSettings vSettings)
            : base(ObjectType.Undefined)
        {
            this.Parent = vSettings;

            this.framesProperties = new List<CPFrameProperties>();
            // Each frame is copied and bound to the root settings reached from vSettings, so the
            // copy gets new frame objects rather than the source's.
            foreach (CPFrameProperties fP in frameSettings.framesProperties)
            {
                this.framesProperties.Add(new CPFrameProperties(fP, vSettings.ParentSettings.ParentSettings));
            }

            this.FrameOrder = new List<int>();       
            foreach (int fO in frameSettings.FrameOrder)
            {
                this.FrameOrder.Add(fO);
            }
            
            this.TitleOrientation = frameSettings.TitleOrientation;
            this.TitleWidth = frameSettings.TitleWidth;
            this.TitleDistance = frameSettings.TitleDistance;
            this.TopDistance = frameSettings.TopDistance;
        }

        public override string ToString()
        {
            return "Frames";
        }

        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);

            // The list is cleared and rebuilt from the count in the stream; if that count differs
            // from the number of enum values, the indexer works over a list of a different length.
            this.framesProperties.Clear();
            int m = binStream.ReadInt32();
            for (int i = 0; i < m; i++)
            {
                // Each frame is created with the root settings and then filled from the stream.
                CPFrameProperties item = new CPFrameProperties(this.VerticalSettings.ParentSettings.ParentSettings);
                item.SerializeIn(binStream);
                this.framesProperties.Add(item);
            }

            this.FrameOrder.Clear();     
            m = binStream.ReadInt32();   
            for (int i = 0; i < m; i++)
            {
                this.FrameOrder.Add(binStream.ReadInt32());
            }

            this.TitleOrientation = (FrameTextOrientation)binStream.ReadInt32();
            this.TitleWidth = binStream.ReadDouble();
            this.TitleDistance = binStream.ReadDouble();
            this.TopDistance = binStream.ReadDouble();
        }

        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);

            // Counts come before both lists so SerializeIn knows how many entries to read; the
            // order of lists and fields here matches SerializeIn exactly.
            binStream.Write(this.framesProperties.Count);
            foreach (CPFrameProperties item in this.framesProperties)
            {
                item.SerializeOut(binStream);
            }

            binStream.Write(this.FrameOrder.Count);
            foreach (int frameItem in this.FrameOrder)
            {
                binStream.Write(frameItem);
            }

            binStream.Write((int)this.TitleOrientation);
            binStream.Write(this.TitleWidth);
            binStream.Write(this.TitleDistance);
            binStream.Write(this.TopDistance);
        }   
    }
}
