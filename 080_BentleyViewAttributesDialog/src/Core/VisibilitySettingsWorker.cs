using System.Runtime.InteropServices;

namespace Bentley.ViewAttributesDialog.Core
    {
    /// <summary>
    /// Sequential layout keeps the fields in declared order in memory; reordering them or changing
    /// their types changes the layout of the structure.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct RefSavedViewData
        {
        /// <summary>
        /// A 64-bit unsigned id, followed by a 32-bit option value.
        /// </summary>
        public ulong    m_savedViewID;
        public int      m_associativeOption;
        }
    }

namespace Bentley.ViewAttributesDialog.DynamicViewSettings
    {
    /// <summary>
    /// Represents a clip volume attribute name.
    /// </summary>
    internal enum ClipVolumeAttributeName
        {
        /// <summary>
        /// Represents the 'Display' attribute name.
        /// </summary>
        Display         = 0,
        /// <summary>
        /// Represents the 'Snap' attribute name.
        /// </summary>
        Snap            = 1,
        /// <summary>
        /// Represents the 'Locate' attribute name.
        /// </summary>
        Locate          = 2,
        /// <summary>
        /// Represents the 'Display Style' attribute name.
        /// </summary>
        DisplayStyle    = 3
        }

    /// <summary>
    /// Represents a special value of a clip volume attribute.
    /// </summary>
    internal enum ClipVolumeSpecialAttributeValue
        {
        /// <summary>
        /// Enabled is 0, so a zero or default value means Enabled.
        /// </summary>
        Enabled		= 0,
        Disabled	= 1
        }

    /// <summary>
    /// Represents a clip volume direction.
    /// </summary>
    internal enum ClipVolumeDirection
        {
        /// <summary>
        /// Represents the forward direction.
        /// </summary>
        Forward     = 0,
        /// <summary>
        /// Represents the backward direction.
        /// </summary>
        Backward    = 1,
        /// <summary>
        /// Represents the cut direction.
        /// </summary>
        Cut         = 2,
        /// <summary>
        /// Represents the outside direction.
        /// </summary>
        Outside     = 3
        }
    }

namespace Bentley.ViewAttributesDialog.SavedViewsPanels
    {
    /// <summary>
    /// Local is 0, so a default value reads as Local.
    /// </summary>
    internal enum NamedViewStatus
        {
        Local					= 0,
        Library					= 1,
        MatchesLibrary			= 2,
        DoesNotMatchLibrary		= 3
        }
    }

namespace Bentley.ViewAttributesDialog.Core
    {
    /// <summary>
    /// None is 0 and marks a node with no check state; it is distinct from Unchecked, which is 1.
    /// </summary>
    internal enum TriStateTreeNodeState
        {
        None        = 0,
        Unchecked   = 1,
        Checked     = 2,
        Mixed       = 3
        }
    }

namespace Bentley.ViewAttributesDialog
    {
    /// <summary>
    /// Represents the different view display attributes modifiable within a view attributes dialog.
    /// </summary>
    internal enum DisplayAttributeFlag
        {
        /// <summary>
        /// Represents the 'ACS Triad' attribute.
        /// </summary>
        ACSTriad = 0,
        /// <summary>
        /// Represents the 'Boundary Display' attribute.
        /// </summary>
        BoundaryDisplay = 2,
        /// <summary>
        /// Represents the 'Camera' attribute.
        /// </summary>
        Camera = 3,
        /// <summary>
        /// Represents the 'Clip Back' attribute.
        /// </summary>
        ClipBack = 4,
        /// <summary>
        /// Represents the 'Clip Front' attribute.
        /// </summary>
        ClipFront = 5,
        /// <summary>
        /// Represents the 'Clip Volume' attribute.
        /// </summary>
        ClipVolume = 6,
        /// <summary>
        /// Represents the 'Constructions' attribute.
        /// </summary>
        Constructions = 7,
        /// <summary>
        /// Represents the 'Dimensions' attribute.
        /// </summary>
        Dimensions = 8,
        /// <summary>
        /// Represents the 'Data Fields' attribute.
        /// </summary>
        DataFields = 9,
        /// <summary>
        /// Represents the 'Displayset' attribute.
        /// </summary>
        Displayset = 10,
        /// <summary>
        /// Represents the 'Fast Cells' attribute.
        /// </summary>
        FastCells = 11,
        /// <summary>
        /// Represents the 'Fast Curves' attribute.
        /// </summary>
        FastCurves = 12,
        /// <summary>
        /// Represents the 'Fill' attribute.
        /// </summary>
        Fill = 13,
        /// <summary>
        /// Represents the 'Grid' attribute.
        /// </summary>
        Grid = 14,
        /// <summary>
        /// Represents the 'Level Overrides' attribute.
        /// </summary>
        LevelOverrides = 16,
        /// <summary>
        /// Represents the 'Lines Styles' attribute.
        /// </summary>
        LinesStyles = 17,
        /// <summary>
        /// Represents the 'Line Weights' attribute.
        /// </summary>
        LineWeights = 18,
        /// <summary>
        /// Represents the 'Hud Markers' attribute.
        /// </summary>
        HudMarkers = 15,
        /// <summary>
        /// Represents the 'Patterns' attribute.
        /// </summary>
        Patterns = 19,
        /// <summary>
        /// Represents the 'Pattern Maps' attribute.
        /// </summary>
        PatternAndBumpMaps = 20,
        /// <summary>
        /// Represents the 'Default Lighting' attribute.
        /// </summary>
        DefaultLighting = 21,
        /// <summary>
        /// Represents the 'Tags' attribute.
        /// </summary>
        Tags = 22,
        /// <summary>
        /// Represents the 'Text Nodes' attribute.
        /// </summary>
        TextNodes = 24,
        /// <summary>
        /// Represents the 'Text' attribute.
        /// </summary>
        Text = 23,
        /// <summary>
        /// Represents the 'Transparency' attribute.
        /// </summary>
        Transparency = 25,
        /// <summary>
        /// Represents the 'Background' attribute.
        /// </summary>
        Background = 1
        }
    }
