using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Data;
using System.Runtime.CompilerServices;
using System.Reflection;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Xml.XPath;
using System.Linq;
using System.Globalization;

namespace Bentley.OgrUtility.Geospatial
{
	/// <summary>
	/// Static helpers for value parsing, string formatting, XML merging and querying, file and
	/// resource lookup, registry access and form layout. Holds no instance state.
	/// </summary>
	public class GeospatialUtility
	{

		#region XmlNodeListCollection Class
		/// <summary>
		/// This class wraps an XmlNodeList in a collection interface.
		/// This allows the system to treat a nodeList as a collection.
		/// </summary>
		public class XmlNodeListCollection : ICollection
		{
			/// <summary>
			/// May be null. Every member then acts as an empty collection, except GetEnumerator,
			/// which returns null instead of an empty enumerator.
			/// </summary>
			private XmlNodeList m_nodeList;
			/// <summary>
			/// Construct a collection from an XmlNodeList
			/// </summary>
			/// <param name="nodeList">the nodelist to wrap</param>
			public XmlNodeListCollection(XmlNodeList nodeList)
			{
				m_nodeList = nodeList;
			}
			#region ICollection Members

			/// <summary>
			/// The collection is never synchronized
			/// </summary>
			public bool IsSynchronized
			{
				get
				{
					return false;
				}
			}

			/// <summary>
			/// the number of items contained
			/// </summary>
			public int Count
			{
				get
				{
					if(m_nodeList == null)
					{
						return 0;
					}
					return m_nodeList.Count;
				}
			}

            public void CopyTo(Array array, int index)
			{
				if(m_nodeList == null)
				{
					return;
				}
				// Copies items in list order starting at array[index]. The array must hold index +
				// Count slots, or SetValue throws.
				for(int nodeIndex = 0; nodeIndex < this.Count; nodeIndex++)
				{
					array.SetValue(m_nodeList.Item(nodeIndex), index + nodeIndex);
				}
			}


			/// <summary>
			/// Always null
			/// </summary>
			public object SyncRoot
			{
				get
				{
					// A null SyncRoot leaves callers nothing to lock on. Callers must synchronize
					// access some other way.
					return null;
				}
			}

			#endregion

			#region IEnumerable Members

			/// <summary>
			/// Gets the enumerator to the underlying list
			/// </summary>
			/// <returns></returns>
			public IEnumerator GetEnumerator()
			{
				if(m_nodeList == null)
				{
					// A foreach over this wrapper throws when the list is null, because it gets no
					// enumerator to call.
					return null;
				}
				return m_nodeList.GetEnumerator();
			}

			#endregion

		}
		#endregion
		
		#region Data and Value Parsing

		/// <summary>
		/// Parse a string into a boolean value. Allowed case insensative values include:
		/// true,t,on,yes,y,1
		/// false,f,off,no,n,0
		/// </summary>
		/// <param name="val">value to parse</param>
		/// <returns>boolean result</returns>
		public static bool ParseBooleanValue(string  val)
		{
			// A null val throws NullReferenceException here, not FormatException.
			// Culture-sensitive ToLower can change letters in some cultures, for example Turkish
			// "I".
			string lower = val.ToLower();
			if(  lower == "true" || lower == "t" || lower == "on" || lower == "yes" || lower == "y" || lower == "1")
			{
				return true;
			}
			if( lower == "false" || lower == "f" || lower == "off" || lower == "no" || lower == "n" || lower == "0")
			{
				return false;
			}
			// The exception message shows the lowercased text, not the original input.
			throw new FormatException("Unable to parse " + lower + " into a boolean.");
		}
		
		/// <summary>
		/// Convert a boolean object into a boolean assuming that it is an encoded string representing a boolean
		/// </summary>
		/// <param name="boolObj">the boolean object to convert</param>
		/// <returns>boolean value of the boolean obj or false if it cannot be derived</returns>
		public static bool GetBooleanValue(object boolObj)
		{
			if(boolObj is bool)
			{
				return (bool)boolObj;
			}
			string val = null;
			if(boolObj is string)
			{
				val = boolObj as string;
			}
			else
			{
				// A null boolObj throws NullReferenceException here, so the null check below only
				// catches an empty string.
				val = boolObj.ToString();
			}
			if(val == null || val == "")
			{
				return false;
			}
			// Unrecognised text such as "maybe" leaves result at false, so a bad value cannot be
			// told apart from a real false.
			bool result = false;
			try
			{
				result = ParseBooleanValue(val);
			}
			catch(FormatException)
			{
			}
			return result;
		}
		
		#endregion
		
		#region String Utilities
		/// <summary>
		/// Converts the first letter of a string to uppercase. If the input string
		/// is of 0 length it is returned.
		/// </summary>
		/// <param name="inString"></param>
		/// <returns></returns>
		public static string CapitalizeFirstLetter(string inString)
		{
			// A null inString throws. Only the first character changes case, so "hELLO" becomes
			// "HELLO".
			if(inString.Length > 0)
			{
				return inString.Substring(0,1).ToUpper() + inString.Substring(1);
			}
			return inString;
		}

