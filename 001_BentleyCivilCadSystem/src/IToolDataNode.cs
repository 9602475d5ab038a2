using System;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;

namespace Bentley.Civil.CadSystem
{
    /// <summary>
    /// This interface represents the a UI ToolSettings node
    /// </summary>
    public interface IToolDataNode
    {
        /// <summary>
        /// Returns whether this node is applicationData only.
        /// </summary>
        bool IsApplicationData
        {
            get;
        }

        /// <summary>
        /// Find an ECInstance with the given ECClass in the data with this node.
        /// </summary>
        /// <param name="ecClass">ECClass for the instance you are looking for</param>
        IECInstance FindECInstance(IECClass ecClass);

        /// <summary>
        /// Name of the node
        /// </summary>
        string Name{get;}

        /// <summary>
        /// UI Type of the given node.
        /// </summary>
        UIType UIType{get;}

        /// <summary>
        /// Returns whether this node is read only.
        /// </summary>
        bool IsReadOnly
        {
            get;
        }

        /// <summary>
        /// Returns the list of ECInstance container for this node
        /// </summary>
        ECInstanceList ECInstanceList
        {
            get;
        }

        /// <summary>
        /// Write this node back to settings
        /// </summary>
        void Write();
    }

    /// <summary>
    /// This enum denote the UI Type of a given ToolSetting node
    /// </summary>
    public enum UIType
    {
        /// <summary>
        /// Only valid in situations where no UIType applies.
        /// </summary>
        None = 0,
        /// <summary>
        /// This node references the fully qualified name of a particular tool whose UI
        /// settings are to be displayed at the current point in the UI tree.
        /// </summary>
        NamedTool = 1,
        /// <summary>
        /// Values are not in declaration order: NamedToolRef is 3 and UserMenuItem is 4. Match on
        /// name or value, never on position.
        /// </summary>
        ToolContainer = 2,
        UserMenuItem = 4,
        /// <summary>
        /// Declared last but numbered between ToolContainer and UserMenuItem. Renumbering it
        /// changes stored or compared values.
        /// </summary>
        NamedToolRef = 3,
    }

}
