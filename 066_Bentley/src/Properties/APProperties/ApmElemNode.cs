/*
 * Adds two native objects to an element node, a locator and a variable vector, plus an enabled
 * flag that feeds the lock state. The variable vector is allocated on the first read of Variables.
 * Both disposal paths, explicit and from the finalizer, free the native data first and then call
 * the base disposal in a finally block. This means child nodes are disposed even if freeing
 * throws. IsLocked combines the enabled flag, the base lock and whether every child feature node
 * has its tool loaded.
 */
using System;
using System.Runtime.InteropServices;

using Mstn = Bentley.Internal.MicroStation;

using Ustn = Bentley.Ustn;
using Bentley.Ustn.Editor;
using Bentley.Ustn.Element;
using Bentley.Ustn.Relationship;
using Bentley.Ustn.ExceptionHandling;

using System.Windows.Forms;

using Elements = Bentley.Internal.MicroStation.Elements;
using Bentley.ECObjects.UI;
using Bentley.ECObjects.Instance;

namespace Bentley.Properties.APProperties
    {
    partial class ApmElemNode : ElementNode
        {

	#region Lifetime

        /// <summary>
        /// Each pointer is nulled after it is freed, so a second run, for example Dispose followed
        /// by the finalizer, does not free the same object twice.
        /// </summary>
        unsafe void DestroyHandler ()
            {
            // Free native data
            if (null != m_pLocator)
                {
                global::Module1.DestroyLocator (m_pLocator, 1u);
                m_pLocator = null;
                }

            if (null != m_pVariable)
                {
                global::Module1.DestroyVariableVector (m_pVariable, 1u);
                m_pVariable = null;
                }

            }

        void DestroyManaged ()
	    {
	    // The managed path does the same native cleanup as the finalizer path.
	    DestroyHandler ();
	    }
	#endregion
	#region IDisposable members

        /// <summary>
        /// Releases the native locator and variable data, then disposes the base node.
        /// </summary>
        /// <param name="disposing">true when called from Dispose()
        /// </param>
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
            {
            if (disposing)
                {
                try
                    {
                    DestroyManaged ();
                    }
                finally
                    {
		    // Runs even if DestroyManaged throws, so the base still disposes the children.
		    base.Dispose (true);
                    }
                }
            else
                {
                try
                    {
                    DestroyHandler ();
                    }
                finally
                    {
		    base.Dispose (false);
                    }
                }
            }

        #endregion

        ////////////////////////////////////////////////////////////////

        #region Members

        unsafe VariableVector* m_pVariable;

        /// <summary>
        /// Starts false, so a new node reports IsLocked true until IsEnabled is set.
        /// </summary>
        bool m_isEnabled;

	unsafe LocatorEx* m_pLocator;

        #endregion

        #region Create

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetLocalDictionary(GlobalVariableDictionary* gvd)
	    {
	    // Always returns false and never reads gvd.
	    return false;
	    }

	[return: MarshalAs(UnmanagedType.U1)]
        public override bool SynchrToElement()
            {
	    bool @lock = IsLocked;
	    return false;
	    }
	#endregion

        #region Locking

        public bool IsEnabled
            {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_isEnabled;}
            // Every set calls OnLockChanged, even when the value is unchanged, and that call walks
            // down through all children.
            [param: MarshalAs(UnmanagedType.U1)]
            set { m_isEnabled = value; OnLockChanged();}
            }

        #endregion

        #region Access

        #region Values

        public unsafe VariableVector* Variables
            {
            get
                {
                if (null == m_pVariable)
		    {
                    // Raw storage is allocated first, and the vector is constructed in it as a
                    // separate step.
                    VariableVector* variables = (VariableVector*) global::Module1.@new (16u);
                    bool constructed = false;
                    try
                        {
                        // If the allocation returned null, m_pVariable stays null and the next
                        // read tries again.
                        m_pVariable = (null != variables) ? global::Module1.ConstructVariableVector (variables) : null;
                        constructed = true;
                        }
                    finally
                        {
                        // constructed is still false only when ConstructVariableVector threw. The
                        // raw block is freed here and the exception still propagates.
                        if (!constructed) global::Module1.delete (variables);
                        }
                    }
                return m_pVariable;
                }
            }
        #endregion

        #region Locking

        /// <summary>
        /// Locking of readonlyproperties to either disable or keep the datadictionary sacrosanct.
        /// </summary>
        public override bool IsLocked
            {
            [return: MarshalAs(UnmanagedType.U1)]
            get
                {
                // A disabled node is locked whatever else holds.
                if (!m_isEnabled) return true;
                if (base.IsLocked) return true;

                // Any child feature node whose tool is not loaded locks the whole element node.
                // Children that are not feature nodes, including null ones, become null through
                // the as cast and are skipped.
                foreach (DataBaseNode node in Children)
                    {
                    FeatureNode featureNode = node as FeatureNode;
                    if (null != featureNode && !featureNode.IsToolLoaded) return true;
                    }

                return false;
                }
            }

        #endregion

        #region Modified
        public override unsafe bool IsModified
            {
            [return: MarshalAs(UnmanagedType.U1)]
            get
                {
                // Any nonzero origin flag bits count as a modification.
                if (0 != Locator->m_origin.flags) return true;
                if (Variable.Modified(Variables)) return true;

                // Falls back to the base check, which asks every child.
                return base.IsModified;
                }
            }
        #endregion

        #endregion // AccessProperties

        }
    }
