using TortaTix.Roads.Sections.Volumes;

namespace Bentley.topoGRAPH.EngineViewer
{
    /// <summary>
    /// Carries the volumes chosen in the viewer's volumes list.
    /// </summary>
    public class VolumeChangedEventArgs
    {
        public CPVolumes Volumes { get; private set; }

        public VolumeChangedEventArgs(CPVolumes volumes)
        {
            Volumes = volumes;
        }
    }
}
