using System;
using System.Runtime.InteropServices;

namespace Bentley.topoGRAPH.Core
{
    /// <summary>
    /// The native half of the add-in base: the loader of the host's functions, the expression provider and
    /// transaction monitor handed to the host, and the status bar text.
    /// </summary>
    public abstract partial class TGApplicationBase
    {
        internal static unsafe class Native
        {
            private static TGTxnMonitor* s_txnMonitor;
            private static void* s_ertExpressionProvider;

            [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
            private static extern int txnManager_addTxnMonitor(TGTxnMonitor* monitor);

            [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
            private static extern int txnManager_dropTxnMonitor(TGTxnMonitor* monitor);

            [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
            private static extern int expressionManager_addProvider(void* provider);

            [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
            private static extern int expressionManager_dropProvider(void* provider);

            [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
            private static extern void mdlOutput_statusFieldW(int field, char* text);

            /// <summary>
            /// A loader with room for the given number of function entries; freed by FreeRunTimeDynamicLinkingManager.
            /// </summary>
            internal static void* CreateRunTimeDynamicLinkingManager(int capacity)
            {
                RunTimeDynamicLinkingManager* manager = Module1.NewBlock<RunTimeDynamicLinkingManager>();
                *(int*)manager = capacity;
                return manager;
            }

            internal static void FreeRunTimeDynamicLinkingManager(RunTimeDynamicLinkingManager* manager)
            {
                if (manager != null)
                    Module1.FreeBlock(manager);
            }

            /// <summary>Hands the host the module's native expression provider; a second call keeps the first.</summary>
            internal static void RegisterERTExpressionProvider()
            {
                if (s_ertExpressionProvider != null)
                    return;
                s_ertExpressionProvider = Module1.NewBlock<IntPtr>();
                expressionManager_addProvider(s_ertExpressionProvider);
            }

            internal static void UnRegisterERTExpressionProvider()
            {
                if (s_ertExpressionProvider == null)
                    return;
                expressionManager_dropProvider(s_ertExpressionProvider);
                Module1.FreeBlock(s_ertExpressionProvider);
                s_ertExpressionProvider = null;
            }

            internal static void RegisterTxnMonitor()
            {
                if (s_txnMonitor != null)
                    return;
                s_txnMonitor = Module1.NewBlock<TGTxnMonitor>();
                txnManager_addTxnMonitor(s_txnMonitor);
            }

            internal static void UnRegisterTxnMonitor()
            {
                if (s_txnMonitor == null)
                    return;
                txnManager_dropTxnMonitor(s_txnMonitor);
                Module1.FreeBlock(s_txnMonitor);
                s_txnMonitor = null;
            }

            /// <summary>Shows the null-terminated text in the status bar field; the host copies it.</summary>
            internal static void SetStatusBarText(RunTimeDynamicLinkingManager* manager, char* text, int field)
            {
                if (manager == null)
                    return;
                mdlOutput_statusFieldW(field, text);
            }
        }

        /// <summary>
        /// Drops the native expression provider and frees the loader; the managers stay until the next Run.
        /// </summary>
        protected unsafe virtual void ReleaseNativeResources()
        {
            Native.UnRegisterERTExpressionProvider();
            Native.FreeRunTimeDynamicLinkingManager(_runTimeDynamicLinkingManager);
            _runTimeDynamicLinkingManager = null;
        }
    }
}
