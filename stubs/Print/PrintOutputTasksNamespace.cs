// Stand-in for the print API: part 016 imports the namespace Bentley.Print.OutputTasks; this type only makes the namespace exist.
namespace Bentley.Print.OutputTasks
{
    public static class PrintOutputTasksNamespace
    {
    }
}
