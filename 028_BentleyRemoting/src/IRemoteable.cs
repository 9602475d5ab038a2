namespace Bentley.Remoting
{
    /// <summary>
    /// Implemented by objects that hand out a MarshalByRefObject so that they can be reached from
    /// another application domain.
    /// </summary>
    public interface IRemoteable
    {
        /// <summary>
        /// The object that stands for the implementer across domains.
        /// </summary>
        System.MarshalByRefObject GetMarshalByRefObject();
    }
}
