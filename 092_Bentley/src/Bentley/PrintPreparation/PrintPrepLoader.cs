namespace Bentley.PrintPreparation
{
    /// <summary>
    /// Created by the host when it loads the add-in: runs the native main (command table, interop functions, the
    /// active model's frame configuration).
    /// </summary>
    [Bentley.Properties.InstanceOnLoad]
    internal class PrintPrepLoader
    {
        PrintPrepLoader()
        {
            Module1.MdlMain();
        }
    }
}
