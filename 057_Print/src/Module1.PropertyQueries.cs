/*
 * Collects EC data from a repository connection and renders it as text records whose fields are
 * joined by carriage returns, each record starting with a prefix: "ATTR=", "INSTIDS_F=",
 * "INSTIDS_B=" or "ELEREFS=". Two entry points take wide-character file paths from a native
 * caller. Each opens its own session and connection, reads a query (a serialized EC query, or an
 * XML list of classes with selected properties) and runs it. Any non-empty results go, in holders,
 * to WritePropPubFile. The class-lookup and query-building helpers feed these entry points. The
 * attribute-string helpers sort primitive entries and then splice complex-property blocks in
 * whole.
 */
using System;
using Bentley;
using Bentley.Collections;
using Bentley.ECObjects.Standards;
using Bentley.ECObjects.Instance;
using System.Collections.Generic;
using Bentley.ECObjects;
using Bentley.EC.Persistence;
using System.Collections;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.UI;
using Bentley.ECSystem.Repository;
using Bentley.ECUISupport;
using Bentley.Ustn.Element;
using Bentley.Ustn.Plot;
using Bentley.ECSystem.Session;
using Bentley.EC.Persistence.Query;
using System.Xml;
using System.IO;
using System.Runtime.InteropServices;
using System.Globalization;

