/*
 * Extends the categorised EC control collection so that every property reload also makes the grid
 * property editor passed to the constructor reload its grid items.
 */
using Bentley.ECObjects.UI;

namespace Bentley.Civil.UI.Controls
    {
    internal class ECGridCategorizedECControlCollection : CatagorisedECControlCollection
        {
        private ECGridPropertyEditor m_ecGridEditor;

        internal ECGridCategorizedECControlCollection(ECGridPropertyEditor ecGridEditor, IECPresentationFilter filter)
            : base(filter, null)
            {
            m_ecGridEditor = ecGridEditor;
            }

        public override void ReloadProperties()
            {
            base.ReloadProperties();

            // Runs only after the base reload has finished.
            m_ecGridEditor.ReloadGridItems();
            }
        }

    }
