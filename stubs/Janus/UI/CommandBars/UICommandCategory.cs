// Stand-in for the Janus command bars: a named group of commands (customize dialog only).
using System.ComponentModel;

namespace Janus.Windows.UI.CommandBars
{
    public class UICommandCategory : Component
    {
        public UICommandCategory() { }

        public UICommandCategory(string key)
        {
            this.Key = key;
        }

        public string Key { get; set; }
        public string Name { get; set; }
        public string Text { get; set; }
    }
}
