/*
 * A Panel that implements IResizableParent by forwarding each of its three members to another
 * IResizableParent supplied at construction, so resize questions asked of the panel are answered
 * by that object.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Bentley.UI.Controls.WinForms.GroupPanel;

namespace Bentley.ViewAttributesDialog.DynamicViewSettings
    {

    internal class RoutedResizableParentPanel : Panel, IResizableParent
        {
        #region Member Data
        private IResizableParent m_routedControl;
        #endregion // Member Data

        #region Construction
        public RoutedResizableParentPanel(IResizableParent routedControl)
            {
            bool disposeNotCalled = false;
            try
                {
                // A null target is rejected at once; the finally then disposes the base panel
                // before the ArgumentNullException reaches the caller.
                if(null == routedControl)
                    {
                    throw new ArgumentNullException("routedControl");
                    }
                
                m_routedControl = routedControl;
                disposeNotCalled = true;
                }
            finally 
                {
                if (!disposeNotCalled)
                    {
                    base.Dispose(true);
                    }
                }
            }
        #endregion // Construction

        #region IResizableParent Implementation
        /// <summary>
        /// The members are virtual, so a subclass can replace one answer and still forward the
        /// others.
        /// </summary>
        public virtual bool AllowParentResize
            {
            get { return m_routedControl.AllowParentResize; }
            }

        public virtual Size MaximumPossibleSize
            {
            get { return m_routedControl.MaximumPossibleSize; }
            }
        
        public virtual void OnParentResizeRequested(Size requestedClientSize)
            {
            m_routedControl.OnParentResizeRequested(requestedClientSize);
            }
        #endregion // IResizableParent Implementation
        } // class RoutedResizableParentPanel
    }
