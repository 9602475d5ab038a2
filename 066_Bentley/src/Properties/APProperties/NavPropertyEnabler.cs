
/*
 * Base for the navigation enablers. It finds or creates lightweight classes in a schema: one per
 * feature tool name, plus a single shared Locator class. Classes created here are added to the
 * schema, so later calls with the same name get the same object. The default GetProperties and
 * Schema report failure and null until a subclass overrides them.
 */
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
    abstract class NavPropertyEnabler
       {

	protected  static LightweightClass GetFeatureClass(IECSchema schema, DataBaseNode node)
	    {
	    if (null == schema || null == node) return null;

	    FeatureNode featureNode = node as FeatureNode;

	    // Get the parent
	    if (null == featureNode)
		{
		// A data item node uses its parent feature; any other node type yields null.
		if (null != node as DataItemNode) featureNode = node.Parent as FeatureNode;
		if (null == featureNode) return null;
		}

	    // Without a tool name there is no class name, so the node gets no properties.
	    if (string.IsNullOrEmpty(featureNode.ToolName)) return null;

            // Get the class
	    string toolName = featureNode.ToolName;
	    LightweightClass lwClass = schema[toolName] as LightweightClass;
	    if (null == lwClass)
		{
                // Added to the schema, so the next call for this tool name finds it.
                lwClass = new LightweightClass(toolName);
		schema.AddClass(lwClass);
		}

	    return lwClass;
	    }

	protected static LightweightClass GetLocatorClass(IECSchema schema, DataBaseNode node)
	    {
	    if (null == schema || null == node) return null;

	    // Get the class
	    LightweightClass lwClass = schema ["Locator"] as LightweightClass;
	    if (null == lwClass)
		{
                // Created once per schema, after which every locator lookup returns this same
                // class.
                lwClass = new LightweightClass("Locator");
		schema.AddClass(lwClass);
		}
	    return lwClass;
	    }

	public virtual PropertyStatus GetProperties(ECInstanceList instances, object @object)
	    {
	    // Both enablers in this program override this default failure status.
	    return (PropertyStatus) (-1);
	    }

	public virtual Bentley.ECObjects.Schema.IECSchema Schema { get { return null; } }
	}
}
