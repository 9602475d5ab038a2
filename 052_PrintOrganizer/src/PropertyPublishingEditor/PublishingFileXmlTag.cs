/*
 * Names the XML nodes of a publishing file, whose root is PropertyFilter and which holds Class and
 * Property entries.
 */
using System;

namespace PrintOrganizer.PropertyPublishingEditor
{
  //
  // Struct to export publishing file XML tags and names.
  //
  public struct PublishingFileXmlTag
  {
    public const string RootNode = "PropertyFilter";
    public const string Namespace = "xmlns";

    public const string Version = "version";
    public const string Class = "Class";
    public const string ClassName = "name";
    public const string ClassSchemaName = "schema";
    public const string Property = "Property";
    /// <summary>
    /// Letter case keeps the names apart: a property uses Name, while a class uses name.
    /// </summary>
    public const string PropertyName = "Name";
    public const string PropertyIsSelected = "IsSelected";
    public const string PropertyDisplayIndex = "DisplayIndex";
  }
}
