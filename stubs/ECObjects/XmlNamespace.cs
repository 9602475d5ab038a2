// Stand-in for the EC framework: part 016 imports the namespace Bentley.ECObjects.Xml; this type only makes the namespace exist.
namespace Bentley.ECObjects.Xml
{
    public static class XmlNamespace
    {
    }
}