		/// <summary>
		/// Returns the >0,<0, or ==0 result of comparing Object instances
		/// </summary>
		/// <remarks>
		/// Returns 0 if both arguments are null
		/// Returns 1 if obj1 is null but obj2 is not null
		/// Returns -1 if obj2 is null but obj1 is not null.
		/// </remarks>
		/// <param name="obj1"></param>
		/// <param name="obj2"></param>
		/// <returns></returns>
		public static int NullCompare(object obj1,object obj2)
		{
			// Only nullness is compared. Two non-null objects always give 0, whatever their
			// values, so callers must compare those themselves. Nulls sort after non-nulls.
			int cmp=0;
			if (obj1 == null)
			{
				if (obj2 == null)
				{
					cmp=0;
				}
				else
				{
					cmp=1;
				}
			}
			else if(obj2 == null)
			{
				cmp=-1;
			}
			return cmp;
		}
		/// <summary>
		/// Attempts to put spaces between words written in all lowercase or word case. 
		/// </summary>
		/// <param name="inString"></param>
		/// <returns>The formatted String</returns>
		public static string FormatString( string inString )
		{
			StringBuilder outString = new StringBuilder( inString );

			// First we change any underscores to spaces
			outString.Replace( '_', ' ' );
			// Now look for any two letter sequence 'aA'
			for( int i = 1; i < outString.Length; i++ )
			{
				if( ( Char.IsUpper( outString[i] ) && Char.IsLower( outString[i - 1] ) ) )
				{
					// Add a space after the lower case letter then skip two characters
					outString.Insert( i++, ' ' );
				}
			}
			// Return the string
			return outString.ToString();
		}

		#endregion

		#region Xml Utilities

		/// <summary>
		/// Finds a single value by evaluating an XPath expresion. 
		/// This function will also evaluate functions (identified by
		/// valid function syntax after the '/'). So:
		/// "somewhere/SomeNode/count()" will return the number of matching "somewhere/SomeNode"s.
		/// </summary>
		/// <param name="xmlNode">any XmlNode</param>
		/// <param name="xPath">XPath query string</param>
		/// <param name="nsmgr">namespace manager including all NS</param>
		/// <returns>the result of the Xpath query</returns>
		public static string StringFromXPath(XmlNode xmlNode, string xPath, XmlNamespaceManager nsmgr)
		{
            // Evaluate returns a number, string, boolean or node set depending on the expression.
            // Each result type is turned into a string below.
            XPathNavigator xmlNodeNav = xmlNode.CreateNavigator();
			if(xmlNodeNav != null)
			{
				XPathExpression xPathExp = xmlNodeNav.Compile(xPath);
				xPathExp.SetContext(nsmgr);
				object result = xmlNodeNav.Evaluate(xPathExp);
				if(result != null)
				{
					if(result is XPathNavigator)
                    {
                        return ((XPathNavigator)result).Value;
                    }
					if(result is XPathNodeIterator)
					{
                        XPathNodeIterator i = (XPathNodeIterator)result;
						// If the iterator matches nothing, MoveNext returns false and null is
						// returned.
						if(!i.MoveNext())
							return null;
						return i.Current.Value;
					}
					// Numbers and booleans go through ToString, so for example count() gives "3"
					// and a boolean gives "True" or "False".
					return result.ToString();
				}
			}
			return null;
		}

		/// <summary>
		/// Merge one XML document into another in potentially complex ways.
		/// </summary>
		/// <remarks>
		/// This function merges one XML document into another using the following rules:
		/// 1)Each element and attribute in the source/input document is copied or updated in the target/output document.
		/// 2)If an element or attribute exists in the Target document but not in the source document it is left unmodified
		/// 3)If text exists in the output element then it is replaced by th text from the source element (possibly empty).
		/// 4)If the output document does not have the element, it is merged anyway.
		/// </remarks>
		/// <param name="outDoc">the document/element to merge to</param>
		/// <param name="mergeDoc">the document/element to merge from</param>
		/// <param name="nameToKeyHash">A hashtable mapping element names to an attribute name that can be used to identify unique elements.</param>
		/// <param name="defaultKey">An attribute name used to identify a unique element. Can be null</param>
		public static void MergeXmlDocument(XmlNode outDoc, XmlDocument mergeDoc, Hashtable nameToKeyHash, string defaultKey)
		{
			// Imported and created nodes must belong to the document that owns outDoc, or
			// AppendChild throws. That is why the owner is found first, whether outDoc is a
			// document or an element.
			XmlDocument owner;
			if(outDoc is XmlDocument)
			{
				owner = (XmlDocument)outDoc;
			}
			else
			{
				owner = outDoc.OwnerDocument;
			}
			if(owner != null)
			{
				// Merging starts at the source's root element. That root is matched against
				// children of outDoc, so when outDoc is a document it is matched against that
				// document's own root.
				MergeNode(owner,outDoc,mergeDoc.DocumentElement, nameToKeyHash,defaultKey);
			}
		}

