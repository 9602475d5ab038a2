// Stand-in for the DWG library: the data of a database event (raised by the database, which is not here).
namespace Teigha.DatabaseServices
{
    public class BeginWblockSelectedObjectsEventArgs : System.EventArgs
    {
    }
}
