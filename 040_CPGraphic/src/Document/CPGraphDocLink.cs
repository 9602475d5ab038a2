namespace CPGraphic.Document
{
    /// <summary>
    /// A CPGraphDocLink class containing a GraphDoc and an associated filter
    /// </summary>
    public class CPGraphDocLink
    {
        /// <summary>
        /// Gets the graph document.
        /// </summary>
        public CPGraphDoc GraphDoc { get; private set; }
        /// <summary>
        /// Gets or sets the filter.
        /// </summary>
        public SysaNix.CPObjectFilter Filter { get; set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="CPGraphDocLink"/> class.
        /// </summary>
        /// <param name="graphDoc">The graph document.</param>
        /// <param name="filter">The filter.</param>
        public CPGraphDocLink(CPGraphDoc graphDoc, SysaNix.CPObjectFilter filter)
        {
            // The document can be set only here; the filter can be replaced later.
            GraphDoc = graphDoc;
            Filter = filter;
        }
    }
}
