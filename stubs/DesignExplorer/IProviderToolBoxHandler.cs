// Stand-in for the design-explorer framework: what builds a provider's tool box.
using System.Windows.Forms;
using Bentley.MicroStation.General;

namespace Bentley.DesignExplorer
{
    public interface IProviderToolBoxHandler
    {
        /// <summary>The tool box shown above the provider's tree: its tool items, then its panel.</summary>
        ToolStrip CreateToolBox (IProvider providerIn);
        void SetProviderToolItemsEnableStatus (IProvider providerIn);
        /// <summary>The tool items the handler makes for the provider.</summary>
        ProviderToolItem[] GetProviderToolItems (IProvider providerIn);
    }
}
