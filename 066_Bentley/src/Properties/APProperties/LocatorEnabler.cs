/*
 * Builds the property-pane instance that shows an element's placement: base coordinate system,
 * translation, angle and scale. For an element node it uses the node directly. For any other node
 * it climbs to the owning feature node and takes that feature's element node, and fails if none is
 * found. The shared Locator lightweight class is cleared and refilled on every call, and the
 * instance is created for the element node.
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
    partial class LocatorEnabler : NavPropertyEnabler
	{
	/// <summary>
	/// Returned by Schema. When it is null, GetLocatorClass returns null and GetProperties fails.
	/// </summary>
	IECSchema m_schema;
	IECInstance m_category;

	LightweightPoint3dType m_originType;
	LightweightPoint3dType m_angleType;
	LightweightPoint3dType m_scaleType;
	LightweightPoint3dType m_axisXType;
	LightweightPoint3dType m_axisYType;
	LightweightPoint3dType m_axisZType;
	LightweightBaseCSType m_baseCSType;

    [return: MarshalAs(UnmanagedType.U1)]
    bool AddProperty(LightweightClass lwClass, ApmElemNode node, [MarshalAs(UnmanagedType.U1)] bool @lock)
	{
	if (null == lwClass || null == node) return false;
	// Either the lock of the node originally selected or the element node's own lock locks all
	// four properties.
	bool isLocked = @lock || node.IsLocked;

	// BaseCS
	LightweightProperty lwBaseCS = PropertyUtil.CreateBaseCSProperty("BaseCS",LocalizableStrings.Get("BaseCS"), m_baseCSType, node, 1000, m_category, isLocked);
	lwClass.Add(lwBaseCS);

	// Origin
	LightweightProperty lwOrigin = PropertyUtil.CreatePoint3dProperty("Translation", LocalizableStrings.Get("Translation"), m_originType, node, 999, m_category, isLocked);
	lwClass.Add(lwOrigin);

	// Angle
	LightweightProperty lwAngle = PropertyUtil.CreateAngle3dProperty("Angle", LocalizableStrings.Get("Angle"), m_angleType, node, 998, m_category, isLocked);
	lwClass.Add(lwAngle);

	// Scale
	LightweightProperty lwScale = PropertyUtil.CreateScale3dProperty("Scale", LocalizableStrings.Get("Scale"), m_scaleType, node, 997, m_category, isLocked);
	lwClass.Add(lwScale);

	// Always true once both arguments are non-null.
	return true;
	}




	////////////////////////////////////////////////////////////////
	
	#region TypeHandling

	void CreateTypes()
	    {

	    // Define common type delegates on user level with no write support
	    m_originType = new LightweightPoint3dType(new LightweightPoint3dType.ValueDelegate(GetOriginDelegate), null);
	    m_angleType = new LightweightPoint3dType(new LightweightPoint3dType.ValueDelegate (GetAngleDelegate), null);
	    m_scaleType = new LightweightPoint3dType(new LightweightPoint3dType.ValueDelegate (GetScaleDelegate), null);
	    m_axisXType = new LightweightPoint3dType(new LightweightPoint3dType.ValueDelegate (GetAxisXDelegate), null);
	    m_axisYType = new LightweightPoint3dType(new LightweightPoint3dType.ValueDelegate (GetAxisYDelegate), null);
	    m_axisZType = new LightweightPoint3dType(new LightweightPoint3dType.ValueDelegate(GetAxisZDelegate), null);
	    m_baseCSType = new LightweightBaseCSType(new LightweightBaseCSType.ValueDelegate(GetBaseCSDelegate), null);
	    }
	#endregion

	public override PropertyStatus GetProperties(ECInstanceList instances, object @object)
	    {
	    if (null == instances || null == @object) return (PropertyStatus) (-1);

	    // Get the dataItem node
	    DataBaseNode node = @object as DataBaseNode;

            // Get the locator class:
            LightweightClass lwClass = GetLocatorClass(Schema, node);
	    // GetLocatorClass returns null for a null schema or node, and either case gives the
	    // failure status.
	    if (null == node || null == lwClass) return (PropertyStatus) (-1);

	    // The Locator class is shared by name in the schema, so it is cleared before it is
	    // refilled.
	    lwClass.Clear();
	    node.FillChildren();

	    ApmElemNode elemNode = @object as ApmElemNode;
	    // The lock is read from the node passed in, which may be a feature or data item node
	    // rather than the element node.
	    bool @lock = node.IsLocked;

	
 	    // Find parent elemNode if not 

            if (null == elemNode)
		{
                // The feature node found for this node, if there is one, supplies its parent
                // element node.
                FeatureNode featureNode = InfoUtil.GetFeatureNode(node);
		if (null != featureNode) elemNode = featureNode.ElementNode;

		if (null == elemNode) return (PropertyStatus) (-1);
		}

	    // Add the locator	       
	    if (!AddProperty(lwClass, elemNode, @lock)) return (PropertyStatus) (-1);

	    // Created for the element node rather than the selected node, so the values come from the
	    // element's placement.
	    instances.Add(lwClass.CreateInstance(elemNode));
	    return PropertyStatus.Success;
	    }

	public override IECSchema Schema { get { return m_schema; } }

	    }
	}