		/// <summary>
		/// Finds the child of outParent that matches node by local name, plus a key attribute when
		/// one is defined. If there is no match, a deep copy of node is appended. If there is a
		/// match, attributes and text are copied onto it and the children are merged recursively.
		/// Comments and other non-element nodes are skipped.
		/// </summary>
		internal static void MergeNode(XmlDocument owner, XmlNode outParent, XmlNode node, Hashtable nameToKeyHash, string defaultKey)
		{
			if(node.NodeType != XmlNodeType.Element)
				return;

			// The path uses LocalName with no namespace prefix or manager, so namespaced elements
			// match only nodes with no namespace.
			string path = node.LocalName;
			bool hasKey = false;
			if(nameToKeyHash != null)
			{
				//Next assume we have a key
				object name = nameToKeyHash[node.LocalName];
				if(name != null)
				{
					string keyName = name.ToString();
					//Low and behold we DO have a key!!
					if(node.Attributes[keyName] != null)
					{
						// For example, key "id" with value "42" gives road[@id='42']. The value is
						// quoted by XPathLiteral so quotes inside it do not break the query.
						path += "[@" + keyName + "=" + XPathLiteral(node.Attributes[keyName].Value) + "]";
						hasKey = true;
					}
				}
			}
			if(!hasKey)
			{
				// The default key is used only when the per-name key from the table is missing on
				// this element. Without either key, the first child with the same name is the one
				// merged into, so repeated siblings all collapse onto it.
				if(defaultKey != null && defaultKey.Length > 0 && node.Attributes[defaultKey] != null)
				{
					path += "[@" + defaultKey + "=" + XPathLiteral(node.Attributes[defaultKey].Value) + "]";
					hasKey = true;
				}
			}

			// Searches only direct children of outParent, since the path is relative and has a
			// single step.
			XmlNode oldParent = outParent.SelectSingleNode(path);
			if(oldParent == null)
			{
				outParent.AppendChild(owner.ImportNode(node,true));
				return;
			}
			//Clone all the attributes from the new node to the old (boldly overwrite everthing new)
			foreach(XmlAttribute attr in node.Attributes)
			{
				// Looks up by qualified Name, and the new attribute is created by that name with
				// no namespace URI.
				XmlAttribute exists = oldParent.Attributes[attr.Name];
				if(exists == null)
				{
					exists = oldParent.OwnerDocument.CreateAttribute(attr.Name);
					oldParent.Attributes.Append(exists);
				}
				exists.Value = attr.Value;
			}
			//We have to merge text from node into oldparent
			//Strategy, if node has a text element the text element in old needs to be there and
			//hold the new text
			//Otherwise the text element in the oldparent is emptied.
			XmlText oldText = GetTextChild(oldParent);
			XmlText newText = GetTextChild(node);
			// Only the first text node on each side is considered. Any further text nodes in mixed
			// content are left alone.
			if(newText != null)//we need the old one to have a text node to :)
			{
				if(oldText != null)
				{
					oldText.InnerText = newText.InnerText;
				}
				else
				{
					oldText = oldParent.OwnerDocument.CreateTextNode(newText.InnerText);
					oldParent.AppendChild(oldText); //dom always appends text to the end IIRC
				}
			}
			else if(oldText != null)
			{
				oldText.InnerText = string.Empty;
				//the text node is emptied rather than removed because there may be
				//formatting text in the older nodes that we want to preserve
			}
			//Then recurse to set all the elements
			foreach(XmlNode child in node.ChildNodes)
			{
				// Recursing into oldParent means the source's children are matched under the
				// existing element, not the new one.
				MergeNode(owner,oldParent,child, nameToKeyHash, defaultKey); //use the oldparent as the context for merges
			}
		}

		/// <summary>
		/// Builds an XPath string literal for a value, quoting it so that any quote characters it holds are kept.
		/// </summary>
		/// <param name="value">the value to quote</param>
		/// <returns>the XPath literal</returns>
		private static string XPathLiteral(string value)
		{
			// XPath 1.0 literals have no escape character. A value holding both quote kinds is
			// split around each apostrophe and rejoined with concat(). For example, it's "x"
			// becomes concat('it',"'",'s "x"').
			if(value.IndexOf('\'') < 0)
				return "'" + value + "'";
			if(value.IndexOf('"') < 0)
				return "\"" + value + "\"";
			return "concat('" + value.Replace("'", "',\"'\",'") + "')";
		}

		/// <summary>
		/// Gets the child text node from an XmlNode if it exists.
		/// </summary>
		/// <param name="node">the parent node</param>
		/// <returns>the first text node or null</returns>
		public static XmlText GetTextChild(XmlNode node)
		{
			// Returns the first XmlText child only. CDATA and whitespace nodes are not XmlText, so
			// they are passed over.
			foreach(XmlNode child in node.ChildNodes)
			{
				if(child is XmlText)
				{
					return (XmlText)child;
				}
			}
			return null;
		}

		#endregion

		#region File Utility Functions
		/// <summary>
		/// Find file using a standard search pattern. Looks for a file with this name and path
		/// then current directory, then in assembly's path.
		/// It will NOT search the full path in the environment.
		/// </summary>
		/// <param name="fileName">fully qualified, or relative directory path</param>
		/// <returns>The full path of the located file or null</returns>
		public static string FindFile(string fileName)
		{
			string result = null;
			// A relative fileName is checked against the process's current directory first.
			if(File.Exists(fileName))
			{
				result = fileName;
			}
			else
			{
				// Falls back to the directories of the entry, executing and calling assemblies, in
				// that order. Only the bare file name is used there, and any directory part in
				// fileName is dropped.
				Assembly entry = Assembly.GetEntryAssembly();
				if(entry != null)
					result = FindFile(fileName, entry);
				if(result != null)
					return result;
				result = FindFile(fileName,Assembly.GetExecutingAssembly());
				if(result != null)
					return result;
				// GetCallingAssembly here reports the assembly that called FindFile(string), so
				// the result depends on who called in.
				result = FindFile(fileName,Assembly.GetCallingAssembly());
				if(result != null)
					return result;
			}
			return result;
		}

