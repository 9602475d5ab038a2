namespace Bentley.Remoting
{
    /// <summary>
    /// A specification of a class which provides functions we may need when accessing our paths.
    /// </summary>
    public interface IMacro
    {
        /// <summary>
        /// Given a string with embedded macros, will substitue in the appropriate values for the macros.
        /// Typically %HOME%/Comference could be converted to /home/someuser/Comference
        /// </summary>
        string ExpandEmbeddedMacros(string stringWithEmbeddedMacros);

        /// <summary>
        /// Given a specific macro we're interested in getting this will return it's value if one exists.
        /// <remarks>This is equivalent to Environment.GetEnvironmentVariable</remarks>
        /// </summary>
        string GetMacro(string macroName);
    }
}
