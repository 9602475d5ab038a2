using Bentley.Internal.MicroStation;

namespace Bentley.TabBasedModels
{
    /// <summary>
    /// Class for the creation form's values.
    /// </summary>
    internal partial class CreateViewGroupForm
    {
        /// <summary>
        /// The new view group takes the active model.
        /// </summary>
        private void InitializeValues()
        {
            m_labelModelName.Text = ModelReference.Active.Name;
        }
    }
}
