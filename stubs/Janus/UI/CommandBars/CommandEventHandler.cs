// Stand-in for the Janus command bars: handler of a command's click.
namespace Janus.Windows.UI.CommandBars
{
    public delegate void CommandEventHandler(object sender, CommandEventArgs e);
}
