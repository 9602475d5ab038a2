// Stand-in for the design-explorer framework: a button of a provider's toolbox; running it calls its function on
// the selected nodes.
using System;
using System.Collections.Generic;

namespace Bentley.DesignExplorer
{
    public class ProviderToolAction : IDisposable
    {
        public string Name;
        public string Label;
        public string ToolTip;
        public string ImageName;
        public ActionFunction ActionFunction;
        public IStringLocalizer StringLocalizer;

        public ProviderToolAction (string name, string labelResourceStringIn, string toolTipResourceStringIn, string imageNameIn, ActionFunction function, IStringLocalizer stringLocalizerIn)
        {
            Name = name;
            Label = labelResourceStringIn;
            ToolTip = toolTipResourceStringIn;
            ImageName = imageNameIn;
            ActionFunction = function;
            StringLocalizer = stringLocalizerIn;
        }

        public int Execute (List<NavigatorNode> nodesIn)
        {
            return null == ActionFunction ? -1 : ActionFunction (nodesIn);
        }

        protected virtual void Dispose (bool disposing)
        {
        }

        public void Dispose ()
        {
            Dispose (true);
        }
    }
}
