// Stand-in for the design-links framework: a link to a model of a local file; valid when the file exists.
namespace Bentley.DesignLinks
{
    public class ModelLink : TargetFileLink, IModelLink, IFileDescriptor
    {
        private string m_modelName;

        public string GetModelName ()
        {
            return m_modelName;
        }

        public void SetTarget (string path, string modelName)
        {
            SetMonikerString (path);
            m_modelName = modelName;
        }

        public override string GetTypeKey ()
        {
            return DesignLinks.LINK_TYPEKEY_Model;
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
    }
}
