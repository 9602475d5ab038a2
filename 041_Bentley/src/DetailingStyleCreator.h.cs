/*
 * Fills an EC instance with default symbology for detailing markers. For each marker kind, a
 * separate method writes the level and, for every part of that marker, its weight, color and line
 * style, and most parts also get a cell entry. Level, weight and style come straight from the
 * current Settings values, read at the moment each method runs. Every color slot receives one
 * ElementColor that GetColor builds on first use and caches in m_color. The Add methods can run in
 * any order, and each one writes only the properties under its own prefix.
 */
using Bentley.MicroStation.Templates.Support;
using Bentley.Internal.MicroStation.Elements;
using Bentley.ECObjects.Instance;
using System.Runtime.InteropServices;

public partial class DetailingStyleCreator
{
    private ECXDataTreeNode m_styleDataNode;
    /// <summary>
    /// Lazily built color shared by every Color property; null means GetColor has not yet run for
    /// this creator.
    /// </summary>
    private ElementColor m_color;
    private bool m_createStandard;

    /// <summary>
    /// Builds the color only on the first call, seeding it with ColorSupport.ActiveMSMatchingColor
    /// and then calling MatchActiveSettings. Later calls return that same object, so active
    /// settings that change after the first call are not reflected in this creator's color.
    /// </summary>
    private ElementColor GetColor()
    {
        if (null == m_color)
        {
            // The local and the field refer to one object, so MatchActiveSettings is called on the
            // cached instance itself.
            ElementColor color = m_color = new ElementColor(ColorSupport.ActiveMSMatchingColor);
            color.MatchActiveSettings();
        }
        return m_color;
    }

    /// <summary>
    /// Title text has a single Title part, and its Cell is set to TitleText instead of the empty
    /// string that the marker methods write.
    /// </summary>
    private void AddTitleTextProperties(IECInstance instance)
    {
        // Settings are read at call time, so two calls separated by a settings change can write
        // different level, weight and style values.
        instance["TitleText.Level"].StringValue = Bentley.Internal.MicroStation.Settings.Level;
        instance["TitleText.Title.Cell"].StringValue = "TitleText";
        instance["TitleText.Title.Weight"].IntValue = Bentley.Internal.MicroStation.Settings.LineWeight;
        // Color is written through NativeValue because the value is an ElementColor object rather
        // than a string or an integer.
        instance["TitleText.Title.Color"].NativeValue = this.GetColor();
        instance["TitleText.Title.Style"].StringValue = Bentley.Internal.MicroStation.Settings.LineStyleName;
    }

    /// <summary>
    /// Writes five parts: main terminator, main wing, leader, tail terminator and tail wing. The
    /// leader alone gets no Cell entry. AddPlanCalloutProperties writes the same parts and values
    /// under the PlanMarker prefix.
    /// </summary>
    private void AddSectionCalloutProperties(IECInstance instance)
    {
        instance["SectionMarker.Level"].StringValue = Bentley.Internal.MicroStation.Settings.Level;
        instance["SectionMarker.MainTerminator.Cell"].StringValue = string.Empty;
        instance["SectionMarker.MainTerminator.Weight"].IntValue = Bentley.Internal.MicroStation.Settings.LineWeight;
        instance["SectionMarker.MainTerminator.Color"].NativeValue = this.GetColor();
        instance["SectionMarker.MainTerminator.Style"].StringValue = Bentley.Internal.MicroStation.Settings.LineStyleName;
        instance["SectionMarker.MainWing.Cell"].StringValue = string.Empty;
        instance["SectionMarker.MainWing.Weight"].IntValue = Bentley.Internal.MicroStation.Settings.LineWeight;
        instance["SectionMarker.MainWing.Color"].NativeValue = this.GetColor();
        instance["SectionMarker.MainWing.Style"].StringValue = Bentley.Internal.MicroStation.Settings.LineStyleName;
        instance["SectionMarker.Leader.Weight"].IntValue = Bentley.Internal.MicroStation.Settings.LineWeight;
        instance["SectionMarker.Leader.Color"].NativeValue = this.GetColor();
        instance["SectionMarker.Leader.Style"].StringValue = Bentley.Internal.MicroStation.Settings.LineStyleName;
        instance["SectionMarker.TailTerminator.Cell"].StringValue = string.Empty;
        instance["SectionMarker.TailTerminator.Weight"].IntValue = Bentley.Internal.MicroStation.Settings.LineWeight;
        instance["SectionMarker.TailTerminator.Color"].NativeValue = this.GetColor();
        instance["SectionMarker.TailTerminator.Style"].StringValue = Bentley.Internal.MicroStation.Settings.LineStyleName;
        instance["SectionMarker.TailWing.Cell"].StringValue = string.Empty;
        instance["SectionMarker.TailWing.Weight"].IntValue = Bentley.Internal.MicroStation.Settings.LineWeight;
        instance["SectionMarker.TailWing.Color"].NativeValue = this.GetColor();
        instance["SectionMarker.TailWing.Style"].StringValue = Bentley.Internal.MicroStation.Settings.LineStyleName;
    }

