#region Using directives

using SysaNix;
using System;
using System.IO;

#endregion

namespace TortaTix.Roads.Sections.Template
{
	/// <summary>
	/// Specifies a collection of <see cref="CPTemplateObject"/>
	/// </summary>
	public class CPTemplateObjectCollection: System.Collections.Generic.List<CPTemplateObject>
	{

		#region Methods

		/// <summary>
		/// Restores the current instance from the specified data stream
		/// </summary>
		/// <param name="binStream">The <see cref="BinaryReader">data stream</see></param>
		public void SerializeIn(BinaryReader binStream)
		{
			// Loading replaces the contents instead of appending to them.
			Clear();

			// version
			int version = binStream.ReadInt32();
			// Any version other than 1 reads nothing beyond the version int, which leaves the
			// collection empty and the rest of the item data unread in the stream.
			if (version == 1)
			{
				// count of items
				int count = binStream.ReadInt32();
				// loop
				for (int i = 0; i < count; i++)
				{
					// firstly the object type is read
					TemplateObject objType = (TemplateObject)binStream.ReadInt32();

					// Each item is preceded by its type code, which picks the concrete class to
					// build before that class reads its own fields. SerializeOut must write the
					// same code first.
					CPTemplateObject obj = null;
					switch (objType)
					{
						case TemplateObject.Generic:
							obj = new CPTemplateObject();
							break;
						case TemplateObject.Platform:
							obj = new CPPlatform();
							break;
						case TemplateObject.Embankment:
							obj = new CPEmbankment();
							break;
						case TemplateObject.Element:
							obj = new CPTemplateElement();
							break;
						case TemplateObject.Pavement:
							obj = new CPPavement();
							break;
						case TemplateObject.Point:
							obj = new CPTemplatePoint();
							break;
						case TemplateObject.Median:
							obj = new CPMedian();
							break;
						case TemplateObject.Template:
							obj = new CPTemplate();
							break;
						default:
						// An unknown type code stops the whole load, because the size of the
						// unread item cannot be known.
						throw new NotSupportedException("TemplateObject: " + objType.ToString() + " not supported");
					}

					obj.SerializeIn(binStream);
					this.Add(obj);
				}
			}
		}

		/// <summary>
		/// Stores the current instance to the specified data stream
		/// </summary>
		/// <param name="binStream">The <see cref="BinaryWriter">data stream</see></param>
		public void SerializeOut(BinaryWriter binStream)
		{
			// version
			int version = 1;
			binStream.Write(version);

			// count of objects
			binStream.Write(this.Count);
			// loop
			foreach (CPTemplateObject o in this)
			{
				// firstly the object type
				binStream.Write((int)o.TemplateObjectType);
				// then the object
				o.SerializeOut(binStream);
			}

		}

		#endregion

	}
}