		/// <summary>
		/// Find a named file by using the path from the specific assembly.
		/// </summary>
		/// <param name="fileName"></param>
		/// <param name="assembly"></param>
		/// <returns></returns>
		public static string FindFile(string fileName, Assembly assembly)
		{
			string result = null;
			// The first module's path gives the assembly's folder on disk. GetEntryAssembly can be
			// null when hosted from unmanaged code, and a null assembly throws here.
			string dir = assembly.GetModules()[0].FullyQualifiedName;
			string test = Path.Combine(Path.GetDirectoryName(dir),Path.GetFileName(fileName));
			if(File.Exists(test))
			{
				result  = test;
			}
			return result;
		}

		#endregion

		#region Manifest Resource Functions
		/// <summary>
		/// Gets a stream that is a manifest resource. Looks for the resource based on the 
		/// assembly and namespace of the source object. 
		/// </summary>
		/// <param name="obj">the object providing for search path context</param>
		/// <param name="fileName">filename without the namespace</param>
		/// <returns>The resource stream or null</returns>
		public static Stream GetManifestResource(object obj, string fileName)
		{
			Type objType = obj.GetType();
			return GetManifestResource(objType.Assembly, objType.Namespace,fileName);
		}

		/// <summary>
		/// Get a stream for a manifest resource
		/// </summary>
		/// <param name="assembly">the assembly containing the resource</param>
		/// <param name="nSpace">the namespace of the object</param>
		/// <param name="fileName">filename without the namespace</param>
		/// <returns>The resource stream or null</returns>
		public static Stream GetManifestResource(Assembly assembly, string nSpace, string fileName)
		{
			// Manifest names take the form Namespace.FileName. A resource inside a subfolder also
			// needs the folder in fileName, for example "Images.icon.png".
			return assembly.GetManifestResourceStream(nSpace + "." + fileName);
		}
		/// <summary>
		/// Gets an Image that is a manifest resource. Looks for the resource based on the 
		/// assembly and namespace of the source object. 
		/// </summary>
		/// <param name="obj">the object providing for search path context</param>
		/// <param name="fileName">filename without the namespace</param>
		/// <returns>The newly created image</returns>
		public static Image GetManifestImage(object obj, string fileName)
		{
			Type objType = obj.GetType();
			return GetManifestImage(objType.Assembly, objType.Namespace,fileName);
		}
		
		/// <summary>
		/// Get an Image as a manifest resource
		/// </summary>
		/// <param name="assembly">the assembly containing the resource</param>
		/// <param name="nSpace">the namespace of the object</param>
		/// <param name="fileName">filename without the namespace</param>
		/// <returns>The newly created image or null</returns>
		public static Image GetManifestImage(Assembly assembly, string nSpace, string fileName)
		{
			Stream imgStream = GetManifestResource(assembly,nSpace,fileName);
			if(imgStream != null)
			{
				// The stream is left open because the Image needs its stream for as long as it
				// lives. Disposing the stream would break later drawing.
				return Image.FromStream(imgStream);
			}
			return null;
		}

		/// <summary>
		/// Add a manifest image to an imageList with current assembly context
		/// </summary>
		/// <param name="assembly">The assembly containing the resource</param>
		/// <param name="nSpace">the namespace of the object</param>
		/// <param name="fileName">filename without the namespace</param>
		/// <param name="imageList">the imagelist</param>
		/// <returns>The new Id of the image or -1</returns>
		public static int AddManifestImage(Assembly assembly, string nSpace, string fileName, ImageList imageList)
		{
			int id = -1;
			Image image = GetManifestImage(assembly, nSpace, fileName);
			if(image != null)
			{
				imageList.Images.Add(image);
				// The new image's index is taken as the last slot. This holds only while nothing
				// else adds to the list at the same time.
				id = imageList.Images.Count-1;
			}
			return id;
		}

		/// <summary>
		/// Add a manifest image to an imageList
		/// </summary>
		/// <param name="obj">An instantiated object providing the namespace and assembly context</param>
		/// <param name="fileName">filename without the namespace</param>
		/// <param name="imageList">the imagelist</param>
		/// <returns>The new Id of the image or -1</returns>
		public static int AddManifestImage(object obj, string fileName, ImageList imageList)
		{
			Type objType = obj.GetType();
			return AddManifestImage(objType.Assembly,objType.Namespace,fileName,imageList);
		}

		/// <summary>
		/// Add a number of resource images into the image list, in the order of the requested fileNames.
		/// Resources that are not images are skipped.
		/// </summary>
		/// <param name="assembly">the assembly where the resources are stored</param>
		/// <param name="resourceName">the name of the resource</param>
		/// <param name="fileNames">the resources to add</param>
		/// <param name="imageList">the image list to add the images to</param>
		public static void AddResourceImages(Assembly assembly, string resourceName, string[] fileNames, ImageList imageList)
		{
			try
			{
				System.Resources.ResourceManager resources = new System.Resources.ResourceManager(resourceName,assembly);
				foreach(string file in fileNames)
				{
					Image img = resources.GetObject(file) as Image;
					if(img != null)
					{
						imageList.Images.Add(img);
					}
				}
			}
			catch
			{
			}
		}

