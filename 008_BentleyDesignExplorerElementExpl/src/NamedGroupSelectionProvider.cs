using Bentley.UI.Controls.WinForms;
using System.Collections.Generic;
using System.Collections;
using Bentley.MicroStation;
using Bentley.DesignExplorer;
namespace Bentley.DesignExplorer.ElementExplorer
{
    public partial class NamedGroupSelectionProvider : SelectionProvider
    {
        private ArrayList m_namedGroupList;

        //--------------------------------------------------------------------------------------------
        //! Constructor
        //--------------------------------------------------------------------------------------------
        public NamedGroupSelectionProvider (AddIn addIn, string nameIn, IStringLocalizer stringLocalizerIn, string namedGroupsStringIn):
            base(addIn, nameIn, stringLocalizerIn)
        {
            try
            {
                m_synchToElementSelection = false;
                AddNamedGroups(namedGroupsStringIn);
            }
            catch
            {
                // If adding the groups fails, the base provider is disposed and the exception is
                // rethrown.
                base.Dispose(true);
                throw;
            }
        }

        /// <summary>
        /// This is the single separator between group names, so a name that contains a space cannot
        /// be given.
        /// </summary>
        static char DELIMITER_CHAR = ' ';

        //--------------------------------------------------------------------------------------------
        // @description Splits the named group string based on the delminter and adds each item to the selection set.
        // @param        namedGroupsStringIn IN string to be parsed and split.
        //--------------------------------------------------------------------------------
        private void AddNamedGroups (string namedGroupsStringIn)
        {
            if (null == namedGroupsStringIn)
            {
                // A null string adds no groups.
                return;
            }
            // Each item the parser returns is added in order. Nothing is checked here for empty or
            // duplicate names.
            List<string> namedGroupList = new StringParser (namedGroupsStringIn, DELIMITER_CHAR).Parse ();
            if (null == namedGroupList)
            {
                // If the parser returns null, no groups are added.
                return;
            }
            foreach (string namedGroup in namedGroupList)
            {
                AddNamedGroup (namedGroup);
            }
        }

        protected override void Unload ()
        {
            this.NavigatorTree.Unload();
            // After Unload, CreateRoot passes a null override list to the header.
            m_namedGroupList = null;
        }

        public override NavigatorNode CreateRoot ()
        {
            NavSelectionHeader header = new NavSelectionHeader();
            header.OverrideSelectionSet = m_namedGroupList;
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
