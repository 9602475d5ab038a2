// Stand-in for the Janus command bars: the commands of a manager, bar, menu or parent command.
using System.Collections.Generic;

namespace Janus.Windows.UI.CommandBars
{
    public class UICommandCollection : List<UICommand>
    {
        private readonly object owner;

        internal UICommandCollection(object owner)
        {
            this.owner = owner;
        }

        internal event System.EventHandler Changed;

        /// <summary>The command of that key, or null.</summary>
        public UICommand this[string key]
        {
            get { return this.Find(c => c.Key == key); }
        }

        public new UICommand Add(UICommand command)
        {
            base.Add(command);
            this.OnChanged();
            return command;
        }

        public void AddRange(UICommand[] commands)
        {
            base.AddRange(commands);
            this.OnChanged();
        }

        public UICommand AddSeparator()
        {
            return this.Add(new UICommand("Separator") { CommandType = CommandType.Separator });
        }

        private void OnChanged()
        {
            if (this.Changed != null)
                this.Changed(this.owner, System.EventArgs.Empty);
        }
    }
}
