/*
 * Hosts one Loader in a separate AppDomain and drives its start-up and shutdown from the calling
 * domain. The caller may build that domain with CreateAppDomainFromApplicationBase, then passes it
 * to Initialize. Initialize creates a Loader inside the domain, keeps the returned proxy in
 * s_Instance and calls RemoteInitialize through it, which runs the HostProcessActivator created by
 * that remote constructor. Terminate calls RemoteTerminate and may unload the domain. The static
 * flags allow one Initialize/Terminate cycle per process.
 */
using System;
using System.Text;
using System.Runtime.Remoting;

namespace Bentley.MicroStation.Hosting
    {
    public partial class Loader : MarshalByRefObject
        {
        /// <summary>
        /// Set by the constructor, so it lives in whichever domain constructed this Loader; both
        /// remote calls delegate to it.
        /// </summary>
        private HostProcessActivator m_HostProcessActivator = null;
        /// <summary>
        /// In the calling domain this holds the proxy from Unwrap. It is null until Initialize
        /// creates it and again after Terminate.
        /// </summary>
        private static Loader s_Instance = null;
        private static AppDomain s_AppDomain = null;
        private static bool s_IsInitialized = false;
        /// <summary>
        /// Never reset once set, so any later Initialize throws.
        /// </summary>
        private static bool s_IsTerminated = false;

        /// <summary>
        /// RemoteTerminate runs before the unload because the instance lives in that domain; a
        /// proxy into an unloaded domain throws AppDomainUnloadedException. If Initialize never
        /// ran, this only sets the flags, and that still blocks any later Initialize.
        /// </summary>
        public static void Terminate (bool unloadDomain)
            {
            if (null != s_Instance)
                {
                s_Instance.RemoteTerminate ();
                s_Instance = null;
                }

            // With unloadDomain false the domain stays loaded and s_AppDomain keeps referring to
            // it.
            if (unloadDomain && (null != s_AppDomain))
                {
                AppDomain.Unload (s_AppDomain);
                s_AppDomain = null;
                }

            s_IsInitialized = false;
            s_IsTerminated = true;
            }

        /// <summary>
        /// Throws System.Exception when appBase is null or names no existing directory. configFile
        /// and appDomainName are passed through unchecked.
        /// </summary>
        public static AppDomain CreateAppDomainFromApplicationBase (string appBase, string configFile, string appDomainName)
            {
            if (null == appBase)
                {
                throw (new System.Exception ("nullptr appBase parameter passed to Bentley.MicroStation.Hosting.Loader.CreateAppDomainFromApplicationBase()"));
                }
            if (!System.IO.Directory.Exists (appBase))
                {
                throw (new System.Exception (string.Format ("appBase directory passed to Bentley.MicroStation.Hosting.Loader.CreateAppDomainFromApplicationBase() does not exist: {0}", appBase)));
                }

            AppDomainSetup adSetup = new AppDomainSetup ();
            // A Unix path starts with its own slash: "file:///" + "/x" would name host "x" (Mono then drops it).
            adSetup.ApplicationBase = "file:///" + appBase.TrimStart ('/');
            adSetup.ConfigurationFile = configFile;
            return AppDomain.CreateDomain (appDomainName, null, adSetup);
            }

        /// <summary>
        /// The counter is shared through the pointer and is incremented before recursing, but text
        /// is appended after, so the deepest exception prints first. Example with ex→A→B and a
        /// counter at 0: A takes 1, B takes 2, and the output lists "Inner Exception 2" (B) before
        /// "Inner Exception 1" (A).
        /// </summary>
        private static unsafe void AddInnerExceptionsToStringBuilder (System.Text.StringBuilder msgBuilder, int * innerExceptionOrdinal, System.Exception ex)
            {
            System.Exception innerException = ex.InnerException;
            if (null != innerException)
                {
                (*innerExceptionOrdinal)++;
                int currentOrdinal = *innerExceptionOrdinal;
                AddInnerExceptionsToStringBuilder (msgBuilder, innerExceptionOrdinal, innerException);
                string currentOrdinalStr = currentOrdinal.ToString ();
                msgBuilder.AppendFormat ("Inner Exception {0} Message : ", currentOrdinalStr);
                msgBuilder.Append (innerException.Message);
                msgBuilder.AppendFormat ("\nInner Exception {0} Type    : ", currentOrdinalStr);
                msgBuilder.Append (innerException.GetType ().ToString ());
                msgBuilder.AppendFormat ("\nInner Exception {0} Managed call stack:\n", currentOrdinalStr);
                msgBuilder.Append (innerException.StackTrace);
                msgBuilder.Append ("\n\n");
                }
            }

        /// <summary>
        /// Creates the Loader instance inside the passed in AppDomain and initializes it
        /// </summary>
        /// <param name="appDomain">The AppDomain that hosts the Loader instance</param>
        public static void Initialize (AppDomain appDomain)
            {
            // Calling this again while initialized does nothing, and the appDomain argument is
            // then not checked.
            ObjectHandle objHandle = null;
            System.Exception objectCreationException = null;
            if (s_IsTerminated)
                {
                throw (new System.Exception ("Bentley.MicroStation.Hosting can only be initialized/terminated once per process."));
                }
            if (!s_IsInitialized)
                {
                if (null == appDomain)
                    {
                    throw (new System.Exception ("nullptr appDomain parameter passed to Bentley.MicroStation.Hosting.Loader.Initialize()"));
                    }
                // Stored before creation, so if a later step throws, Terminate(true) can still
                // unload this domain.
                s_AppDomain = appDomain;
                string assemblyName = System.Reflection.Assembly.GetExecutingAssembly ().FullName;
                try
                    {
                    // Runs Loader's public constructor inside the target domain. Because Loader is
                    // a MarshalByRefObject, Unwrap yields a proxy and not a copy.
                    objHandle = s_AppDomain.CreateInstance (assemblyName, "Bentley.MicroStation.Hosting.Loader");
                    }
                catch (System.Exception ex)
                    {
                    objectCreationException = ex;
                    System.Console.WriteLine (GetDiagnosticString (objectCreationException));
                    // The bare throw rethrows the original exception with its stack trace after
                    // printing the diagnostic text.
                    throw;
                    }
                if (null == objHandle)
                    {
                    throw (new Bentley.MicroStation.Hosting.UnableToCreateRemoteInstanceException ("Unable to create Bentley.MicroStation.Hosting.HostProcessActivator in AppDomain MicroStation."));
                    }
                s_Instance = (Loader)objHandle.Unwrap ();
                // Zero means failure. s_Instance stays set when this throws, so Terminate still
                // calls RemoteTerminate.
                int status = s_Instance.RemoteInitialize ();
                if (0 == status)
                    {
                    throw (new System.Exception ("Call to ustationDLL_Initialize() returned an error"));
                    }
                s_IsInitialized = true;
                }
            }

        public static Loader Instance
            {
            get
                {
                return s_Instance;
                }
            }

        /// <summary>
        /// Requires a successful Initialize. With s_Instance null, reading this throws
        /// NullReferenceException.
        /// </summary>
        public static IntPtr NativeDispatch
            {
            get
                {
                return s_Instance.Dispatch;
                }
            }

        public static AppDomain AppDomain
            {
            get { return (s_AppDomain); }
            }

        /// <summary>
        /// Runs in the target domain when Initialize creates the instance, so the activator and the
        /// function pointer both belong to that domain. The IntPtr crosses back to callers by
        /// value.
        /// </summary>
        public Loader()
            {
            unsafe
                {
                m_HostProcessActivator = new HostProcessActivator ();
                m_dispatcher = (System.IntPtr)(void*)Bentley.Internal.MicroStation.CoreHook.get_InstanceDelegateAsFunctionPtr (false);
                }
            }

        private IntPtr m_dispatcher;


        public IntPtr Dispatch
            {
            get { return m_dispatcher; }
            }

        /// <summary>
        /// A null activator throws here, while the terminate path skips it silently.
        /// </summary>
        protected virtual int NonInlineableRemoteInitialize ()
            {
            HostProcessActivator hpa = m_HostProcessActivator;
            if (null == hpa)
                {
                throw (new System.Exception ("null HostProcessActivator in Loader.RemoteInitialize()"));
                }
            return (hpa.Initialize ());
            }

        public int RemoteInitialize ()
            {
            return (NonInlineableRemoteInitialize ());
            }

        protected virtual void NonInlineableRemoteTerminate ()
            {
            HostProcessActivator hpa = m_HostProcessActivator;
            if (null != hpa)
                {
                hpa.Terminate ();
                }
            }

        public void RemoteTerminate ()
            {
            NonInlineableRemoteTerminate ();
            }

        /// <summary>
        /// A null lease keeps the remote object alive for the life of its domain, so s_Instance is
        /// never disconnected by lease expiry.
        /// </summary>
        public override object InitializeLifetimeService ()
            {
            return (null);
            }
        }
    }
