// Stand-in for the design-links framework: a link to the folders a configuration variable names.
namespace Bentley.DesignLinks
{
    public interface IConfigurationVariableLink : ILink, IBookmarkProvider
    {
        string Name { get; set; }
        /// <summary>Names the configuration variable and the filter its files are listed by.</summary>
        void Initialize (string configVar, string filter);
    }
}
