using Bentley.UI.Controls.WinForms;
using System.Collections.Generic;
using System.Collections;
using Bentley.MicroStation;
using Bentley.DesignExplorer;
namespace Bentley.DesignExplorer.ElementExplorer
{
    public partial class SavedViewSelectionProvider : SelectionProvider
    {
        private ArrayList m_savedViewList;

        //--------------------------------------------------------------------------------------------
        //! Constructor
        //--------------------------------------------------------------------------------------------
        public SavedViewSelectionProvider (AddIn addIn, string nameIn, IStringLocalizer stringLocalizerIn, string savedViewsStringIn):
            base(addIn, nameIn, stringLocalizerIn)
        {
            try
            {
                m_synchToElementSelection = false;
                AddSavedViews(savedViewsStringIn);
            }
            catch
            {
                // If adding the saved views fails, the base provider is disposed and the exception
                // is rethrown.
                base.Dispose(true);
                throw;
            }
        }

        /// <summary>
        /// This is the single separator between saved view names, so a name that contains a space
        /// cannot be given.
        /// </summary>
        static char DELIMITER_CHAR = ' ';

        //--------------------------------------------------------------------------------------------
        // @description Splits the saved view string based on the delminter and adds each item to the selection set.
        // @param        savedViewsStringIn IN string to be parsed and split.
        //--------------------------------------------------------------------------------
        private void AddSavedViews (string namedGroupsStringIn)
        {
            // The parameter holds saved view names despite its name. A null string adds no views.
            if (null == namedGroupsStringIn)
            {
                return;
            }
            // Each item the parser returns is added in order. Nothing is checked here for empty or
            // duplicate names.
            List<string> savedViewList = new StringParser (namedGroupsStringIn, DELIMITER_CHAR).Parse ();
            if (null == savedViewList)
            {
                // If the parser returns null, no saved views are added.
                return;
            }
            foreach (string savedView in savedViewList)
            {
                AddSavedView (savedView);
            }
        }

        protected override void Unload ()
        {
            this.NavigatorTree.Unload();
            // After Unload, CreateRoot passes a null override list to the header.
            m_savedViewList = null;
        }

        public override NavigatorNode CreateRoot ()
        {
            NavSelectionHeader header = new NavSelectionHeader();
            header.OverrideSelectionSet = m_savedViewList;
            return new NavigatorNode(this, header);
        }

        protected override void Dispose (bool disposeManagedResources)
        {
            if (disposeManagedResources)
            {
                // This class holds nothing of its own to release, so only the base class disposal
                // runs.
                try
                {
                }
                finally
                {
                    base.Dispose (true);
                }
            }
            else
            {
                base.Dispose (false);
            }
        }
    };

}