		#endregion

		#region Directory/File name stuff
		/// <summary>
		/// Search an array of paths for a file. Returns the first match.
		/// </summary>
		/// <param name="paths">array of paths to search</param>
		/// <param name="file">the file name to search for</param>
		/// <returns>the matched path or null</returns>
		public static string SearchPaths(string[] paths, string file)
		{
			// Returns the first directory in array order that holds the file. A null paths array
			// throws.
			foreach(string dir in paths)
			{
				string sample = Path.Combine(dir,file);
				if(File.Exists(sample))
				{
					return sample;
				}
			}
			return null;
		}
		#endregion

		#region Misc. String Array Functions
		/// <summary>
		/// Calls trim on all string objects in the array.
		/// No effect on non-string objects and values
		/// </summary>
		/// <param name="values"></param>
		public static void TrimValues(object[] values)
		{
			
			for (int i=0;i<values.Length;i++) 
			{
				if (values[i] is string)
				{
					values[i]=((string)values[i]).Trim();
				}
			} 
			
		}
		#endregion

		#region Focus/Control Management functions
		/// <summary>
		/// Gets the Form that is the direct parent or indirect parent
		/// of the specified control.
		/// </summary>
		/// <param name="control">start to look from</param>
		/// <returns>first parent form</returns>
		public static Form GetParentForm(Control control)
		{
			Control parent = control.Parent;
			while(parent != null)
			{
				if(parent is Form)
				{
					return (Form)parent;
				}
				if(parent is ContainerControl)
				{
					// A ContainerControl on the way up is asked for its ParentForm directly. For a
					// UserControl this skips further walking up.
					return ((ContainerControl)parent).ParentForm;
				}
				parent = parent.Parent;
			}
			return null;
		}
		/// <summary>
		/// Gets the focused control in a control tree. 
		/// </summary>
		/// <param name="control">the parent control where the search begins</param>
		/// <returns>the focused control</returns>
		public static Control GetFocusedControl(Control control)
		{
			// Searches depth first, following only the child that ContainsFocus, so each level
			// costs at most one pass over its children.
			if(control.Focused)
			{
				return control;
			}
			foreach(Control child in control.Controls)
			{
				if(child.Focused)
				{
					return child;
				}
				if(child.ContainsFocus)
				{
					return GetFocusedControl(child);
				}
			}
			return null;
		}
		#endregion

		#region Anchor and Dock Control functions
		/// <summary>
		/// Returns True if the a control's Anchor style includes the specified
		/// AnchorStyle.
		/// </summary>
		/// <param name="control"></param>
		/// <param name="style"></param>
		/// <returns></returns>
		public static bool IsAnchorStyleSet(Control control, AnchorStyles style)
		{
			// True only when every flag in style is set, so Left|Right needs both.
			return (control.Anchor & style) == style;
		}

		/// <summary>
		/// Returns true if the the Left AnchorStyle is set for a control
		/// </summary>
		/// <param name="control"></param>
		/// <returns></returns>
		public static bool IsLeft(Control control)
		{
			return IsAnchorStyleSet(control,AnchorStyles.Left);
		}

		/// <summary>
		/// Returns true if the the Top AnchorStyle is set for a control
		/// </summary>
		/// <param name="control"></param>
		/// <returns></returns>
		public static bool IsTop(Control control)
		{
			return IsAnchorStyleSet(control, AnchorStyles.Top);
		}

		/// <summary>
		/// Returns True if the control width is fixed. This is a fixed width
		/// unless it is anchored to both left and right sides
		/// </summary>
		/// <param name="control"></param>
		/// <returns></returns>
		public static bool IsFixedWidth(Control control)
		{
			return !IsAnchorStyleSet(control,AnchorStyles.Left | AnchorStyles.Right);
		}
		
		/// <summary>
		/// Returns True if the control height is fixed. This is a fixed height
		/// unless it is anchored to both top and bottom sides
		/// </summary>
		/// <param name="control"></param>
		/// <returns></returns>
		public static bool IsFixedHeight(Control control)
		{
			return !IsAnchorStyleSet(control,AnchorStyles.Top | AnchorStyles.Bottom);
		}

        /// <summary>
        /// Does an anchor and dock aware calculation of the minimum bounds of a control.
        /// Passed in values for size can already exist. This function still calculates based on the 
        /// given node and returns the maximum of the 2.
        /// </summary>
        /// <param name="control">the control to calc bounds for</param>
        /// <param name="size">the existing size to increment</param>
        /// <param name="minHeight">the minimum value for a node with a variable height</param>
        /// <param name="minWidth">the minimum value for a node with a variable width</param>
        /// <returns></returns>
		public static Size GetControlBounds(Control control, Size size, int minHeight, int minWidth)
		{
			// The local names are swapped. height holds the right edge and is compared with
			// size.Width, and width holds the bottom edge and is compared with size.Height.
			int height = 0; 
			// A control not anchored left, or not anchored top, adds 0 on that axis, so it never
			// grows the bounds there.
			if(IsLeft(control))
			{
				// For example, Left=10 and Width=80 give a right edge of 90 for a fixed-width
				// control. A control stretched left and right gives 10+minWidth instead.
				height = control.Left;
				if(IsFixedWidth(control))
				{
					height += control.Width;
				}
				else
				{
					height += minWidth;
				}
			}
			int width = 0;
			if(IsTop(control))
			{
				width = control.Top;
				if(IsFixedHeight(control))
				{
					width += control.Height;
				}
				else
				{
					width += minHeight;
				}
			}
			// The size can only grow, so calling this across many controls keeps the extent that
			// covers all of them.
			if(height > size.Width)
			{
				size.Width = height;
			}
			if(width > size.Height)
			{
				size.Height = width;
			}
			return size;
		}
		#endregion

