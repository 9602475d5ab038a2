// Stand-in for the print API: part 016 imports the namespace Bentley.Print.PuttingTasks; this type only makes the namespace exist.
namespace Bentley.Print.PuttingTasks
{
    public static class PrintPuttingTasksNamespace
    {
    }
}
