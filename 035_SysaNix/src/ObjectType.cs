using System;

namespace SysaNix
{

	/// <summary>
    /// Types of objects
    /// </summary>
	public enum ObjectType
	{
		/// <summary>
		/// Category of an object; Undefined is the zero default value.
		/// </summary>
		Undefined,
		Geometric,
		Graphic,
		GraphDoc,
		Attribute,
		Pattern,
		Style,
		Layer,
		ProjectDoc,
		Structure,
		Symbol
	}
}
