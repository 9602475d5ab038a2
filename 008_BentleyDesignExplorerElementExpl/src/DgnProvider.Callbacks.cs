namespace Bentley.DesignExplorer.ElementExplorer
{
    using Bentley.MicroStation;
    using Bentley.UI.Controls.WinForms;

    public abstract partial class DgnProvider
    {
        /*---------------------------------------------------------------------------------**//**
        * A design file that was opened gives the provider a new tree; closing one does not.
        +---------------+---------------+---------------+---------------+---------------+------*/
        protected virtual void FileChangeCallback (AddIn addIn, AddIn.NewDesignFileEventArgs eventArgsIn)
            {
            if (AddIn.NewDesignFileEventArgs.When.AfterDesignFileOpen == eventArgsIn.WhenCode)
                ScheduleReload ();
            }

        /*---------------------------------------------------------------------------------**//**
        * Another model made active gives the provider a new tree; other model changes do not.
        +---------------+---------------+---------------+---------------+---------------+------*/
        protected virtual void ModelChangedCallback (AddIn addIn, AddIn.ModelChangedEventArgs eventArgsIn)
            {
            if (AddIn.ModelChangedEventArgs.ChangeType.Active == eventArgsIn.Change)
                ScheduleReload ();
            }

        /*---------------------------------------------------------------------------------**//**
        * The node the node creators make for a model reference; null when none takes it.
        +---------------+---------------+---------------+---------------+---------------+------*/
        unsafe protected NavigatorNode CreateNavigatorNodeForModelRef (INavigatorTreeProvider providerIn, Bentley.Ustn.DgnModelRef* modelRefIn)
            {
            if (null == modelRefIn)
                return null;
            return CreateNavigatorNodeForModelHandle (providerIn, new Bentley.Internal.MicroStation.ModelHandle ((System.IntPtr) modelRefIn, false));
            }

        /*---------------------------------------------------------------------------------**//**
        * Selects in the tree the nodes of the elements of the drawing's selection set, and no
        * others; the selection events stay off meanwhile so nothing feeds back.
        +---------------+---------------+---------------+---------------+---------------+------*/
        unsafe protected void _SynchToSelectionSet ()
            {
            NavigatorTree localTree = this.NavigatorTree;
            if (null == localTree || localTree.IgnoreSelectStateChange)
                return;

            localTree.IgnoreSelectStateChange = true;
            this.DisableNavigatorTreeSelectionEvents ();
            try
                {
                localTree.ClearSelection ();
                foreach (Bentley.Internal.MicroStation.Elements.Element element in Bentley.Internal.MicroStation.SelectionSet.Elements)
                    {
                    System.Collections.Generic.List<NavigatorNode> nodes = this.GetNavigatorNodesForElementRef ((global::IElementRef*) element.ElementRef.ToPointer ());
                    if (null != nodes)
                        localTree.AddNavigatorNodesToSelection (nodes);
                    }
                }
            finally
                {
                localTree.IgnoreSelectStateChange = false;
                this.EnableNavigatorTreeSelectionEvents ();
                }
            }
    }
}