		/// <summary>
		/// Adds a GUID based attribute to an element. Uses the GUID.NewGUID to generate
		/// a new GUID then adds it.
		/// </summary>
		/// <param name="elem">Add the specified attribute to the given element</param>
		/// <param name="attrName">The name of the attribute to add a GUID to</param>
		public static void AddGuidAttribute(XmlElement elem, string attrName)
		{
			if(elem == null || attrName == null || attrName.Length == 0)
				return;
			Guid g = Guid.NewGuid();
			elem.SetAttribute(attrName,g.ToString());
		}
		/// <summary>
		/// Add a GUID encoded attribute to multiple XML nodes that match an Xpath query
		/// This can be useful in setting default values for GUIDs in a dtd
		/// or for initializing documents before or after transformations.
		/// 
		/// example: AddGuidAttribute(xmlDoc, "id","//Item",null);
		/// 
		/// </summary>
		/// <param name="node">parent node</param>
		/// <param name="attrName">The name of the attribute to add a GUID to</param>
		/// <param name="xpath">The XPath query to find the nodes to add the attributes to</param>
		/// <param name="nsmgr">namespace manager for evaluating the path. May be null</param>
		public static void AddGuidAttribute(XmlNode node, string attrName, string xpath, XmlNamespaceManager nsmgr)
		{
			// A null nsmgr is allowed for paths without prefixes. Matches that are not elements,
			// such as attributes, are skipped by the null check in the overload.
			if( node == null || attrName == null || attrName.Length == 0 || xpath == null || xpath.Length == 0)
				return;
			XmlNodeList nodeList = node.SelectNodes(xpath,nsmgr);
			foreach(XmlNode subNode in nodeList)
			{
				AddGuidAttribute(subNode as XmlElement, attrName);
			}
		}

		/// <summary>
		/// Determine if a string is a valid XML document, which is to say it is well formed (it has a single root element). 
		/// The declaration itself can but does not need to exist.
		/// </summary>
		/// <param name="xml">the XML string to validate</param>
		/// <param name="message">the message indicating why the document is not well formed</param>
		/// <returns>True if a valid xml string</returns>
		public static bool IsValidXml(out string message, string xml)
		{
			message = string.Empty;
			if( xml == null || xml.Length == 0)
				return false;
			bool valid = false;
			try 
			{
				XmlDocument doc = new XmlDocument();
				// A null resolver stops LoadXml from fetching any external DTD or entity, so the
				// check needs no network or file access.
				doc.XmlResolver = null;
				doc.LoadXml(xml);
				valid = true;
			}
			catch(Exception e)
			{
				message = e.Message;
			}
			return valid;
		}

		/// <summary>
		/// Format the inner xml of a node
		/// </summary>
		/// <param name="node">The node containing the xml to format</param>
		/// <returns>Formatted xml string</returns>
		public static string FormatInnerXml(XmlNode node)
		{
			StringWriter sw = new StringWriter();
            XmlTextWriter xtw = new XmlTextWriter(sw);
			xtw.Formatting = Formatting.Indented;
			xtw.Indentation = 4;
			xtw.IndentChar = ' ';
            
            foreach(XmlNode child in node.ChildNodes)
			{
				// Each child is written through a fresh reader, and default attributes are
				// included. Text children are written as they are, next to the indented elements.
				xtw.WriteNode(new XmlNodeReader(child),true);
			}
			// Close flushes the writer into the StringWriter. Reading sw before this could return
			// partial output.
			xtw.Close();
			sw.Close();
			return sw.ToString();
		}

		public static XmlNode GetParentNode(XmlNode node)
		{
			// Attributes have no ParentNode in the DOM, so their owner element stands in as the
			// parent.
			if(node.NodeType == XmlNodeType.Attribute)
			{
				return ((XmlAttribute)node).OwnerElement;
			}
			return node.ParentNode;
		}

