// Stand-in for the design-links framework: a link to a region of a design file.
namespace Bentley.DesignLinks
{
    public interface IRegionLink : ILink, IRegionDescriptor
    {
        void SetMonikerString (string moniker);
        void SetModelName (string modelName);
        void SetTarget (RegionType regionType, string targetName);
        string GetTargetName ();
        /// <summary>The host object the target names (a saved view); null when it cannot be found.</summary>
        object GetTargetObject ();
        void ReleaseTargetObject (object target);
        void SetImageName (string imageName);
        string GetModelName ();
    }
}
