// Stand-in for the design-links framework: a link to a model of a local file; valid when the file exists.
namespace Bentley.DesignLinks
{
    public class ModelLink : Link, IModelLink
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
    }
}
