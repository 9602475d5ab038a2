namespace Bentley.MicroStation.Print
    {
    #region PrintStyleXAttributes Class - used by PrintStyleHolder
    /// <summary>
    /// Has no members here; PrintStyleHolder calls its static Remove and Extract.
    /// </summary>
    public partial class PrintStyleXAttributes
        {
        #region Class Constructor and Destructor
        #endregion Class Constructor and Destructor
        }   //  class PrintStyleXAttributes
    #endregion PrintStyleXAttributes Class - used by PrintStyleHolder
    } // end Bentley.MicroStation.Print namespace
