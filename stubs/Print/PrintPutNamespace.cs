// Stand-in for the print API: part 016 imports the namespace Bentley.Print.Put; this type only makes the namespace exist.
namespace Bentley.Print.Put
{
    public static class PrintPutNamespace
    {
    }
}
