/*
 * Packs and names cross-section frame types in the same way as the vertical list item, with only
 * three named cases; any other half value throws. Equals and GetHashCode use only Frame.
 */
using System;
using CPGraphic.Document.Settings;

namespace Bentley.topoGRAPH.PropertyGrids.Settings
{
    class CPSectionFrameTypeListItem
    {
        private string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public int Frame { get; set; }

        public CPSectionFrameTypeListItem(int frameType)
        {
            this.Frame = frameType;

            // Example: Frame 0x00010002 splits into 1 and 2, and their names are joined with " +
            // ".
            int firstDockedFrame = (int)(Frame & 0xFFFF0000) >> 16;
            int secondDockedFrame = (Frame & 0x0000FFFF);

            this.name = "";

            if (firstDockedFrame != 0)
            {
                name = GetFrameName(firstDockedFrame) + " + ";
            }
            name += GetFrameName(secondDockedFrame);
        }

        private string GetFrameName(int frameType)
        {
            switch ((CrossSectionFrameType)frameType)
            {
                case CrossSectionFrameType.TerrainElevation:
                    return PGSettingsStrings.FrameTerrainElevation;

                case CrossSectionFrameType.GradeElevation:
                    return PGSettingsStrings.FrameGradeElevation;

                case CrossSectionFrameType.Area:
                    return PGSettingsStrings.Area;
            }
            // The message shows the whole packed Frame rather than the half that failed.
            throw new Exception("FrameType '" + ((CrossSectionFrameType)Frame).ToString() + "' not defined");
        }

        public override bool Equals(object obj)
        {
            // The cast throws on null or on an object of another type.
            return ((CPSectionFrameTypeListItem)obj).Frame == this.Frame;
        }

        public override int GetHashCode()
        {
            return Frame.GetHashCode();
        }
    }
}
