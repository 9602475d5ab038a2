namespace Bentley.MicroStation.Print
    {
    using System.Resources;
    using System.ServiceModel;
    using Bentley.Exceptions;

    #region Client WCF

    /// <summary>
    /// MicroStation Print Server Service Contract.
    /// </summary>
    [ServiceContract(
        Namespace = "Bentley.MicroStation.Print",
        Name      = "MSPrintServer"
        )]
    public interface IPrintServerContract
        {
        /// <summary>
        /// Call to perform a printer job.
        /// </summary>
        [OperationContract]
        bool PerformJob
            (
            PrintServerJobDefinition jobDefinition,
            string msgStatusFile,
            string acctFile,
            string cancelEventName
            );
        }
    #endregion
    }//Bentley.MicroStation.Print namespace