    /// <summary>
    /// Detail markers have a main terminator, a detail area and a leader; only the main terminator
    /// gets a Cell entry.
    /// </summary>
    private void AddDetailCalloutProperties(IECInstance instance)
    {
        instance["DetailMarker.Level"].StringValue = Bentley.Internal.MicroStation.Settings.Level;
        instance["DetailMarker.MainTerminator.Cell"].StringValue = string.Empty;
        instance["DetailMarker.MainTerminator.Weight"].IntValue = Bentley.Internal.MicroStation.Settings.LineWeight;
        instance["DetailMarker.MainTerminator.Color"].NativeValue = this.GetColor();
        instance["DetailMarker.MainTerminator.Style"].StringValue = Bentley.Internal.MicroStation.Settings.LineStyleName;
        instance["DetailMarker.DetailArea.Weight"].IntValue = Bentley.Internal.MicroStation.Settings.LineWeight;
        instance["DetailMarker.DetailArea.Color"].NativeValue = this.GetColor();
        instance["DetailMarker.DetailArea.Style"].StringValue = Bentley.Internal.MicroStation.Settings.LineStyleName;
        instance["DetailMarker.Leader.Weight"].IntValue = Bentley.Internal.MicroStation.Settings.LineWeight;
        instance["DetailMarker.Leader.Color"].NativeValue = this.GetColor();
        instance["DetailMarker.Leader.Style"].StringValue = Bentley.Internal.MicroStation.Settings.LineStyleName;
    }

    /// <summary>
    /// Writes the same five parts and values as the section callout, differing only in the
    /// PlanMarker prefix.
    /// </summary>
    private void AddPlanCalloutProperties(IECInstance instance)
    {
        instance["PlanMarker.Level"].StringValue = Bentley.Internal.MicroStation.Settings.Level;
        instance["PlanMarker.MainTerminator.Cell"].StringValue = string.Empty;
        instance["PlanMarker.MainTerminator.Weight"].IntValue = Bentley.Internal.MicroStation.Settings.LineWeight;
        instance["PlanMarker.MainTerminator.Color"].NativeValue = this.GetColor();
        instance["PlanMarker.MainTerminator.Style"].StringValue = Bentley.Internal.MicroStation.Settings.LineStyleName;
        instance["PlanMarker.MainWing.Cell"].StringValue = string.Empty;
        instance["PlanMarker.MainWing.Weight"].IntValue = Bentley.Internal.MicroStation.Settings.LineWeight;
        instance["PlanMarker.MainWing.Color"].NativeValue = this.GetColor();
        instance["PlanMarker.MainWing.Style"].StringValue = Bentley.Internal.MicroStation.Settings.LineStyleName;
        instance["PlanMarker.Leader.Weight"].IntValue = Bentley.Internal.MicroStation.Settings.LineWeight;
        instance["PlanMarker.Leader.Color"].NativeValue = this.GetColor();
        instance["PlanMarker.Leader.Style"].StringValue = Bentley.Internal.MicroStation.Settings.LineStyleName;
        instance["PlanMarker.TailTerminator.Cell"].StringValue = string.Empty;
        instance["PlanMarker.TailTerminator.Weight"].IntValue = Bentley.Internal.MicroStation.Settings.LineWeight;
        instance["PlanMarker.TailTerminator.Color"].NativeValue = this.GetColor();
        instance["PlanMarker.TailTerminator.Style"].StringValue = Bentley.Internal.MicroStation.Settings.LineStyleName;
        instance["PlanMarker.TailWing.Cell"].StringValue = string.Empty;
        instance["PlanMarker.TailWing.Weight"].IntValue = Bentley.Internal.MicroStation.Settings.LineWeight;
        instance["PlanMarker.TailWing.Color"].NativeValue = this.GetColor();
        instance["PlanMarker.TailWing.Style"].StringValue = Bentley.Internal.MicroStation.Settings.LineStyleName;
    }

