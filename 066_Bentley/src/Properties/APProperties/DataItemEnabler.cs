/*
 * Builds the property-pane instance for a feature node, or for a single data item node. It fetches
 * or creates the lightweight class named after the feature's tool, clears it, refills it with one
 * property per visible data item, and returns an instance created for the node. A moniker item
 * becomes a point when its moniker type is a static point and a string otherwise; other items go
 * through AddDatumProperty. CreateTypes builds the shared lightweight types, each wired to a value
 * delegate, and they are reused for every property.
 */
using System.Runtime.InteropServices;

using Mstn = Bentley.Internal.MicroStation;

using Ustn = Bentley.Ustn;
using Bentley.Ustn.Editor;
using Bentley.Ustn.Element;
using Bentley.Ustn.Relationship;
using Bentley.Ustn.ExceptionHandling;

using System.Windows.Forms;


using Bentley.ECObjects;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.UI;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Persistence.Query;
using Bentley.ECObjects.Persistence.Retrieval;
using Bentley.ECObjects.Lightweight;

namespace Bentley.Properties.APProperties
{
    partial class DataItemEnabler : NavPropertyEnabler
	{
	/// <summary>
	/// Returned by Schema. When it is null, GetFeatureClass returns null and GetProperties fails.
	/// </summary>
	IECSchema m_schema;
	/// <summary>
	/// Category attached to every moniker property.
	/// </summary>
	IECInstance m_category;
	
	LightweightInt32ExType m_int32Type;
	LightweightDoubleExType m_doubleType;
	LightweightStringType m_stringType;

	LightweightStringType m_defaultType;

	LightweightPoint3dType m_vectorType;
	LightweightBooleanType m_booleanType;
	LightweightPoint3dType m_angle3dType;
	LightweightPoint3dType m_point3dType;
	LightweightInt32ExType m_replicatorType;
	
	void GetReplicatorDelegate(ref int intValue, ref string stringValue, object instanceData, object propData, int arrayIndex, IECPropertyValue v)
	    {
	    }


	void SetReplicatorDelegate(object instanceData, object propData, int arrayIndex, IECPropertyValue v, int intValue, string stringValue)
	    {
	    }

	[return: MarshalAs(UnmanagedType.U1)]
	bool AddMonikerProperty(LightweightClass lwClass, DataItemNode node)
	    {
	    // Invisible items and non-monikers add nothing and return false, which leaves hasProps
	    // unchanged in GetProperties.
	    if (null == lwClass || null == node || !node.IsVisible || !node.IsMoniker) return false;

	    // The prefix uses the id cast to ushort. For example, id 3 gives "E3" with sort 997, so a
	    // higher id sorts lower. An id above 1000 makes the sort value negative.
	    string prefix = string.Format("E{0}", (ushort) node.CurrentId);
	    int sort = 1000 - node.CurrentId;
	    bool readOnly = node.IsReadOnly;

	    LightweightProperty lwProp;
	    if (MonikerType.StaticPoint == node.MonikerType)
		{
		// Static-point monikers appear as a 3D point and follow the node's read-only flag.
		lwProp = PropertyUtil.CreatePoint3dProperty(prefix, node.Name, m_point3dType, node, sort, m_category, readOnly);
		}
	    else
		{
                // Every other moniker appears as a string and always gets true for the read-only
                // argument, whatever node.IsReadOnly says.
                lwProp = PropertyUtil.CreateProperty(prefix, node.Name, m_stringType, node, sort, m_category, true);
		}

	    if (null != lwProp)
		{
                lwClass.Add(lwProp);
		return true;
		}

	    return false;
	    }

	[return: MarshalAs(UnmanagedType.U1)]
	bool AddProperty(LightweightClass lwClass, DataItemNode node)
	    {
	    // A child that is not a DataItemNode arrives here as null through the as cast and is
	    // skipped.
	    if (null == lwClass || null == node) return false;
	    if (node.IsMoniker) return AddMonikerProperty(lwClass, node);

	    return AddDatumProperty(lwClass, node);
	    }

	#region TypeHandling

	/// <summary>
	/// Must run before AddMonikerProperty, which hands m_point3dType and m_stringType to the
	/// properties it creates.
	/// </summary>
	void CreateTypes()
	    {
            m_int32Type = new LightweightInt32ExType(new LightweightInt32ExType.ValueDelegate(GetInt32Delegate), null);
	    m_doubleType = new LightweightDoubleExType(new LightweightDoubleExType.ValueDelegate(GetDoubleDelegate), null);

	    m_stringType = new LightweightStringType(new LightweightStringType.ValueDelegate(GetStringDelegate), null);

	    m_booleanType = new LightweightBooleanType(new LightweightBooleanType.ValueDelegate(GetBooleanDelegate), null);
	    m_vectorType = new LightweightPoint3dType(new LightweightPoint3dType.ValueDelegate(GetVectorDelegate), null);
	    m_angle3dType = new LightweightPoint3dType(new LightweightPoint3dType.ValueDelegate(GetAngle3dDelegate), null);
	    m_point3dType = new LightweightPoint3dType(new LightweightPoint3dType.ValueDelegate(GetPoint3dDelegate), null);
	    m_replicatorType = new LightweightInt32ExType(new LightweightInt32ExType.ValueDelegate(GetReplicatorDelegate), null);
            m_defaultType = new LightweightStringType(new LightweightStringType.ValueDelegate(GetDefaultDelegate), null);
	    }
	#endregion

	///////////////////////////////////////////////////////////

	public override PropertyStatus GetProperties (ECInstanceList instances, object @object)
	    { 
	    // Every failure in this method returns the status cast from -1.
	    if (null == instances || null == @object) return (PropertyStatus) (-1);

	    // Get the dataItem node
	    DataBaseNode node = @object as DataBaseNode;

            // Get the feature node class:
            LightweightClass lwClass = GetFeatureClass(Schema, node);
	    // node is null when the object was not a DataBaseNode. GetFeatureClass also returns null
	    // for a node with no feature or a feature with an empty tool name.
	    if (null == node || null == lwClass) return (PropertyStatus) (-1);

	    // The class is shared in the schema by tool name, so clearing it first drops properties
	    // left from an earlier call.
	    lwClass.Clear();
	    // Children are filled before the loop, so a feature node lists its current data items.
	    node.FillChildren();

	    // Create the lwclass featurenode
	    bool hasProps = false;
            if (null != node as FeatureNode) // Featurenode
		{
		// Uses |= so every child is tried even after one succeeds. For example, results false,
		// true, false give true.
		foreach (DataBaseNode item in node.Children) hasProps |= AddProperty(lwClass, item as DataItemNode);
		}
	    else if (null != node as DataItemNode) // DataItemNode
		{
                hasProps = AddProperty(lwClass, node as DataItemNode);
		}

	    // A class with no properties yields no instance and a failure status.
	    if (!hasProps) return (PropertyStatus) (-1);

	    // The instance is created for the node that was passed in.
	    instances.Add(lwClass.CreateInstance(node));
	    return PropertyStatus.Success;
	    }

	public override IECSchema Schema { get { return m_schema; } }
	}
}
