// Stand-in for the design-links framework: a link to a model of a local file; valid when the file exists.
namespace Bentley.DesignLinks
{
    public class ModelLink : Link, IModelLink, IFileDescriptor
    {
        private string m_path;
        private string m_modelName;

        public string GetPath ()
        {
            return m_path;
        }

        public string GetModelName ()
        {
            return m_modelName;
        }

        public void SetTarget (string path, string modelName)
        {
            m_path = path;
            m_modelName = modelName;
        }

        public override string GetTypeKey ()
        {
            return DesignLinks.LINK_TYPEKEY_Model;
        }

        public override string GetTargetPath ()
        {
            return m_path;
        }

        public override bool IsTargetValid ()
        {
            return !string.IsNullOrEmpty (m_path) && System.IO.File.Exists (m_path);
        }

        public void SetMonikerString (string moniker)
        {
            m_path = moniker;
        }

        public void SetModelName (string modelName)
        {
            m_modelName = modelName;
        }

        /// <summary>A sheet when a model of the link's model name is a sheet model.</summary>
        public ModelType GetModelType ()
        {
            foreach (Bentley.Internal.MicroStation.ModelReference model in Bentley.Internal.MicroStation.ModelReference.Models)
                if (model.Name == m_modelName && DgnModelType.Sheet == model.ModelType)
                    return ModelType.RDSET_Sheet;
            return ModelType.RDSET_Design;
        }

        public Bentley.Internal.MicroStation.MSDocumentMoniker CreateMonikerObject ()
        {
            return new Bentley.Internal.MicroStation.MSDocumentMoniker (m_path, m_path, false);
        }
    }
}
