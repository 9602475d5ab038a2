
/*
 * Groups the flags that choose which hidden or special schemas, classes and properties ECData
 * discovery shows.
 */
namespace PrintOrganizer.PropertyPublishingEditor
{
  //
  // Struct to hold ECData discovery options
  //
  internal struct ECDataDiscoveryOptions
  {
    public bool ShowHiddenSchemas;
    public bool ShowHiddenClasses;
    public bool ShowRelationshipClasses;
    public bool ShowClassesWithInstances;
    public bool ShowHiddenProperties;
  }
}