internal partial class Module1
{
    /// <summary>
    /// The U1 marshalling makes native callers see the bool as one byte. Returns false when the
    /// connection cannot report instance counts. Otherwise returns true when classList is non-empty
    /// afterwards, and that count includes any entries the caller put in beforehand.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool GetClassesWithInstances(RepositoryConnection connection, List<IECClass> classList)
    {
        if (!InstanceCountHelper.InstanceCountIsSupported(connection))
        {
            return false;
        }
        PersistenceService service = PersistenceServiceFactory.GetService();
        // The count query is built with no class filter. The criterion below asks the repository
        // only for classes whose Count is above zero.
        ECQuery instanceCountQuery = InstanceCountHelper.CreateInstanceCountQuery(null);
        PropertyExpression criterion = new PropertyExpression(RelationalOperator.GT, StandardClassesHelper.InstanceCountClass["Count"], 0);
        instanceCountQuery.WhereClause.Add(criterion);
        QueryResults results = service.ExecuteQuery(connection, instanceCountQuery, 1);
        foreach (IECInstance current in results.ElementsInAllPages)
        {
            string strSchemaName = ((IECValueContainer) current)["ECSchemaName"].StringValue;
            string strClassName = ((IECValueContainer) current)["ECClassName"].StringValue;
            // The count is tested again here, so a zero-count row is skipped even if the
            // server-side filter passes it through.
            if (((IECValueContainer) current)["Count"].IntValue > 0)
            {
                object customContext = service.GetSchemaContext(connection);
                // The schema must match the reported name exactly. A row whose schema or class
                // cannot be resolved is skipped silently rather than failing the whole call.
                IECSchema schemaContainingClass = ECObjects.LocateSchema(strSchemaName, SchemaMatchType.Exact, null, customContext);
                if (null == schemaContainingClass)
                {
                    continue;
                }
                IECClass foundClass = schemaContainingClass[strClassName];
                if (null == foundClass)
                {
                    continue;
                }
                // Only concrete ECClass objects are collected, and other IECClass implementations
                // are dropped.
                if (null == (foundClass as ECClass))
                {
                    continue;
                }
                classList.Add(foundClass);
            }
        }

        // Results are disposed only when they hold rows. An empty result is left to the runtime.
        if (results.Count > 0)
        {
            results.Dispose();
        }

        return classList.Count > 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool AddAllSchemaClasses(RepositoryConnection connection, List<IECClass> classList)
    {
        // Walks every schema the connection reports and appends every concrete ECClass in it.
        // Nothing is deduplicated, and a class already present in classList is added again. The
        // method returns true even when nothing was added.
        PersistenceService service = PersistenceServiceFactory.GetService();
        string[] schemaFullNames = service.GetSchemaFullNames(connection);
        object customContext = service.GetSchemaContext(connection);
        for (int i = 0; i < schemaFullNames.Length; i++)
        {
            IECSchema schemaContainingClass = ECObjects.LocateSchema(schemaFullNames[i], SchemaMatchType.Exact, null, customContext);
            // A schema name that cannot be located exactly is skipped, and the loop goes on to the
            // next one.
            if (null != schemaContainingClass)
            {
                foreach (IECClass schemaClass in schemaContainingClass.GetClasses())
                {
                    if (null != (schemaClass as ECClass))
                    {
                        classList.Add(schemaClass);
                    }
                }
            }
        }
        return true;
    }

    internal static IECClass FindClassByName(ECSession ecSession, RepositoryConnection connection, string schemaName, string className)
    {
        // Returns the first concrete class in the schema whose full name equals schemaName. The
        // schema name is compared case-sensitively, and the class name is compared ignoring case.
        PersistenceService service = PersistenceServiceFactory.GetService();
        string[] schemaFullNames = service.GetSchemaFullNames(connection);
        object customContext = service.GetSchemaContext(connection);
        for (int i = 0; i < schemaFullNames.Length; i++)
        {
            string schemaFullName = schemaFullNames[i];
            if (string.Compare(schemaName, schemaFullName) != 0)
            {
                continue;
            }
            IECSchema schemaContainingClass = ECObjects.LocateSchema(schemaFullName, SchemaMatchType.Exact, null, customContext);
            // Finding the named schema but failing to locate it ends the search with null, without
            // trying any later entries.
            if (null == schemaContainingClass)
            {
                return null;
            }
            foreach (IECClass schemaClass in schemaContainingClass.GetClasses())
            {
                ECClass ecClass = schemaClass as ECClass;
                // With className "pipe", a class named "Pipe" matches because the third argument
                // of Compare turns on ignore-case.
                if ((null != ecClass) && (string.Compare(ecClass.Name, className, true) == 0))
                {
                    return schemaClass;
                }
            }
        }
        return null;
    }

    internal static void GetRelatedInstanceIds(PersistenceService persistenceService, RepositoryConnection connection, IECInstance instance, string[] relatedInstances)
    {
        // Fills relatedInstances[0] with the ids of relationship targets where this instance is
        // the source. Fills relatedInstances[1] with the ids of sources where it is the target.
        // The array must hold at least two slots. Both slots are left untouched when the instance
        // is not found again.
        string forwardIds = "INSTIDS_F=";
        string backwardIds = "INSTIDS_B=";
        bool isFirstBackward = true;
        bool isFirstForward = true;
        IECInstance foundInstance = null;
        // Re-queries the instance by its own id so that the returned copy carries its relationship
        // instances. Only related instances one level away are asked for.
        ECQuery query = new ECQuery(new IECClass[] { instance.ClassDefinition });
        query.SelectClause.SelectAllProperties = true;
        string[] idArray = new string[] { instance.InstanceId };
        query.WhereClause.Add(new ECInstanceIdExpression(idArray));
        QueryHelper.SelectAllRelatedInstances(query, true, 1);
        QueryResults results = persistenceService.ExecuteQuery(connection, query, 100, LoadModifiers.None);
        if (results.Count > 0)
        {
            // Only the first returned instance is used, and any further matches are ignored.
            foreach (IECInstance current in results.ElementsInAllPages)
            {
                foundInstance = current;
                break;
            }
        }
        if (null != foundInstance)
        {
            foreach (IECRelationshipInstance relationship in foundInstance.GetRelationshipInstances())
            {
                IECInstance relatedInstance;
                // The == here compares references, so the direction is decided by whether the
                // re-queried copy itself is the relationship's source. For two outgoing
                // relationships to "A" and "B" and none incoming, the results are "INSTIDS_F=A\rB"
                // and "INSTIDS_B=".
                if (foundInstance == relationship.Source)
                {
                    if (isFirstForward)
                    {
                        isFirstForward = false;
                    }
                    else
                    {
                        // The separator goes before every id except the first, so no trailing
                        // carriage return is left.
                        forwardIds = forwardIds + "\r";
                    }
                    relatedInstance = relationship.Target;
                    forwardIds = forwardIds + relatedInstance.InstanceId;
                    continue;
                }
                if (isFirstBackward)
                {
                    isFirstBackward = false;
                }
                else
                {
                    backwardIds = backwardIds + "\r";
                }
                relatedInstance = relationship.Source;
                backwardIds = backwardIds + relatedInstance.InstanceId;
            }
            relatedInstances[0] = forwardIds;
            relatedInstances[1] = backwardIds;
        }
        if (results.Count > 0)
        {
            results.Dispose();
        }
    }

    internal unsafe static string GetElementReferenceIds(RepositoryConnection connection, IECInstance instance)
    {
        // Returns "ELEREFS=" followed by one decimal number per located element, separated by
        // carriage returns. When no element is located, only the bare prefix comes back.
        string elementRefs = "ELEREFS=";
        bool isFirst = true;
        IExtendedParameters parameters = null;
        IList<IntPtr> elementHandles = ElementLocatorManager.GetElement(connection, instance, parameters);
        if (elementHandles.Count > 0)
        {
            foreach (IntPtr handlePtr in elementHandles)
            {
                ElemHandle* handle = (ElemHandle*) handlePtr.ToPointer();
                // Reads the first pointer-sized field of the handle as the element reference
                // pointer.
                IElementRef* elementRef = *(IElementRef**) handle;
                if (isFirst)
                {
                    isFirst = false;
                }
                else
                {
                    elementRefs = elementRefs + "\r";
                }
                // The element reference's address, widened to 64 bits.
                long elementRefValue = (long) elementRef;
                // The invariant culture keeps the digits free of locale-specific formatting.
                elementRefs = elementRefs + elementRefValue.ToString("G", CultureInfo.InvariantCulture);
                // Each handle is reset and freed right after its value is read. Passing flag 1
                // makes ReleaseElementHandle also delete the handle's memory, so the pointer must
                // not be used after this call.
                ReleaseElementHandle(handle, 1u);
            }
            // Clearing the list drops the now-freed pointers so they cannot be reached through it.
            elementHandles.Clear();
        }
        return elementRefs;
    }

    internal unsafe static void* ReleaseElementHandle(ElemHandle* pThis, uint deleteMemFlags)
    {
        // The handle is always reset. Its memory is deleted only when bit 0 of deleteMemFlags is
        // set. The pointer is returned unchanged in either case.
        ResetElementHandle(pThis);
        if ((deleteMemFlags & 1) != 0)
        {
            delete(pThis);
        }
        return pThis;
    }

    internal static void MergeSortedPropertyNames(ArrayList complexPropertyArrayList, List<string> propertyList)
    {
        // Each non-empty sub-list is placed as one block before the first entry of propertyList
        // that sorts after the block's first string. Only that first string decides the position.
        // A block with no later entry is appended at the end.
        if (complexPropertyArrayList.Count > 0)
        {
            for (int i = 0; i < complexPropertyArrayList.Count; i++)
            {
                List<string> list = complexPropertyArrayList[i] as List<string>;
                if (list == null || list.Count == 0)
                {
                    continue;
                }
                string firstName = list[0];
                int insertIndex = 0;
                bool found = false;
                foreach (string propertyName in propertyList)
                {
                    // Example: propertyList ["A=1", "C=3"] and block ["B.x=2", "B.y=4"]. "B.x=2"
                    // is not below "A=1", so insertIndex becomes 1. It is below "C=3", so found is
                    // set at index 1.
                    if (string.Compare(firstName, propertyName) < 0)
                    {
                        found = true;
                        break;
                    }
                    insertIndex++;
                }
                if (found)
                {
                    int remaining = list.Count;
                    // Inserting from the last item to the first at the same index keeps the block
                    // in its own order. In the example this gives ["A=1", "B.x=2", "B.y=4",
                    // "C=3"].
                    while (remaining > 0)
                    {
                        propertyList.Insert(insertIndex, list[remaining - 1]);
                        remaining--;
                    }
                }
                else
                {
                    for (int j = 0; j < list.Count; j++)
                    {
                        propertyList.Add(list[j]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns an empty string for a null or empty input, and the whole input when no separator is
    /// given.
    /// </summary>
    internal static string GetLastSegment(string inString, string compSeparator)
    {
        if (string.IsNullOrEmpty(inString))
        {
            return string.Empty;
        }
        if (string.IsNullOrEmpty(compSeparator))
        {
            return inString;
        }
        int length = inString.LastIndexOf(compSeparator);
        // A separator found only at index 0, or not found at all, leaves the string whole. For
        // "Pipe.Diameter" with ".", LastIndexOf gives 4 and the result is "Diameter". The +1 skips
        // exactly one character, which matches a single-character separator.
        string segment = (length > 0) ? inString.Substring(length + 1) : inString;
        return segment;
    }

    internal static int GetPropertyPriority(IECProperty iecProperty)
    {
        // The priority comes from the "Priority" value of the PropertyPriority custom attribute. A
        // missing attribute or a null value gives 0.
        IECInstance iecInstance = iecProperty.GetCustomAttributes("PropertyPriority");
        if ((null != iecInstance) && !iecInstance["Priority"].IsNull)
        {
            return iecInstance["Priority"].IntValue;
        }
        return 0;
    }

    internal static void GetSortedAccessStrings(IEnumerable<IECPropertyValue> container, List<string> accessStringList)
    {
        if (null != accessStringList)
        {
            // Builds a list kept in descending priority by insertion. Each new item goes before
            // the first existing item with a strictly lower priority, so equal priorities keep
            // their input order.
            List<PublishingPropertyValueInfo> list = new List<PublishingPropertyValueInfo>();
            foreach (IECPropertyValue propertyValue in container)
            {
                IECProperty property = propertyValue.Property;
                // Values without a property definition are left out of the output.
                if (property != null)
                {
                    PublishingPropertyValueInfo valueInfo = new PublishingPropertyValueInfo();
                    valueInfo.Priority = GetPropertyPriority(property);
                    valueInfo.AccessString = propertyValue.AccessString;
                    bool inserted = false;
                    for (int i = 0; i < list.Count; i++)
                    {
                        // Example: priorities 5, 0 and then 5 again produce [5 first, 5 second,
                        // 0], because the second 5 is not greater than the first and lands before
                        // the 0.
                        if (valueInfo.Priority > list[i].Priority)
                        {
                            list.Insert(i, valueInfo);
                            inserted = true;
                            break;
                        }
                    }
                    if (!inserted)
                    {
                        list.Add(valueInfo);
                    }
                }
            }
            // The caller's list is cleared before filling, so it ends up holding only these sorted
            // access strings. A null list makes the whole method a no-op.
            accessStringList.Clear();
            foreach (PublishingPropertyValueInfo info in list)
            {
                accessStringList.Add(info.AccessString);
            }
            list.Clear();
        }
    }

    internal static void AddPrimitivePropertyValue(IECInstance instance, IECPropertyValue iecPrimitivePropertyValue, List<string> list, string baseName)
    {
        if (iecPrimitivePropertyValue.IsPrimitive)
        {
            // An empty baseName falls back to the property's display label. The entry takes the
            // form "label=formatted value".
            string name = string.IsNullOrEmpty(baseName) ? iecPrimitivePropertyValue.Property.DisplayLabel : baseName;
            string entry = string.Format("{0}={1}", name, FormatPropertyValue(iecPrimitivePropertyValue));
            list.Add(entry);
        }
    }

    internal static void AddArrayPropertyValues(IECInstance instance, IECPropertyValue iecArrayPropertyValue, List<string> list, string baseName)
    {
        // Walks an array value's members recursively, giving each member a dotted name prefix.
        // Non-array values add nothing.
        if (iecArrayPropertyValue.IsArray)
        {
            IECArrayValue arrayValue = iecArrayPropertyValue as IECArrayValue;
            foreach (IECPropertyValue memberValue in arrayValue)
            {
                string name;
                if (memberValue.IsStruct)
                {
                    // A struct member is expanded under the last segment of its access string, so
                    // its properties get names such as baseName + segment + "." + their own names.
                    string structName = GetLastSegment(memberValue.AccessString, ".");
                    GetStructTypeProperty(instance, memberValue, list, baseName + structName + ".");
                    continue;
                }
                if (memberValue.IsArray)
                {
                    name = GetLastSegment(memberValue.AccessString, ".");
                    AddArrayPropertyValues(instance, memberValue, list, baseName + name + ".");
                    continue;
                }
                if (memberValue.IsPrimitive)
                {
                    IECProperty property = memberValue.Property;
                    if (string.IsNullOrEmpty(baseName))
                    {
                        // At the top level, a single-member array is named by its property's
                        // display label. With more members, each is named by the last segment of
                        // its access string, which keeps the entries apart.
                        name = ((((ICollection) arrayValue).Count == 1) ? property.DisplayLabel : GetLastSegment(memberValue.AccessString, "."));
                    }
                    else
                    {
                        // Under a prefix, every primitive member gets the same name, baseName plus
                        // the property's display label.
                        name = baseName + property.DisplayLabel;
                    }
                    AddPrimitivePropertyValue(instance, memberValue, list, name);
                }
            }
        }
    }

    internal static void AddPropertyValue(IECInstance instance, IECPropertyValue inPropValue, List<string> propertyList)
    {
        // Dispatches on the value's kind. Primitives use their display label, and structs are
        // expanded under "label.". Arrays start with an empty prefix so their members are named by
        // the array rules.
        if (inPropValue.IsPrimitive)
        {
            AddPrimitivePropertyValue(instance, inPropValue, propertyList, inPropValue.Property.DisplayLabel);
        }
        else if (inPropValue.IsStruct)
        {
            GetStructTypeProperty(instance, inPropValue, propertyList, inPropValue.Property.DisplayLabel + ".");
        }
        else if (inPropValue.IsArray)
        {
            AddArrayPropertyValues(instance, inPropValue, propertyList, "");
        }
    }

    internal static string GetInstanceAttributeString(IECInstance instance, List<string> propertyNameList, [MarshalAs(UnmanagedType.U1)] bool ignoreHiddenProperties)
    {
        List<string> propertyList = new List<string>();
        // Produces "ATTR=" followed by name=value entries joined by carriage returns. For example,
        // primitives Name "P1" and Length "5" give "ATTR=Length=5\rName=P1" after sorting.
        string attributes = "ATTR=";
        ArrayList complexPropertyArrayList = new ArrayList();
        foreach (IECPropertyValue propertyValue in instance)
        {
            IECProperty property = propertyValue.Property;
            // A null or empty propertyNameList lets every property through. The filter matches the
            // property's Name, while the entries are labelled and sorted by DisplayLabel.
            if (((propertyNameList != null) && (propertyNameList.Count > 0)) && !propertyNameList.Contains(property.Name))
            {
                continue;
            }
            if (ignoreHiddenProperties && ECPropertyPane.IsHidden(property))
            {
                continue;
            }
            if (propertyValue.IsPrimitive)
            {
                AddPrimitivePropertyValue(instance, propertyValue, propertyList, property.DisplayLabel);
            }
            else
            {
                // Each complex property gets its own sub-list so that its entries stay together as
                // one block when merged.
                List<string> complexPropList = new List<string>();
                complexPropertyArrayList.Add(complexPropList);
                AddPropertyValue(instance, propertyValue, complexPropList);
            }
        }
        if ((propertyList.Count > 0) || (complexPropertyArrayList.Count > 0))
        {
            if (propertyList.Count > 0)
            {
                // Only the primitive entries are sorted, with the default culture-aware string
                // comparison. This sorted order is what MergeSortedPropertyNames depends on.
                propertyList.Sort();
            }
            MergeSortedPropertyNames(complexPropertyArrayList, propertyList);
            bool isFirst = true;
            foreach (string entry in propertyList)
            {
                if (isFirst)
                {
                    attributes = attributes + entry;
                    isFirst = false;
                    continue;
                }
                string separatedEntry = "\r" + entry;
                attributes = attributes + separatedEntry;
            }
        }
        return attributes;
    }

    internal static ECQuery CreateECQueryForClass(IECClass iecClass, List<string> propertyNameList)
    {
        // Returns null for a null class, and also when a name list is given but none of its names
        // exist on the class. In the second case it does not fall back to selecting all
        // properties.
        if (null == iecClass)
        {
            return null;
        }
        ECQuery query = QueryHelper.CreateQuery(iecClass.Schema, new string[] { iecClass.Name });
        if ((propertyNameList != null) && (propertyNameList.Count > 0))
        {
            List<IECProperty> list = new List<IECProperty>();
            foreach (string propertyName in propertyNameList)
            {
                // Names the class does not define are dropped silently.
                IECProperty property = iecClass[propertyName];
                if (property != null)
                {
                    list.Add(property);
                }
            }
            if (list.Count <= 0)
            {
                return null;
            }
            query.SelectClause.SelectAllProperties = false;
            query.SelectClause.SelectedProperties = list;
            return query;
        }
        // A null or empty name list selects every property of the class.
        query.SelectClause.SelectAllProperties = true;
        return query;
    }

    internal unsafe static BentleyStatus GetEcDataByECQueryImpl(PlotPropertyPublishingService* pThis, char* pwszEcQueryFile, char* pwszQueryResultsFile)
    {
        BentleyStatus status = BentleyStatus.ERROR;
        RepositoryConnection connection = null;
        try
        {
            ECQuery query;
            QueryResults results;
            IntPtr ptrToStringUni = new IntPtr(pwszEcQueryFile);
            // Converts the native UTF-16 path of the query file into a managed string.
            string src = Marshal.PtrToStringUni(ptrToStringUni);
            // A new session and connection are opened for each call and closed in the finally
            // block, whether the call succeeds or fails.
            connection = OpenDgnRepositoryConnection(SessionManager.CreateSession());
            PersistenceService service = PersistenceServiceFactory.GetService();
            query = LoadECQueryFromFile(connection, src);
            List<PublishingQueryResultsHolder> resultHolders = new List<PublishingQueryResultsHolder>();
            results = service.ExecuteQuery(connection, query, 100, LoadModifiers.None);
            // The output file is written only when the query returns rows. An empty result still
            // ends in SUCCESS, with no file written.
            if (results.Count > 0)
            {
                PublishingQueryResultsHolder item = new PublishingQueryResultsHolder();
                // The holder carries a null property name list, and it is handed to
                // WritePropPubFile in that form.
                item.PropertyNameList = null;
                item.QueryResults = results;
                resultHolders.Add(item);
                WritePropPubFile(pwszQueryResultsFile, service, connection, resultHolders, false);
            }
            // Clears each holder's name list and disposes its results once the file has been
            // written.
            for (int i = 0; i < resultHolders.Count; i++)
            {
                PublishingQueryResultsHolder holder = resultHolders[i];
                if ((holder != null) && (holder.QueryResults != null))
                {
                    if (holder.PropertyNameList != null)
                    {
                        holder.PropertyNameList.Clear();
                    }
                    QueryResults queryResults = holder.QueryResults;
                    queryResults?.Dispose();
                }
            }
            resultHolders.Clear();
            status = BentleyStatus.SUCCESS;
        }
        catch (Exception exception)
        {
            // Any exception is passed to RecordException and the method returns ERROR, which is
            // its initial value.
            RecordException(pThis, exception);
        }
        finally
        {
            if (null != connection)
            {
                CloseRepositoryConnection(connection);
            }
        }
        return status;
    }

    internal unsafe static BentleyStatus GetEcDataByProppubQueryImpl(PlotPropertyPublishingService* pThis, char* pwszProppubQueryFile, char* pwszQueryResultsFile)
    {
        List<PublishingQueryResultsHolder> results = null;
        RepositoryConnection connection = null;
        XmlTextReader reader = null;
        FileStream input = null;
        try
        {
            IntPtr ptrToStringUni = new IntPtr(pwszProppubQueryFile);
            string src = Marshal.PtrToStringUni(ptrToStringUni);
            ECSession ecSession = SessionManager.CreateSession();
            connection = OpenDgnRepositoryConnection(ecSession);
            PersistenceService service = PersistenceServiceFactory.GetService();
            // The file is opened read-only, and FileShare.ReadWrite lets other processes keep it
            // open for writing meanwhile.
            input = new FileStream(src, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            reader = new XmlTextReader(input);
            // Setting XmlResolver to null on the reader and on the document stops external
            // resources from being resolved while the XML loads.
            reader.XmlResolver = null;
            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            document.Load(reader);
            XmlElement documentElement = document.DocumentElement;
            // The root element must match one of two tag names exactly, with case counting. A
            // mismatch returns ERROR from inside the try, so the finally block still closes the
            // connection, reader and stream.
            if ((string.Compare(documentElement.Name, PublishingFileXmlTag.RootNode, false) != 0) && (string.Compare(documentElement.Name, PublishingFileXmlTag.RootNodeNew, false) != 0))
            {
                return BentleyStatus.ERROR;
            }
            results = new List<PublishingQueryResultsHolder>();
            XmlNodeList elementsByTagName = document.GetElementsByTagName(PublishingFileXmlTag.Class);
            // Class elements are gathered by tag name from anywhere in the document. Their
            // attribute names and the child tags below are matched ignoring case.
            foreach (XmlNode classNode in elementsByTagName)
            {
                List<string> propertyList = new List<string>();
                XmlAttributeCollection attributes = classNode.Attributes;
                string className = null;
                string schemaName = null;
                foreach (XmlAttribute attribute in attributes)
                {
                    if (string.Compare(attribute.Name, PublishingFileXmlTag.ClassName, true) == 0)
                    {
                        className = attribute.Value;
                    }
                    if (string.Compare(attribute.Name, PublishingFileXmlTag.ClassSchemaName, true) == 0)
                    {
                        schemaName = attribute.Value;
                    }
                }
                // A class element missing its name or schema, or naming a class that cannot be
                // found, is skipped without an error.
                if (!string.IsNullOrEmpty(className) && !string.IsNullOrEmpty(schemaName))
                {
                    IECClass foundClass = FindClassByName(ecSession, connection, schemaName, className);
                    if (null == foundClass)
                    {
                        continue;
                    }
                    foreach (XmlNode propertyNode in classNode)
                    {
                        if (string.Compare(propertyNode.Name, PublishingFileXmlTag.Property, true) == 0)
                        {
                            string propertyName = null;
                            bool isSelected = true;
                            foreach (XmlNode childNode in propertyNode)
                            {
                                if (string.Compare(childNode.Name, PublishingFileXmlTag.PropertyName, true) == 0)
                                {
                                    propertyName = childNode.InnerText;
                                }
                                // A property counts as selected when its IsSelected child is
                                // absent or parses to 1. Text that is not an integer makes
                                // int.Parse throw, and the catch below turns that into ERROR for
                                // the whole call.
                                if (string.Compare(childNode.Name, PublishingFileXmlTag.PropertyIsSelected, true) == 0)
                                {
                                    isSelected = int.Parse(childNode.InnerText) == 1;
                                }
                            }
                            if (!string.IsNullOrEmpty(propertyName) && isSelected)
                            {
                                propertyList.Add(propertyName);
                            }
                        }
                    }
                    // The query always selects every property of the class. The chosen names
                    // travel separately in the holder's PropertyNameList.
                    ECQuery query = CreateECQueryForClass(foundClass, null);
                    if (null == query)
                    {
                        continue;
                    }
                    QueryResults item = service.ExecuteQuery(connection, query, 100, LoadModifiers.None);
                    // Classes with no instances get no holder, and their results are not added to
                    // the list.
                    if (item.Count > 0)
                    {
                        PublishingQueryResultsHolder holder = new PublishingQueryResultsHolder();
                        holder.PropertyNameList = propertyList;
                        holder.QueryResults = item;
                        results.Add(holder);
                    }
                }
            }
            // The output file is written only when at least one class returned rows. An input with
            // no matching instances still ends in SUCCESS, with no file written.
            if (results.Count > 0)
            {
                WritePropPubFile(pwszQueryResultsFile, service, connection, results, false);
                for (int i = 0; i < results.Count; i++)
                {
                    PublishingQueryResultsHolder holder = results[i];
                    if ((holder != null) && (holder.QueryResults != null))
                    {
                        if (holder.PropertyNameList != null)
                        {
                            holder.PropertyNameList.Clear();
                        }
                        QueryResults queryResults = holder.QueryResults;
                        queryResults?.Dispose();
                    }
                }
                results.Clear();
            }
            return BentleyStatus.SUCCESS;
        }
        catch (Exception exception)
        {
            RecordException(pThis, exception);
        }
        finally
        {
            if (null != connection)
            {
                CloseRepositoryConnection(connection);
            }
            if (reader != null)
            {
                // The reader is closed before the stream is disposed. Both run on every path,
                // including early returns and exceptions.
                reader.Close();
            }
            if (input != null)
            {
                input.Dispose();
            }
        }
        return BentleyStatus.ERROR;
    }
}
