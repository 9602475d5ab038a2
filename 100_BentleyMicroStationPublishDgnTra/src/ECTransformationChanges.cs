using System;
using System.Xml.Serialization;
using Bentley.ECObjects.Schema;

namespace Bentley.MicroStation.PublishDgn.TransformationControls
{
    /// <summary>
    /// Enum of Changes that can Happen on EC Types
    /// </summary>
    public enum ActionType { Filter = 1, Rename = 2, Revert = 4 };

    /// <summary>
    /// Node Types used in EC BrowserControl
    /// </summary>
    public enum NodeType { SchemaNode = 0, ClassNode = 1, PropertyNode = 2, DerivedClassNode = 3, DerivedPropertyNode = 4, BaseTypesNode = 5, DerivedTypesNode = 6, BaseClassNode = 7, BasePropertyNode = 8 };


}
