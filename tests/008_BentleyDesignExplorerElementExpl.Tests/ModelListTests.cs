using System.Windows.Forms;
using Bentley.DesignExplorer.ElementExplorer;
using Bentley.Internal.MicroStation;
using Xunit;

public class ModelListTests
{
    /// <summary>
    /// The Model tab's tool box, made as the explorer dialog makes it: 008's model list is a tool-bar drop-down whose
    /// list opens at the tree's own size (not squeezed into the tool bar); the entry picked names the button.
    /// </summary>
    [Fact]
    public void TheModelListOpensAtFullSizeFromAToolBarDropDown ()
    {
        Explorer.Get ();
        App app = new App ();
        using (ModelListDropDownHandler handler = new ModelListDropDownHandler (app, app))
        using (Form form = new Form ())
        {
            ToolStrip toolBox = handler.CreateToolBox (new DgnModelProvider (app, "Model", app, null));
            toolBox.Dock = DockStyle.Top;
            form.Controls.Add (toolBox);
            form.Show ();
            ToolStripDropDownButton dropDown = Assert.IsType<ToolStripDropDownButton> (toolBox.Items[toolBox.Items.Count - 1]);
            dropDown.ShowDropDown ();
            TreeView list = (TreeView) ((ToolStripControlHost) dropDown.DropDownItems[0]).Control;
            Assert.True (list.Visible);
            Assert.Equal (new TreeView ().Size, list.Size);

            list.SelectedNode = list.Nodes[0];
            Assert.Equal (ModelReference.Active.Name, dropDown.Text);
            Assert.False (dropDown.DropDown.Visible);
        }
    }
}
