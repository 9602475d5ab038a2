/*
 * List item for a vertical frame setting whose integer packs up to two frame types: the high 16
 * bits hold a first docked frame and the low 16 bits hold the second. The constructor builds the
 * display name from localized strings, joining two names with " + ". Equals and GetHashCode use
 * only the packed Frame, so items with the same value match in lists and hashed collections.
 */
using System;
using CPGraphic.Document.Settings;

namespace Bentley.topoGRAPH.PropertyGrids.Settings
{
    class CPFrameTypeListItem
    {
        private string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public int Frame { get; set; }

        public CPFrameTypeListItem(int frameType)
        {
            this.Frame = frameType;

            // Example: Frame 0x00020003 gives a first frame of 2 and a second frame of 3, so the
            // name becomes the name for 2, then " + ", then the name for 3.
            int firstDockedFrame = (int)(Frame & 0xFFFF0000) >> 16;
            int secondDockedFrame = (Frame & 0x0000FFFF);

            this.name = "";

            // A zero high half means a single frame, and the name is just the second frame's.
            if (firstDockedFrame != 0)
            {
                name = GetFrameName(firstDockedFrame) + " + ";
            }
            name += GetFrameName(secondDockedFrame);
        }

        private string GetFrameName(int frameType)
        {
            switch ((VerticalFrameType)frameType)
            {
                case VerticalFrameType.Name:
                    return PGSettingsStrings.FrameName;

                case VerticalFrameType.Progressive:
                    return PGSettingsStrings.FrameProgressive;

                case VerticalFrameType.TerrainElevation:
                    return PGSettingsStrings.FrameTerrainElevation;

                case VerticalFrameType.GradeElevation:
                    return PGSettingsStrings.FrameGradeElevation;

                case VerticalFrameType.Alignment:
                    return PGSettingsStrings.FrameAlignment;

                case VerticalFrameType.Horizontal:
                    return PGSettingsStrings.FrameHorizontal;

                case VerticalFrameType.Vertical:
                    return PGSettingsStrings.FrameVertical;

                case VerticalFrameType.SuperElevation:
                    return PGSettingsStrings.FrameSuperElevation;

                case VerticalFrameType.Kilometers:
                    return PGSettingsStrings.FrameKm;

                case VerticalFrameType.DeltaH:
                    return PGSettingsStrings.FrameDeltaH;
            }
            // Reached for any value outside the cases above; the message formats the whole packed
            // Frame, not the frameType argument.
            throw new Exception("FrameType '" + ((VerticalFrameType)Frame).ToString() + "' not defined");
        }

        public override bool Equals(object obj)
        {
            // The cast throws on null or on an object of another type; equality depends only on
            // Frame, not on Name.
            return ((CPFrameTypeListItem)obj).Frame == this.Frame;
        }
        public override int GetHashCode()
        {
            return Frame.GetHashCode();
        }
    }
}
