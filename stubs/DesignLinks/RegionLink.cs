// Stand-in for the design-links framework: a link to a region (saved view, reference or drawing) of a model of a local file.
namespace Bentley.DesignLinks
{
    public class RegionLink : TargetFileLink, IRegionLink, IFileDescriptor
    {
        private string m_modelName;
        private RegionType m_regionType;
        private string m_targetName;
        private string m_imageName;

        public void SetModelName (string modelName)
        {
            m_modelName = modelName;
        }

        public string GetModelName ()
        {
            return m_modelName;
        }

        public void SetTarget (RegionType regionType, string targetName)
        {
            m_regionType = regionType;
            m_targetName = targetName;
        }

        public RegionType GetTargetType ()
        {
            return m_regionType;
        }

        public string GetTargetName ()
        {
            return m_targetName;
        }

        /// <summary>The saved view of the active model the target names; null for other targets or when there is none.</summary>
        public object GetTargetObject ()
        {
            if (RegionType.View != m_regionType && RegionType.NamedView != m_regionType)
                return null;
            Bentley.Internal.MicroStation.ModelReference model = Bentley.Internal.MicroStation.ModelReference.Active;
            if (null != model)
                foreach (Bentley.Internal.MicroStation.Elements.Element element in model.GetElements ())
                {
                    Bentley.Internal.MicroStation.Elements.View view = element as Bentley.Internal.MicroStation.Elements.View;
                    if (null != view && view.Name == m_targetName)
                        return view;
                }
            return null;
        }

        public void ReleaseTargetObject (object target)
        {
        }

        public void SetImageName (string imageName)
        {
            m_imageName = imageName;
        }

        public override string GetTypeKey ()
        {
            return DesignLinks.LINK_TYPEKEY_Region;
        }
    }
}
