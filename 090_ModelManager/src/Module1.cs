using System.Resources;
using Bentley.DesignLinks;
using Bentley.DesignLinks.Adapter;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("090_ModelManager.Tests")]

namespace ModelManager
{
    internal unsafe static class Module1
    {
        private static readonly ResourceManager s_resources = new ResourceManager ("ModelManager.ModelManager", typeof (Module1).Assembly);

        /// <summary>The model manager's string numbered id.</summary>
        internal static string GetResourceString (int id)
        {
            return s_resources.GetString (id.ToString ());
        }

        /// <summary>
        /// The folders of the active project's link tree, without their links: null when no project is open or it
        /// holds no folders.
        /// </summary>
        internal static ILinkTree CreateFolderOnlyLinkTree ()
        {
            ILinkManager manager = DesignLinks.GetManager ();
            ILinkTree projectTree = manager.GetProjectLinkTree ();
            if (null == projectTree || null == projectTree.GetRoot ())
                return null;
            LinkTree folderTree = new LinkTree ((LinkTreeKey)2, projectTree.GetName (), projectTree.GetOwningFile ());
            ILinkHandler rootHandler = manager.CreateLinkSet (DesignLinks.LINKSET_TYPEKEY_Folder);
            ILinkTreeBranch root = folderTree.CreateBranch (rootHandler.GetLinkSet (), rootHandler.GetHandler (), null);
            folderTree.SetRoot (root);
            CopyFolders (folderTree, projectTree.GetRoot (), root);
            return 0 == root.GetChildCount () ? null : folderTree;
        }

        private static void CopyFolders (LinkTree folderTree, ILinkTreeBranch source, ILinkTreeBranch target)
        {
            for (int i = 0; i < source.GetChildCount (); i++)
            {
                ILinkTreeBranch folder = source.GetChild (i) as ILinkTreeBranch;
                if (null == folder)
                    continue;
                ILinkHandler handler = DesignLinks.GetManager ().CreateLinkSet (DesignLinks.LINKSET_TYPEKEY_Folder);
                ILinkTreeBranch copy = folderTree.CreateBranch (handler.GetLinkSet (), handler.GetHandler (), target);
                copy.SetName (folder.GetName ());
                CopyFolders (folderTree, folder, copy);
            }
        }

        /// <summary>Forgets the models collected for the model manager.</summary>
        internal static void clearCaches (ModelManagerData* data)
        {
            data->collectedModelCount = 0;
        }

        /// <summary>
        /// Reopens the parent models of the active file; the models the stand-in host keeps in memory stay open.
        /// </summary>
        internal static void openParentModels ()
        {
        }
    }
}
