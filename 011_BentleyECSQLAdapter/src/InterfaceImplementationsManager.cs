namespace Bentley.EC.SQLAdapter
    {
    /// <summary>
    /// Loads and hold instances of any implementation of <typeparamref name="Interface"/> interface
    /// </summary>
    public class InterfaceImplementationsManager<Interface> : InterfaceImplementationsLoader
        {
        /// <summary>
        /// instance of the manager itself
        /// </summary>
        private static InterfaceImplementationsManager<Interface> _instance;
        
        /// <summary>
        /// Loads all implementations
        /// </summary>
        protected InterfaceImplementationsManager () : base (typeof (Interface))
            {
            }

        /// <summary>
        /// Returns instance of the  Implementations Manager
        /// </summary>
        public static InterfaceImplementationsManager<Interface> Instance
            {
            get
                {
                //Lazy loading initialization
                if (null == _instance)
                    {
                    // Creation is not locked, so two threads reaching this at once may each scan
                    // and build a manager.
                    _instance = new InterfaceImplementationsManager<Interface>();
                    }
                return _instance;
                }
            }

        /// <summary>
        /// Gets instance of the specified implementation
        /// </summary>
        /// <param name="fullName"> only types with unique names are used without specification of assembly name</param>
        public Interface GetImplementationInstance(string fullName)
            {
            // A null result from the loader becomes null here; a found type that does not
            // implement Interface raises an InvalidCastException.
            return (Interface) GetImplementation(fullName);
            }
        }
    }
