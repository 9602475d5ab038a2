// Stand-in for the host program: an element (a callout) that holds dynamic view settings.
namespace Bentley.Internal.MicroStation.Elements
{
    public interface IDynamicViewSettingsHost
    {
        DynamicViewSettings GetDynamicViewSettings ();
        void SetDynamicViewSettings (DynamicViewSettings settings);
    }
}
