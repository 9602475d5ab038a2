namespace Bentley.EC.SQLAdapter
    {
    /// <summary>
    /// common interface for all classes that count instances
    /// </summary>
    public interface IInstanceCounter
        {
            /// <summary>
            /// number of instances selected
            /// </summary>
            int Count { get; }
        }
    }