		/// <summary>
		/// Gets the root registry key and the path from the registry string.
		/// </summary>
		/// <param name="root">described above</param>
		/// <param name="path">described above</param>
		/// <param name="registry">fully qualified registry path</param>
		public static void GetRootRegistryKeyAndPath(ref RegistryKey root, ref string path, string registry)
		{
			// Expects a four-character root tag and a backslash, for example "HKLM\Software\X".
			// Input shorter than four characters throws. "HKU\" already includes its backslash, so
			// only 4 characters are skipped.
			switch(registry.Substring(0,4))
			{
				case "HKLM" : 
					root = Registry.LocalMachine;
					path = registry.Substring(5);
					return;
				case "HKCR" : 
					root = Registry.ClassesRoot;
					path = registry.Substring(5);
					return;
				case "HKU\\" : 
					root = Registry.Users;
					path = registry.Substring(4);
					return;
				case "HKCU" : 
					root = Registry.CurrentUser;
					path = registry.Substring(5);
					return;
				case "HKCC" : 
					root = Registry.CurrentConfig;
					path = registry.Substring(5);
					return;
			}
			// An unknown prefix is treated as a path under HKEY_CURRENT_USER, and the whole string
			// is kept as the path.
			root = Registry.CurrentUser;
			path = registry;
		}
		/// <summary>
		/// Get a specified key from the registry
		/// </summary>
		/// <param name="regkey">the key</param>
		/// <returns>the value in the key</returns>
		public static string GetRegistryKey(string regkey)
		{
			string s_path = string.Empty;
			RegistryKey root = null;
			string retval = null;
			GetRootRegistryKeyAndPath(ref root, ref s_path, regkey);

			// The last segment is the value name and the rest is the key path. For
			// "HKCU\Software\App\Ver", key "Software\App" is opened and value "Ver" is read.
			int last = s_path.LastIndexOf('\\');
			if(last >0)
			{
				// Opens read-only. A missing key gives null, which is handled below. The opened
				// key is not disposed.
				root = root.OpenSubKey(s_path.Substring(0,last));
				s_path = s_path.Substring(last+1);
			}
			if(root != null)
			{
				object obj = root.GetValue(s_path);
				if(obj != null)
				{
					retval = obj.ToString();
				}
			}
			return retval;
		}

		/// <summary>
		/// Returns true if a fully qualified registry key exists in the specified
		/// registry path with the correct root tag.
		/// </summary>
		/// <param name="regkey">the fully qualified registry key to test for</param>
		/// <returns>true if key exists</returns>
		public static  bool RegistryKeyExists(string regkey)
		{
			string s_path = string.Empty;
			RegistryKey root = null;
			GetRootRegistryKeyAndPath(ref root, ref s_path, regkey);
			// The whole path is treated as a key here, unlike GetRegistryKey, where the last
			// segment is a value name.
			root = root.OpenSubKey(s_path);
			return ! (root == null);
		}
		/// <summary>
		/// Parses an encoding from a string or returns the original if there is no encoding
		/// </summary>
		/// <param name="enc">the Encoding name</param>
		/// <param name="defVal"> The encoding to return if the specified one does not match</param>
		/// <returns>An encoding type</returns>
		public static Encoding ParseEncoding(string enc, Encoding defVal)
		{
			// Only these names are recognised, with no hyphen, for example "utf8" and not "utf-8".
			// A null enc throws.
			switch(enc.ToLower())
			{
				case "unicode": return Encoding.Unicode;
				case "utf8": return Encoding.UTF8;
				case "utf7" : return Encoding.UTF7;
				case "ascii" : return Encoding.ASCII;
				case "bigendianunicode" : return Encoding.BigEndianUnicode;
				case "default" : return Encoding.Default;
			}
			return defVal;
		}

		/// <summary>
		/// Strips all accent marks from the input string. Accented letters are converted
		/// back into their base letters. For example ü is converted to u,
		/// ñ is converted to n, etc.
		/// </summary>
		/// <param name="input">input string</param>
		/// <returns>a string with accent marks and similar stripped off, or the original string if null</returns>
		public static string StripAccents(string input)
		{
			if (input == null)   return input;

			// FormD splits letters such as "ü" into a base letter plus a combining mark. The marks
			// are then dropped. Letters with no decomposition, such as "ø", stay as they are.
			string stFormD = input.Normalize(NormalizationForm.FormD);
			StringBuilder sb = new StringBuilder();

			foreach (char ch in stFormD)
			{
				UnicodeCategory uc = CharUnicodeInfo.GetUnicodeCategory(ch);
				if (uc != UnicodeCategory.NonSpacingMark)
				    sb.Append(ch);
			}

			return (sb.ToString());
		}

		/// <summary>
		/// Replace any and all weird punctuation and symbols found in a UNICODE string with the specified character.
		/// </summary>
		/// <param name="input">the string to replace punctuation</param>
		/// <param name="replacement">The replacement character.</param>
		/// <returns>The replaced string or a copy of the original if no punctuation and symbols are found</returns>
		public static string ReplacePunctuationAndSymbols(string input, char replacement)
		{
			if (string.IsNullOrEmpty(input))   return input;
			StringBuilder sb = new StringBuilder(input.Length);
			foreach (char ch in input)
			{
				// Works per UTF-16 char, so a symbol outside the Basic Multilingual Plane, such as
				// many emoji, is a surrogate pair. Each half is tested on its own.
				if (char.IsPunctuation(ch) || char.IsSymbol(ch))
					sb.Append(replacement);
				else
					sb.Append(ch);
			}
			return sb.ToString();
		}
	}
	#region AbstracDictionaryEnumerator
	/// <summary>
	/// This is an abstract class that can be used to implement an 
	/// IDictionaryEnumerator on top of an existing enumerator of DictionaryEntry values. 
	/// </summary>
	public abstract class AbstractDictionaryEnumerator : IDictionaryEnumerator
	{
		/// <summary>
		/// The dictionary entry array
		/// </summary>
		protected DictionaryEntry[] m_entries;
		/// <summary>
		/// The enumerator. This can be a value from the GetEnumerator of the collection or
		/// a special instantiation
		/// </summary>
		protected IEnumerator m_enum;

