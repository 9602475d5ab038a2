/*
 * Holds the name strings used for a property-publishing XML file. These are two alternative root
 * names, a version name, the Class tag with its name and schema strings, and the Property tag with
 * its Name, IsSelected and DisplayIndex strings.
 */
using System;

using System.Security;
using System.Security.Permissions;

internal class PublishingFileXmlTag
{
    #region Properties
    public static string RootNode = "PropertyPublishingFile";                        // already published standard property
    public static string RootNodeNew = "PropertyFilter";                             // new property pub format
    #endregion

    public static string Version = "version";
    public static string Class = "Class";
    public static string ClassName = "name";
    public static string ClassSchemaName = "schema";
    public static string Property = "Property";
    public static string PropertyName = "Name";
    public static string PropertyIsSelected = "IsSelected";
    public static string PropertyDisplayIndex = "DisplayIndex";
}
