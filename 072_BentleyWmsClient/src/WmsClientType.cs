/*
 * Declares the shared enums and the completion delegate used by WMS requests and retrievers.
 */
namespace Bentley.WmsClient {
    enum LayersRangeMethodValues {
        Intersection,
        Union,
        NotUsed
    };

    enum VersionStringValue {
        UseInputVersion,
        Use111,
        /// <summary>
        /// Use110 is 3 and UseNone is 2, so in declaration order the values run 0, 1, 3, 2;
        /// MaxValue equals Use110, the largest.
        /// </summary>
        Use110 = 3,
        UseNone = 2,
        MaxValue = Use110
    };

    public enum ConnectionState {
        None,
        TimedOut,
        HaveException,
        ParsingServerResponse,
        ServerException,
        IncorrectFormat,
        UnknownError,
        Current,
        WaitingForServer
    };

    public enum CompletionReason {
        Completed,
        TimedOut,
        Error
    };

    public delegate void RetrieverDoneEventHandler (object sender, RetrieverDoneArgs ea);

    public enum RetrieverState {
        NotReady,
        Ready,
        Retrieving,
        Done
    };
}
