// The property publishing glue's writer of query results and its error record: the print engine asks for the EC data
// of the design and reads the XML file this writes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;
using Bentley.EC.Persistence;
using Bentley.ECObjects.Instance;
using Bentley.ECSystem.Repository;
using Bentley.Ustn.Plot;

internal partial class Module1
{
  /// <summary>Adds the struct's members, each named by the struct's path and its label.</summary>
  internal static void GetStructTypeProperty(IECInstance instance, IECPropertyValue structValue, List<string> list, string baseName)
  {
    IEnumerable<IECPropertyValue> members = structValue as IEnumerable<IECPropertyValue>;
    if (null == members)
      return;
    foreach (IECPropertyValue memberValue in members)
    {
      string label = memberValue.Property.DisplayLabel;
      if (memberValue.IsStruct)
        GetStructTypeProperty(instance, memberValue, list, baseName + label + ".");
      else if (memberValue.IsArray)
        AddArrayPropertyValues(instance, memberValue, list, baseName + label + ".");
      else
        AddPrimitivePropertyValue(instance, memberValue, list, baseName + label);
    }
  }

  /// <summary>
  /// Writes one Instance element per result: its schema, class and id, the "ATTR=" property string, the element
  /// references and the related instance ids.
  /// </summary>
  internal static unsafe void WritePropPubFile(char* pwszQueryResultsFile, PersistenceService service, RepositoryConnection connection, List<PublishingQueryResultsHolder> holders, [MarshalAs(UnmanagedType.U1)] bool ignoreHiddenProperties)
  {
    string fileName = new string(pwszQueryResultsFile);
    XmlWriterSettings settings = new XmlWriterSettings();
    settings.Indent = true;
    // The "\r" between entries is kept as written (&#xD;), for the engine splits on it.
    settings.NewLineHandling = NewLineHandling.Entitize;
    using (XmlWriter writer = XmlWriter.Create(fileName, settings))
    {
      writer.WriteStartElement("QueryResults");
      foreach (PublishingQueryResultsHolder holder in holders)
      {
        foreach (IECInstance instance in holder.QueryResults)
        {
          string[] relatedInstances = new string[2];
          GetRelatedInstanceIds(service, connection, instance, relatedInstances);
          writer.WriteStartElement("Instance");
          writer.WriteAttributeString(PublishingFileXmlTag.ClassSchemaName, instance.ClassDefinition.Schema == null ? string.Empty : instance.ClassDefinition.Schema.FullName);
          writer.WriteAttributeString(PublishingFileXmlTag.ClassName, instance.ClassDefinition.Name);
          writer.WriteAttributeString("id", instance.InstanceId ?? string.Empty);
          writer.WriteElementString("Attributes", GetInstanceAttributeString(instance, holder.PropertyNameList, ignoreHiddenProperties));
          writer.WriteElementString("ElementRefs", GetElementReferenceIds(connection, instance));
          foreach (string ids in relatedInstances)
            if (null != ids)
              writer.WriteElementString("RelatedInstances", ids);
          writer.WriteEndElement();
        }
      }
      writer.WriteEndElement();
    }
  }

  /// <summary>Logs the failure of a publishing call and tells the user.</summary>
  internal static unsafe void RecordException(PlotPropertyPublishingService* pThis, Exception exception)
  {
    Bentley.Print.PrintLogger.Trace("Property publishing failed: {0}", exception);
    Bentley.MicroStation.Print.PrintFoundation.OutputMessage(Bentley.MicroStation.Print.PrintFoundation.BuildErrorMessage("PropertyPublishingError", exception.Message));
  }
}
