using System;
using Bentley.ECObjects;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using Bentley.MicroStation.Templates.Support;

/// <summary>
/// Creates the standard detailing style: one instance of the style class, every marker's parts set from the active
/// settings, held in the "Standard" node of the active file in the detailing style tree.
/// </summary>
public partial class DetailingStyleCreator
{
    public const string StandardStyleName = "Standard";
    public const string StyleClassName = "DetailingSymbolStyle";

    private static ECXDataTree s_styleTree;
    private static IECSchema s_styleSchema;

    /// <summary>The detailing styles of the open files.</summary>
    public static ECXDataTree StyleTree
    {
        get
        {
            if (null == s_styleTree)
                s_styleTree = new ECXDataTree("DetailingSymbolStyles");
            return s_styleTree;
        }
    }

    /// <summary>
    /// The style schema: the style class holds a struct per marker, each with its Level and its parts; a part
    /// holds Cell, Weight, Color and Style (the leader and the detail area take no cell).
    /// </summary>
    public static IECSchema StyleSchema
    {
        get
        {
            if (null != s_styleSchema)
                return s_styleSchema;
            ECClass part = CreatePartClass("SymbolPart", true);
            ECClass linePart = CreatePartClass("SymbolLinePart", false);
            ECClass style = new ECClass(StyleClassName);
            style.Add(new ECProperty("SectionMarker", CreateMarkerClass("SectionMarkerStyle", part, linePart, "MainTerminator", "MainWing", "-Leader", "TailTerminator", "TailWing")));
            style.Add(new ECProperty("DetailMarker", CreateMarkerClass("DetailMarkerStyle", part, linePart, "MainTerminator", "-DetailArea", "-Leader")));
            style.Add(new ECProperty("PlanMarker", CreateMarkerClass("PlanMarkerStyle", part, linePart, "MainTerminator", "MainWing", "-Leader", "TailTerminator", "TailWing")));
            style.Add(new ECProperty("ElevationMarker", CreateMarkerClass("ElevationMarkerStyle", part, linePart, "MainTerminator", "MainWing")));
            style.Add(new ECProperty("DrawingViewMarker", CreateMarkerClass("DrawingViewMarkerStyle", part, linePart, "MainTerminator", "Title")));
            style.Add(new ECProperty("TitleText", CreateMarkerClass("TitleTextStyle", part, linePart, "Title")));
            ECSchema schema = new ECSchema("DetailingSymbolStyle", 1, 0, "dss");
            schema.AddClass(part);
            schema.AddClass(linePart);
            schema.AddClass(style);
            return s_styleSchema = schema;
        }
    }

    private static ECClass CreatePartClass(string name, bool hasCell)
    {
        ECClass part = new ECClass(name, true);
        if (hasCell)
            part.Add(new ECProperty("Cell", ECObjects.StringType));
        part.Add(new ECProperty("Weight", ECObjects.IntegerType));
        part.Add(new ECProperty("Color", new ECPrimitiveType("ElementColor", typeof(ElementColor))));
        part.Add(new ECProperty("Style", ECObjects.StringType));
        return part;
    }

    /// <summary>A marker struct: its Level and its parts; a part named with a leading '-' has no cell.</summary>
    private static ECClass CreateMarkerClass(string name, ECClass part, ECClass linePart, params string[] parts)
    {
        ECClass marker = new ECClass(name, true);
        marker.Add(new ECProperty("Level", ECObjects.StringType));
        foreach (string partName in parts)
        {
            if (partName.StartsWith("-"))
                marker.Add(new ECProperty(partName.Substring(1), linePart));
            else
                marker.Add(new ECProperty(partName, part));
        }
        return marker;
    }

    /// <summary>
    /// Fills a new style instance from the active settings and keeps it in the active file's "Standard" node; a
    /// file that already has the node keeps it as it is. Returns the node.
    /// </summary>
    public ECXDataTreeNode Create()
    {
        ECXDataTree tree = StyleTree;
        DgnFileEntry file = tree.CurrentFile;
        if (null == file)
        {
            file = new DgnFileEntry(tree, Session.Instance.GetActiveFileName(), true);
            tree.Files.Insert(0, file);
        }
        m_styleDataNode = file.Nodes[StandardStyleName];
        if (null != m_styleDataNode)
            return m_styleDataNode;

        IECInstance instance = StyleSchema.GetClass(StyleClassName).CreateInstance();
        AddSectionCalloutProperties(instance);
        AddDetailCalloutProperties(instance);
        AddPlanCalloutProperties(instance);
        AddElevationCalloutProperties(instance);
        AddDrawingTitleProperties(instance);
        AddTitleTextProperties(instance);

        ECInstanceList instances = new ECInstanceList();
        instances.Add(instance);
        m_styleDataNode = new ECXDataTreeNode(StandardStyleName, instances);
        file.Nodes.Add(m_styleDataNode);
        return m_styleDataNode;
    }
}
