/*
 * Exposes a library document's general properties to the property pane as lightweight EC
 * properties, and writes edits back. GetProperties builds a fresh class from the document's field
 * table. Each property is bound to one of the shared typed value handlers, with the field key as
 * its property data. The typed getters branch on the runtime type name of the instance data (title
 * block or managed document) and read the field's FieldValue, converting from its string form.
 * Every setter funnels into SetProperty, which records changed values in a change set, stores the
 * value and raises OnPropertyChanged.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Lightweight;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.UI;
using Bentley.MicroStation.StartPoint;

namespace Bentley.Properties
{
	/// <summary>
	/// GetProperties overwrites m_GeneralSPProperties and m_SPDocPropertiesClass on each call, but
	/// the accessors never read those fields; they reach the document or title block through the
	/// instance data they are handed.
	/// </summary>
	[InstanceOnLoad]
	public class SPDocPropertyEnabler : BaseObjectPropertyEnabler
	{
		/// <summary>
		/// Built on first read of Schema and kept for the life of the enabler.
		/// </summary>
		private Bentley.ECObjects.Schema.IECSchema m_schema;

		private Bentley.ECObjects.Lightweight.LightweightClass m_SPDocPropertiesClass;

		private Bentley.ECObjects.Lightweight.LightweightClass m_TitleBlockPropertiesClass;

		private Bentley.ECObjects.Lightweight.LightweightClass m_versionHistoryStruct;

		/// <summary>
		/// Typed value handlers shared by every property of their type. Each pairs a getter and a
		/// setter defined below, and the property data given at creation (a field key or field ID)
		/// tells them which field to touch.
		/// </summary>
		private Bentley.ECObjects.Lightweight.LightweightStringType m_string;

		private Bentley.ECObjects.Lightweight.LightweightInt32Type m_int;

		private Bentley.ECObjects.Lightweight.LightweightInt64Type m_int64;

		private Bentley.ECObjects.Lightweight.LightweightDateTimeType m_dateTime;

		private Bentley.ECObjects.Lightweight.LightweightBooleanType m_boolean;

		private Bentley.ECObjects.Lightweight.LightweightDoubleType m_double;

		private Bentley.ECObjects.Lightweight.LightweightDPoint3dType m_point3d;

		/// <summary>
		/// Maps a field key to that field's Hashtable, read here for FieldName, FieldAccess,
		/// FieldType, FieldValue and the two choice lists.
		/// </summary>
		private global::System.Collections.Hashtable m_GeneralSPProperties;

		private global::System.Collections.Hashtable m_TitleBlocks;

		private global::System.Collections.ArrayList m_VersionHistory;

		private global::System.EventHandler m_onPropertyChanged;

		/// <summary>
		/// Raised after every pass through SetProperty, with this enabler as sender and null
		/// arguments, even when the value was unchanged or the field was not found.
		/// </summary>
		public event global::System.EventHandler OnPropertyChanged
		{
			// Synchronized methods lock on the instance, so concurrent subscribe and unsubscribe
			// calls cannot lose a handler while combining delegates.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_onPropertyChanged = (global::System.EventHandler)global::System.Delegate.Combine(m_onPropertyChanged, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_onPropertyChanged = (global::System.EventHandler)global::System.Delegate.Remove(m_onPropertyChanged, value);
			}
		}

		[SpecialName]
		protected void raise_OnPropertyChanged(object value0, global::System.EventArgs value1)
		{
			// Reads the delegate into a local once, so a handler removed between the null check
			// and the call cannot cause a null invocation.
			global::System.EventHandler onPropertyChanged = m_onPropertyChanged;
			if (onPropertyChanged != null)
			{
				onPropertyChanged(value0, value1);
			}
		}

		/// <summary>
		/// The typed handlers must exist before GetProperties runs, because it passes them into
		/// each property it creates.
		/// </summary>
		public SPDocPropertyEnabler()
			: base("SPDocPropertyEnabler", "SharePoint Properties")
		{
			m_string = new LightweightStringType(GetStringDelegate, SetStringDelegate);
			m_int = new LightweightInt32Type(GetIntDelegate, SetIntDelegate);
			m_int64 = new LightweightInt64Type(GetInt64Delegate, SetInt64Delegate);
			m_dateTime = new LightweightDateTimeType(GetDateTimeDelegate, SetDateTimeDelegate);
			m_boolean = new LightweightBooleanType(GetBooleanDelegate, SetBooleanDelegate);
			m_double = new LightweightDoubleType(GetDoubleDelegate, SetDoubleDelegate);
		}

		public override Bentley.ECObjects.Schema.IECSchema Schema
		{
			get
			{
				// Created once with version 1.0 and then reused, so every caller sees the same
				// schema object.
				if (null == m_schema)
				{
					m_schema = new Bentley.ECObjects.Schema.ECSchema("SPDocSchema", 1, 0, "spfile");
				}
				return m_schema;
			}
		}

		/// <summary>
		/// The pane's instance of a library document: a property for each of its general properties, typed by the
		/// field's type (text for any other), locked when the field or the session is read-only.
		/// </summary>
		public override PropertyStatus GetProperties(Bentley.ECObjects.Instance.ECInstanceList propertyListOut, object sourceObjectIn)
		{
			SPManagedDocument spMdl = sourceObjectIn as SPManagedDocument;
			// Any other kind of source object is refused with SourceObjectNotSupported before any
			// state is touched.
			if (null == spMdl)
			{
				return PropertyStatus.SourceObjectNotSupported;
			}
			m_GeneralSPProperties = spMdl.GeneralProperties;
			if (null == m_GeneralSPProperties)
			{
				// A document without a general-properties table yields PropertyNotRetrieved, and
				// no instance is added to the output list.
				return PropertyStatus.PropertyNotRetrieved;
			}
			// A new class is built on each call, so fields added to or removed from the document
			// since the last call are reflected.
			m_SPDocPropertiesClass = new Bentley.ECObjects.Lightweight.LightweightClass("SPDocProperties");
			Bentley.ECObjects.Instance.IECInstance category = ECPropertyPane.CreateStandardCategoryAttribute((ECPropertyPane.PropertyCategory)1);
			// When the session is read-only, every property is locked regardless of each field's
			// own FieldAccess flag.
			bool sessionReadOnly = Convert.ToBoolean(MSSession.GetMSReadOnlyMode());
			foreach (global::System.Collections.DictionaryEntry entry in m_GeneralSPProperties)
			{
				global::System.Collections.Hashtable field = (global::System.Collections.Hashtable)entry.Value;
				string name = entry.Key.ToString();
				string label = Convert.ToString(field["FieldName"]);
				// A missing FieldAccess entry converts to false through Convert.ToBoolean(null),
				// so such a field stays editable unless the session is read-only.
				bool isReadOnly = sessionReadOnly || Convert.ToBoolean(field["FieldAccess"]);
				// A missing FieldType converts without throwing and then matches no EC type name,
				// so the field lands in the text branch.
				string fieldType = Convert.ToString(field["FieldType"]);
				// The type is chosen by exact match with the EC type names; any other value,
				// including a 64-bit integer type, falls through to a text property.
				if (fieldType == Bentley.ECObjects.ECObjects.IntegerType.Name)
				{
					// Integer fields carry their FieldChoicesString and FieldChoicesInt arrays
					// into the property. The casts throw if either entry holds a different array
					// type.
					AddProperty(m_SPDocPropertiesClass, LightweightPropertyHelper.CreateIntProperty(name, label, m_int, name, 997, category, 0, isReadOnly, (string[])field["FieldChoicesString"], (int[])field["FieldChoicesInt"]));
				}
				else if (fieldType == Bentley.ECObjects.ECObjects.BooleanType.Name)
				{
					AddProperty(m_SPDocPropertiesClass, LightweightPropertyHelper.CreateTrueFalseProperty(name, label, m_boolean, name, 993, category, isReadOnly));
				}
				else if (fieldType == Bentley.ECObjects.ECObjects.DateTimeType.Name)
				{
					Bentley.ECObjects.Schema.IECProperty dateProperty = LightweightPropertyHelper.CreateDateTimeProperty(name, label, m_dateTime, name, 995, category, isReadOnly);
					// The date format comes from the field's own Hashtable, so it must be applied
					// before the property joins the class.
					global::Module1.SetDateTimeFormat(dateProperty, field);
					AddProperty(m_SPDocPropertiesClass, dateProperty);
				}
				else if (fieldType == Bentley.ECObjects.ECObjects.DoubleType.Name)
				{
					AddProperty(m_SPDocPropertiesClass, LightweightPropertyHelper.CreateDoubleProperty(name, label, m_double, name, 994, category, isReadOnly));
				}
				else
				{
					AddProperty(m_SPDocPropertiesClass, LightweightPropertyHelper.CreateStringProperty(name, label, m_string, name, 999, category, isReadOnly));
				}
			}
			// The document itself becomes the instance data, so the accessors below receive the
			// SPManagedDocument and take the document branch.
			propertyListOut.Add(m_SPDocPropertiesClass.CreateInstance(spMdl));
			return PropertyStatus.Success;
		}

		/// <summary>
		/// Read path for text properties. It returns the FieldValue's ToString, or "" when the
		/// field or its value is absent. The other typed getters follow the same two-branch lookup.
		/// </summary>
		private string GetStringDelegate(object instanceDataIn, object propertyDataIn, int arrayIndexIn, Bentley.ECObjects.Instance.IECPropertyValue propValIn)
		{
			string fieldToLookup = (string)propertyDataIn;
			// Only the simple type name is compared, so an instance of any other type, including a
			// subclass, skips both branches and gets the default.
			string instanceType = instanceDataIn.GetType().Name;
			if (instanceType.Equals("SPTitleBlock"))
			{
				SPTitleBlock titleBlock = (SPTitleBlock)instanceDataIn;
				if (null != titleBlock && null != titleBlock.Fields && null != titleBlock.Fields[fieldToLookup])
				{
					global::System.Collections.Hashtable fieldProperties = (global::System.Collections.Hashtable)titleBlock.Fields[fieldToLookup];
					if (null != fieldProperties["FieldValue"])
					{
						return fieldProperties["FieldValue"].ToString();
					}
				}
			}
			else if (instanceType.Equals("SPManagedDocument"))
			{
				SPManagedDocument spMdl = (SPManagedDocument)instanceDataIn;
				if (null != spMdl)
				{
					// A key missing from the Hashtable yields null rather than throwing, which the
					// following check turns into the default result.
					global::System.Collections.Hashtable fieldProperties = (global::System.Collections.Hashtable)spMdl.GeneralProperties[fieldToLookup];
					if (null != fieldProperties && null != fieldProperties["FieldValue"])
					{
						return fieldProperties["FieldValue"].ToString();
					}
				}
			}
			return "";
		}

		/// <summary>
		/// Each typed setter boxes its value and hands it to SetProperty, which does all the
		/// bookkeeping.
		/// </summary>
		private void SetStringDelegate(object instanceDataIn, object propertyDataIn, int arrayIndexIn, Bentley.ECObjects.Instance.IECPropertyValue propValIn, string valueIn)
		{
			SetProperty(instanceDataIn, propertyDataIn, arrayIndexIn, propValIn, valueIn);
		}

		private int GetIntDelegate(object instanceDataIn, object propertyDataIn, int arrayIndexIn, Bentley.ECObjects.Instance.IECPropertyValue propValIn)
		{
			string fieldToLookup = (string)propertyDataIn;
			string instanceType = instanceDataIn.GetType().Name;
			if (instanceType.Equals("SPTitleBlock"))
			{
				SPTitleBlock titleBlock = (SPTitleBlock)instanceDataIn;
				if (null != titleBlock && null != titleBlock.Fields && null != titleBlock.Fields[fieldToLookup])
				{
					global::System.Collections.Hashtable fieldProperties = (global::System.Collections.Hashtable)titleBlock.Fields[fieldToLookup];
					if (null != fieldProperties["FieldValue"])
					{
						// The value is round-tripped through its string form. For example, a
						// stored "42" gives 42, while non-numeric text throws a FormatException
						// that is not caught here.
						return Convert.ToInt32(fieldProperties["FieldValue"].ToString());
					}
				}
			}
			else if (instanceType.Equals("SPManagedDocument"))
			{
				SPManagedDocument spMdl = (SPManagedDocument)instanceDataIn;
				if (null != spMdl)
				{
					global::System.Collections.Hashtable fieldProperties = (global::System.Collections.Hashtable)spMdl.GeneralProperties[fieldToLookup];
					if (null != fieldProperties && null != fieldProperties["FieldValue"])
					{
						return Convert.ToInt32(fieldProperties["FieldValue"].ToString());
					}
				}
			}
			return 0;
		}

		private void SetIntDelegate(object instanceDataIn, object propertyDataIn, int arrayIndexIn, Bentley.ECObjects.Instance.IECPropertyValue propValIn, int valueIn)
		{
			SetProperty(instanceDataIn, propertyDataIn, arrayIndexIn, propValIn, valueIn);
		}

		private long GetInt64Delegate(object instanceDataIn, object propertyDataIn, int arrayIndexIn, Bentley.ECObjects.Instance.IECPropertyValue propValIn)
		{
			string fieldToLookup = (string)propertyDataIn;
			string instanceType = instanceDataIn.GetType().Name;
			if (instanceType.Equals("SPTitleBlock"))
			{
				SPTitleBlock titleBlock = (SPTitleBlock)instanceDataIn;
				if (null != titleBlock && null != titleBlock.Fields && null != titleBlock.Fields[fieldToLookup])
				{
					global::System.Collections.Hashtable fieldProperties = (global::System.Collections.Hashtable)titleBlock.Fields[fieldToLookup];
					if (null != fieldProperties["FieldValue"])
					{
						return Convert.ToInt64(fieldProperties["FieldValue"].ToString());
					}
				}
			}
			else if (instanceType.Equals("SPManagedDocument"))
			{
				SPManagedDocument spMdl = (SPManagedDocument)instanceDataIn;
				if (null != spMdl)
				{
					global::System.Collections.Hashtable fieldProperties = (global::System.Collections.Hashtable)spMdl.GeneralProperties[fieldToLookup];
					if (null != fieldProperties && null != fieldProperties["FieldValue"])
					{
						return Convert.ToInt64(fieldProperties["FieldValue"].ToString());
					}
				}
			}
			return 0L;
		}

		private void SetInt64Delegate(object instanceDataIn, object propertyDataIn, int arrayIndexIn, Bentley.ECObjects.Instance.IECPropertyValue propValIn, long valueIn)
		{
			SetProperty(instanceDataIn, propertyDataIn, arrayIndexIn, propValIn, valueIn);
		}

		/// <summary>
		/// dateTimeOut starts at DateTime.MinValue, so that is the result whenever no value is
		/// found on either path.
		/// </summary>
		private void GetDateTimeDelegate(out DateTime dateTimeOut, object instanceDataIn, object propertyDataIn, int arrayIndexIn, Bentley.ECObjects.Instance.IECPropertyValue propValIn)
		{
			dateTimeOut = DateTime.MinValue;
			string fieldToLookup = (string)propertyDataIn;
			string instanceType = instanceDataIn.GetType().Name;
			if (instanceType.Equals("SPTitleBlock"))
			{
				SPTitleBlock titleBlock = (SPTitleBlock)instanceDataIn;
				if (null != titleBlock && null != titleBlock.Fields && null != titleBlock.Fields[fieldToLookup])
				{
					global::System.Collections.Hashtable fieldProperties = (global::System.Collections.Hashtable)titleBlock.Fields[fieldToLookup];
					if (null != fieldProperties["FieldValue"])
					{
						// Parsing goes through the string form using the current culture's date
						// rules, so a stored DateTime survives the round-trip.
						DateTime tempDate = Convert.ToDateTime(fieldProperties["FieldValue"].ToString());
						dateTimeOut = tempDate;
					}
				}
			}
			else if (instanceType.Equals("SPManagedDocument"))
			{
				SPManagedDocument spMdl = (SPManagedDocument)instanceDataIn;
				if (null != spMdl)
				{
					global::System.Collections.Hashtable fieldProperties = (global::System.Collections.Hashtable)spMdl.GeneralProperties[fieldToLookup];
					if (null != fieldProperties && null != fieldProperties["FieldValue"])
					{
						DateTime tempDate = Convert.ToDateTime(fieldProperties["FieldValue"].ToString());
						dateTimeOut = tempDate;
					}
				}
			}
		}

		private void SetDateTimeDelegate(object instanceDataIn, object propertyDataIn, int arrayIndexIn, Bentley.ECObjects.Instance.IECPropertyValue propValIn, ref DateTime valueIn)
		{
			SetProperty(instanceDataIn, propertyDataIn, arrayIndexIn, propValIn, valueIn);
		}

		private double GetDoubleDelegate(object instanceDataIn, object propertyDataIn, int arrayIndexIn, Bentley.ECObjects.Instance.IECPropertyValue propValIn)
		{
			string fieldToLookup = (string)propertyDataIn;
			string instanceType = instanceDataIn.GetType().Name;
			if (instanceType.Equals("SPTitleBlock"))
			{
				SPTitleBlock titleBlock = (SPTitleBlock)instanceDataIn;
				if (null != titleBlock && null != titleBlock.Fields && null != titleBlock.Fields[fieldToLookup])
				{
					global::System.Collections.Hashtable fieldProperties = (global::System.Collections.Hashtable)titleBlock.Fields[fieldToLookup];
					if (null != fieldProperties["FieldValue"])
					{
						// The value is parsed from its string form using the current culture's
						// number format.
						return Convert.ToDouble(fieldProperties["FieldValue"].ToString());
					}
				}
			}
			else if (instanceType.Equals("SPManagedDocument"))
			{
				SPManagedDocument spMdl = (SPManagedDocument)instanceDataIn;
				if (null != spMdl)
				{
					global::System.Collections.Hashtable fieldProperties = (global::System.Collections.Hashtable)spMdl.GeneralProperties[fieldToLookup];
					if (null != fieldProperties && null != fieldProperties["FieldValue"])
					{
						return Convert.ToDouble(fieldProperties["FieldValue"].ToString());
					}
				}
			}
			return 0.0;
		}

		private void SetDoubleDelegate(object instanceDataIn, object propertyDataIn, int arrayIndexIn, Bentley.ECObjects.Instance.IECPropertyValue propValIn, double valueIn)
		{
			SetProperty(instanceDataIn, propertyDataIn, arrayIndexIn, propValIn, valueIn);
		}

		/// <summary>
		/// Marshals the result as a one-byte bool across the interop boundary.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool GetBooleanDelegate(object instanceDataIn, object propertyDataIn, int arrayIndexIn, Bentley.ECObjects.Instance.IECPropertyValue propValIn)
		{
			bool retVal = false;
			string fieldToLookup = (string)propertyDataIn;
			string instanceType = instanceDataIn.GetType().Name;
			if (instanceType.Equals("SPTitleBlock"))
			{
				SPTitleBlock titleBlock = (SPTitleBlock)instanceDataIn;
				if (null != titleBlock && null != titleBlock.Fields && null != titleBlock.Fields[fieldToLookup])
				{
					global::System.Collections.Hashtable fieldProperties = (global::System.Collections.Hashtable)titleBlock.Fields[fieldToLookup];
					if (null != fieldProperties["FieldValue"])
					{
						// Title-block values may be numeric or textual. "1" parses to 1 and
						// becomes true, and "0" becomes false. "True" throws a FormatException at
						// ToInt32 and is then parsed as boolean text instead.
						try
						{
							retVal = Convert.ToBoolean(Convert.ToInt32(fieldProperties["FieldValue"].ToString()));
						}
						catch (FormatException)
						{
							retVal = Convert.ToBoolean(fieldProperties["FieldValue"].ToString());
						}
					}
				}
			}
			else if (instanceType.Equals("SPManagedDocument"))
			{
				SPManagedDocument spMdl = (SPManagedDocument)instanceDataIn;
				if (null != spMdl)
				{
					global::System.Collections.Hashtable fieldProperties = (global::System.Collections.Hashtable)spMdl.GeneralProperties[fieldToLookup];
					if (null != fieldProperties && null != fieldProperties["FieldValue"])
					{
						// The document path parses only boolean text such as "True" or "False". A
						// numeric "1" here throws a FormatException that is not caught.
						retVal = Convert.ToBoolean(fieldProperties["FieldValue"].ToString());
					}
				}
			}
			return retVal;
		}

		private void SetBooleanDelegate(object instanceDataIn, object propertyDataIn, int arrayIndexIn, Bentley.ECObjects.Instance.IECPropertyValue propValIn, [MarshalAs(UnmanagedType.U1)] bool valueIn)
		{
			SetProperty(instanceDataIn, propertyDataIn, arrayIndexIn, propValIn, valueIn);
		}

		/// <summary>
		/// Gives the length of the document's version history list, or 0 when the instance data is
		/// null.
		/// </summary>
		private int GetVersionHistoryCountDelegate(object instanceDataIn, object propertyDataIn, int arrayIndexIn, Bentley.ECObjects.Instance.IECPropertyValue propValIn)
		{
			SPManagedDocument spMdl = (SPManagedDocument)instanceDataIn;
			if (null != spMdl)
			{
				return spMdl.VersionHistory.Count;
			}
			return 0;
		}

		private void AddProperty(Bentley.ECObjects.Lightweight.LightweightClass propertiesClassIn, Bentley.ECObjects.Schema.IECProperty prop)
		{
			propertiesClassIn.Add(prop);
		}

		/// <summary>
		/// Adds one property per title-block field under a category named after the block. Property
		/// names are "FieldID" plus the field's ID, so FieldID 12 becomes "FieldID12" and fields
		/// sharing a display name stay distinct. Field types other than the four listed add
		/// nothing.
		/// </summary>
		private void FillTitleBlockProperties(Bentley.ECObjects.Lightweight.LightweightClass propertiesClassIn, string titleblockDisplayName, SPTitleBlock spTitleblock)
		{
			bool testValue = true;
			Bentley.ECObjects.Instance.IECInstance instanceAtt = ECPropertyPane.CreateCategory(spTitleblock.Name, titleblockDisplayName, null, 100000);
			global::System.Collections.IDictionaryEnumerator spProperties = spTitleblock.Fields.GetEnumerator();
			bool isReadOnly = false;
			// Applies the same session read-only rule as GetProperties, except that per-field
			// access flags are not consulted here.
			if (Convert.ToBoolean(MSSession.GetMSReadOnlyMode()) == testValue)
			{
				isReadOnly = true;
			}
			// Priming MoveNext before the do-while means an empty Fields table adds no properties
			// and never reads Value.
			if (spProperties.MoveNext())
			{
				do
				{
					global::System.Collections.Hashtable currField = (global::System.Collections.Hashtable)spProperties.Value;
					string fieldName = currField["FieldName"].ToString();
					string fieldID = "FieldID" + currField["FieldID"].ToString();
					string fieldType = currField["FieldType"].ToString();
					if (fieldType.Equals("String"))
					{
						// The raw FieldID, not the generated name, becomes the property data the
						// accessors use as the Fields key.
						AddProperty(propertiesClassIn, LightweightPropertyHelper.CreateStringProperty(fieldID, fieldName, m_string, currField["FieldID"], 999, instanceAtt, isReadOnly));
					}
					else if (fieldType.Equals("Integer"))
					{
						AddProperty(propertiesClassIn, LightweightPropertyHelper.CreateIntProperty(fieldID, fieldName, m_int, currField["FieldID"], 997, instanceAtt, 0, isReadOnly, null, null));
					}
					else if (fieldType.Equals("Boolean"))
					{
						AddProperty(propertiesClassIn, LightweightPropertyHelper.CreateTrueFalseProperty(fieldID, fieldName, m_boolean, currField["FieldID"], 993, instanceAtt, isReadOnly));
					}
					else if (fieldType.Equals("DateTime"))
					{
						Bentley.ECObjects.Schema.IECProperty tempProperty = LightweightPropertyHelper.CreateDateTimeProperty(fieldID, fieldName, m_dateTime, currField["FieldID"], 995, instanceAtt, isReadOnly);
						global::Module1.SetDateTimeFormat(tempProperty, currField);
						AddProperty(propertiesClassIn, tempProperty);
					}
				}
				while (spProperties.MoveNext());
			}
		}

		/// <summary>
		/// Provides no evaluated value: valueOut is always null and the status is -1 cast to
		/// PropertyStatus.
		/// </summary>
		public virtual PropertyStatus EvaluateProperty(out object valueOut, string classNameIn, string accessStringIn, object sourceObjIn)
		{
			valueOut = null;
			return unchecked((PropertyStatus)(-1));
		}

		/// <summary>
		/// A value is recorded in a change set only when it differs from the stored one by string
		/// comparison. Stored "A" with new "A" is not recorded, while new "B" is. An existing entry
		/// is overwritten, so each set holds only the latest value per key.
		/// </summary>
		private void SetProperty(object instanceDataIn, object propertyDataIn, int arrayIndexIn, Bentley.ECObjects.Instance.IECPropertyValue propValIn, object valueIn)
		{
			string fieldToLookup = (string)propertyDataIn;
			string instanceType = instanceDataIn.GetType().Name;
			if (instanceType.Equals("SPTitleBlock"))
			{
				// The property data is used as the key into the title block's Fields, so it must
				// match how that table is keyed.
				global::System.Collections.Hashtable fieldProperties = (global::System.Collections.Hashtable)((SPTitleBlock)instanceDataIn).Fields[fieldToLookup];
				if (null != fieldProperties)
				{
					// string.Compare on the ToString forms means an int 5 written over a stored
					// "5" counts as unchanged and is not recorded.
					if (null == fieldProperties["FieldValue"] || 0 != string.Compare(fieldProperties["FieldValue"].ToString(), valueIn.ToString()))
					{
						// Title-block changes go into the session-wide set keyed by the field's
						// InstanceID, not by the lookup key.
						if (!MSSession.TitleBlockChangeSet.Contains(fieldProperties["InstanceID"]))
						{
							MSSession.TitleBlockChangeSet.Add(fieldProperties["InstanceID"], valueIn);
						}
						else
						{
							MSSession.TitleBlockChangeSet[fieldProperties["InstanceID"]] = valueIn;
						}
					}
					// The new value is stored even when unchanged, replacing the previous object
					// with the boxed value just written.
					fieldProperties["FieldValue"] = valueIn;
				}
			}
			else if (instanceType.Equals("SPManagedDocument"))
			{
				SPManagedDocument spMdl = (SPManagedDocument)instanceDataIn;
				if (null != spMdl)
				{
					global::System.Collections.Hashtable generalProperty = (global::System.Collections.Hashtable)spMdl.GeneralProperties[fieldToLookup];
					if (null != generalProperty)
					{
						if (null == generalProperty["FieldValue"] || 0 != string.Compare(generalProperty["FieldValue"].ToString(), valueIn.ToString()))
						{
							// Document changes go into that document's own change set, keyed by
							// the same field key used for lookup.
							if (!spMdl.DocPropertyChangeSet.Contains(fieldToLookup))
							{
								spMdl.DocPropertyChangeSet.Add(fieldToLookup, valueIn);
							}
							else
							{
								spMdl.DocPropertyChangeSet[fieldToLookup] = valueIn;
							}
						}
						generalProperty["FieldValue"] = valueIn;
					}
				}
			}
			// The notification fires on every call, including when no matching field was found and
			// nothing was stored.
			raise_OnPropertyChanged(this, null);
		}

		/// <summary>
		/// Built on first read and reused afterwards. It holds four read-only version-history
		/// properties whose property data (the VersionHistoryRev keys) is what the shared accessors
		/// receive as their field key.
		/// </summary>
		private Bentley.ECObjects.Lightweight.LightweightClass VersionHistoryStruct
		{
			get
			{
				if (null == m_versionHistoryStruct)
				{
					m_versionHistoryStruct = new Bentley.ECObjects.Lightweight.LightweightClass("VersionHistoryProperties", true);
					Bentley.ECObjects.Instance.IECInstance tempCategory = ECPropertyPane.CreateStandardCategoryAttribute((ECPropertyPane.PropertyCategory)1);
					AddProperty(m_versionHistoryStruct, LightweightPropertyHelper.CreateStringProperty("Number", "Version Number", m_string, "VersionHistoryRevNumber", 699, tempCategory, true));
					AddProperty(m_versionHistoryStruct, LightweightPropertyHelper.CreateDateTimeProperty("Date", "Modified", m_dateTime, "VersionHistoryRevDate", 698, tempCategory, true));
					AddProperty(m_versionHistoryStruct, LightweightPropertyHelper.CreateStringProperty("Author", "Modified By", m_string, "VersionHistoryRevAuthor", 697, tempCategory, true));
					AddProperty(m_versionHistoryStruct, LightweightPropertyHelper.CreateStringProperty("Note", "Comment", m_string, "VersionHistoryRevNote", 696, tempCategory, true));
				}
				return m_versionHistoryStruct;
			}
		}
	}
}
