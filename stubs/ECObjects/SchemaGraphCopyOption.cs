// Stand-in for the EC object framework: how a schema graph is copied.
namespace Bentley.ECObjects.Transformation
{
    public enum SchemaGraphCopyOption
    {
        /// <summary>Every schema of the graph is copied; references among them point at the copies.</summary>
        CopySchemasOriginal = 0,
    }
}