    /// <summary>
    /// Elevation markers get only a main terminator and a main wing, both with empty Cell entries.
    /// </summary>
    private void AddElevationCalloutProperties(IECInstance instance)
    {
        instance["ElevationMarker.Level"].StringValue = Bentley.Internal.MicroStation.Settings.Level;
        instance["ElevationMarker.MainTerminator.Cell"].StringValue = string.Empty;
        instance["ElevationMarker.MainTerminator.Weight"].IntValue = Bentley.Internal.MicroStation.Settings.LineWeight;
        instance["ElevationMarker.MainTerminator.Color"].NativeValue = this.GetColor();
        instance["ElevationMarker.MainTerminator.Style"].StringValue = Bentley.Internal.MicroStation.Settings.LineStyleName;
        instance["ElevationMarker.MainWing.Cell"].StringValue = string.Empty;
        instance["ElevationMarker.MainWing.Weight"].IntValue = Bentley.Internal.MicroStation.Settings.LineWeight;
        instance["ElevationMarker.MainWing.Color"].NativeValue = this.GetColor();
        instance["ElevationMarker.MainWing.Style"].StringValue = Bentley.Internal.MicroStation.Settings.LineStyleName;
    }

    /// <summary>
    /// Writes a main terminator and a Title part, both with empty Cell entries, unlike
    /// AddTitleTextProperties, which names its cell.
    /// </summary>
    private void AddDrawingTitleProperties(IECInstance instance)
    {
        instance["DrawingViewMarker.Level"].StringValue = Bentley.Internal.MicroStation.Settings.Level;
        instance["DrawingViewMarker.MainTerminator.Cell"].StringValue = string.Empty;
        instance["DrawingViewMarker.MainTerminator.Weight"].IntValue = Bentley.Internal.MicroStation.Settings.LineWeight;
        instance["DrawingViewMarker.MainTerminator.Color"].NativeValue = this.GetColor();
        instance["DrawingViewMarker.MainTerminator.Style"].StringValue = Bentley.Internal.MicroStation.Settings.LineStyleName;
        instance["DrawingViewMarker.Title.Cell"].StringValue = string.Empty;
        instance["DrawingViewMarker.Title.Weight"].IntValue = Bentley.Internal.MicroStation.Settings.LineWeight;
        instance["DrawingViewMarker.Title.Color"].NativeValue = this.GetColor();
        instance["DrawingViewMarker.Title.Style"].StringValue = Bentley.Internal.MicroStation.Settings.LineStyleName;
    }

    /// <summary>
    /// MarshalAs U1 passes the bool as one byte to native callers. The color starts null so that
    /// GetColor builds it on first use.
    /// </summary>
    public DetailingStyleCreator([MarshalAs(UnmanagedType.U1)] bool m_createStandards)
    {
        m_color = null;
        m_styleDataNode = null;
        m_createStandard = m_createStandards;
    }
}