		#region IDictionaryEnumerator implementation
		/// <summary>
		/// Gets the key of the current DictionaryEntry.
		/// </summary>
		/// <value>The key of the current element of the enumeration.</value>
		public object Key
		{
			get
			{
				// Current must be a DictionaryEntry, or the cast throws. Before MoveNext or after
				// the end, the underlying enumerator decides what happens.
				return ((DictionaryEntry)m_enum.Current).Key;
			}
		}

		/// <summary>
		/// Gets the value of the current DictionaryEntry.
		/// </summary>
		/// <value>The value of the current element of the enumeration.</value>
		public object Value
		{
			get
			{
				return ((DictionaryEntry)m_enum.Current).Value;
			}
		}

		/// <summary>
		/// Gets both the key and the value of the current dictionary entry.
		/// </summary>
		/// <value>A <see cref="T:System.Collections.DictionaryEntry" /> containing both the key and the value of the current dictionary entry.</value>
		public DictionaryEntry Entry
		{
			get
			{
				return (DictionaryEntry)(m_enum.Current);
			}
		}

		/// <summary>
		/// Sets the enumerator to its initial position, which is before the first element in the collection.
		/// </summary>
		public void Reset()
		{
			m_enum.Reset();
		}
		#endregion

		#region IEnumerator implementation
		/// <summary>
		/// Gets the current element in the collection.
		/// </summary>
		/// <value>The current element in the collection.</value>
		public object Current
		{
			get
			{
				return m_enum.Current;
			}
		}

		/// <summary>
		/// Advances the enumerator to the next element of the collection.
		/// </summary>
		/// <returns>true if the enumerator was successfully advanced to the next element; false if the enumerator has passed the end of the collection.</returns>
		public bool MoveNext()
		{
			return m_enum.MoveNext();
		}
	}
	#endregion
	#endregion
	
	/// <summary>
	/// Defines a Data Column for an Enum Value.
	/// </summary>
	/// <remarks>
	/// Serialization will only work if the enumeration type is defined in an assembly that
	/// can be loaded by the Type.GetType(string typeName) method. For for our purposes this is only
	/// the calling assembly, 
	/// </remarks>
	/// <example> To get a string value for the enumeration when the column value is that Enum, do the following:
	/// <code>
	/// enum ColoursOfTheRainbow
	/// {
	///		Red = 1,
	///		Orange,
	///		Yellow,
	///		Green,
	///		Blue,
	///		Indigo,
	///		Violet
	/// }
	/// /* snip */
	/// DataTable dt = new DataTable();
	/// DataColumn dc = new EnumDataColumn(typeof(ColoursOfTheRainbow));
	/// dt.Columns.Add(dc);
	/// 
	/// DataRow r = dt.NewRow();
	/// r[dc] = ColoursOfTheRainbow.Red;
	/// Console.WriteLine(r[dc]);
	/// </code>
	/// This will output "Red".
	/// </example>
	public class EnumDataColumn : DataColumn
	{
		/// <summary>
		/// The class of enum that you wish to work with in this column.
		/// </summary>
		private Type m_enumType = null;

		/// <summary>
		/// Creates a new EnumDataColumn
		/// </summary>
		/// <param name="enumType">TypeInfo for the enum which we wish to work with</param>
		public EnumDataColumn(System.Type enumType) : this(null, enumType) {}

		/// <summary>
		/// Creates a new named EnumDataColumn
		/// </summary>
		/// <param name="Name">Name for the column</param>
		/// <param name="enumType">TypeInfo for the enum which we wish to work with</param>
		public EnumDataColumn(string Name, System.Type enumType) : this(Name, enumType, null) {}

		/// <summary>
		/// Creates a new named EnumDataColumn/Expression
		/// </summary>
		/// <param name="Name">Name for the column</param>
		/// <param name="enumType">TypeInfo for the enum which we wish to work with</param>
		/// <param name="Expression">The expression contained in this column</param>
		public EnumDataColumn(string Name, System.Type enumType, string Expression) : this(Name, enumType, Expression, MappingType.Attribute) {}

		/// <summary>
		/// Creates a new named EnumDataColumn/Expression and MappingType
		/// </summary>
		/// <param name="Name">Name for the column</param>
		/// <param name="enumType">TypeInfo for the enum which we wish to work with</param>
		/// <param name="Expression">The expression contained in this column</param>
		/// <param name="mapping">Defines how the column will be serialized in XML</param>
		public EnumDataColumn(string Name, System.Type enumType, string Expression, MappingType mapping) : base(Name, typeof(System.Enum), Expression, mapping)
		{
			// The base column stores values as System.Enum, and the concrete enum type is kept
			// separately. An invalid enumType throws before the column is usable.
			this.EnumDataType = enumType;
		}

		/// <summary>
		/// Gets or sets the enum type that this column represents.
		/// </summary>
		public System.Type EnumDataType
		{
			get { return m_enumType; }
			set 
			{ 
				// Only a direct child of System.Enum, meaning an enum type, is accepted. A null
				// value throws NullReferenceException.
				if (value.BaseType == typeof(System.Enum))
					m_enumType = value;
				else
					throw new Exception("EnumDataType must have a base type of System.Enum");
			}
		}
	}

}
