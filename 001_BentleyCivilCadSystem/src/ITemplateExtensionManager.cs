using System.Windows.Forms;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.UI;

namespace Bentley.Civil.CadSystem
{
    /// <summary>
    /// Manages <see cref="ITemplateExtender"/> interface instances.
    /// </summary>
    public interface ITemplateExtensionManager
    {
        /// <summary>
        /// Adds the template extender to the collection of template extenders maintained by this manager.
        /// </summary>
        /// <param name="templateExtender">An instance of <see cref="ITemplateExtender"/> to add.</param>
        void AddTemplateExtender( ITemplateExtender templateExtender );

        /// <summary>
        /// Returns a string denoting the current ECTool as specified by the configuration variable <c>MS_ACTIVETOOL</c>
        /// </summary>
        string CurrentToolName();

        /// <summary>
        /// Returns the <see cref="IToolDataNode"/> for the toolSettings instance specified by configuration variable <c>MS_ACTIVETOOL</c>
        /// </summary>
        IToolDataNode CurrentToolNode
        {
            // Get only. The node follows MS_ACTIVETOOL, so two reads may return different nodes if
            // that setting changes.
            get;
        }

        /// <summary>
        /// Adds the schema.
        /// </summary>
        /// <param name="schema">The schema.</param>
        /// <param name="className">Name of the class.</param>
        void AddSchema( IECSchema schema, string className );

        /// <summary>
        /// Updates the Properties Dialog Settings element with the given instance.
        /// </summary>
        bool SynchronizeWithCurrentToolSettings( IECInstance settings );

        /// <summary>
        /// added for standalone use of tool settings dialog
        /// This method will be called on the creation of the Properties Dialog in case
        /// a template is reloaded.
        /// </summary>
        void TemplateToolReloading();


        /// <summary>
        /// Adds a custom Properties Dialog context menu provider that will be called
        /// when building Properties Context Menu
        /// </summary>
        void AddCustomToolContextMenuProvider( IECContextMenuProvider provider );


        /// <summary>
        /// Load the treeView with contents of the toolbox in standardtools.xml
        /// </summary>
        /// <param name="treeView">Tree to hold toolbox</param>
        void LoadToolboxTree( TreeView treeView );
        
        /// <summary>
        /// Add a new command to the toolbox
        /// </summary>
        /// <param name="toolBox">Toolbox to add to</param>
        /// <param name="toolName">Name of tool to add</param>
        /// <param name="keyIn">Corresponding keyin of tool</param>
        /// <param name="iconName">Name of icon used for button</param>
        /// <param name="displayDimension">Display dimension</param>
        /// <param name="propertiesInstance">Multitool properties instance</param>
        void AddNewTool(TreeNode toolBox, string toolName, string keyIn, string iconName, ToolDisplayDimension displayDimension, IECInstance propertiesInstance);

        /// <summary>
        /// stub interface.  Foe not doing anything in 3.0
        /// </summary>
        string DefaultTemplatePath
        {
        // Get only. Callers can read the path but cannot assign it through this interface.
        get;
        }

        /// <summary>
        /// Get only. Callers read whether command defaults are stored but cannot change it here.
        /// </summary>
        bool StoreCommandDefaults
        {
            get;
        }

        /// <summary>
        /// Both lists are supplied by the caller and filled in place. Nothing is returned, so
        /// callers keep their own list instances.
        /// </summary>
        void FillFilterAndMenuLists( ECFilterList filterlist, ECMenuProviderList menuList );

        /// <summary>
        /// stub interface.  Foe not doing anything in 3.0
        /// </summary>
        ECInstanceList GetElementProperties(IHitPath hitpath);
    }

}
