/*
 * Abstract WinForms user control for showing EC instances, leaving the actual display to derived
 * classes. The public Show methods wrap a single instance or a list into an ECInstanceListSet and
 * pass it to the derived SetInstanceListSet. Derived classes also supply refresh, reload, release,
 * natural size and the two events.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Bentley.ECObjects;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;

namespace Bentley.Civil.UI.Controls
    {
    public abstract class ECInstanceDisplayControlBase : UserControl
        {
        private System.ComponentModel.IContainer components;

        public abstract event PropertySelectedChangedHandler PropertySelectedChanged;
        public abstract event EventHandler NaturalSizeChange;

        protected abstract void SetInstanceListSet(ECInstanceListSet listSet);
        public abstract void RefreshProperties();
        public abstract Size NaturalSize { get; }
        public abstract void ReloadProperties();
        public abstract void ReleaseInstances();

        public ECInstanceDisplayControlBase()
            {
            this.InitializeComponent();
            }

        public void ShowECInstance(IECInstance ecInstance)
            {
            // Wraps the single instance in a one-item list so it follows the same path as a list.
            ECInstanceList list = new ECInstanceList();
            list.Add(ecInstance);
            ShowECInstances(list);
            }

        public void ShowECInstances(ECInstanceList ecInstances)
            {
            ECInstanceListSet listSet = new ECInstanceListSet();
            listSet.Add(ecInstances);
            SetInstanceListSet(listSet);
            }

        /// <summary>
        /// Passes the set through unchanged.
        /// </summary>
        public void ShowECInstances(ECInstanceListSet ecInstances)
            {
            SetInstanceListSet(ecInstances);
            }

        protected override void Dispose(bool disposing)
            {
            // Owned components are disposed only on an explicit Dispose, not during finalization.
            if (disposing && (this.components != null))
                {
                this.components.Dispose();
                }
            base.Dispose(disposing);
            }

        private void InitializeComponent()
            {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            }
        }
    }
