/*
 * Base dialog for report filters: subclasses override the virtual hooks, callers get Filtering as
 * a delegate, and Apply closes the form with OK only when Validation succeeds.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Bentley.topoGRAPH.Reporting.Filters
{
    public partial class ReportFilterBase : Form, IReportFilter
    {
        #region constructor

        public ReportFilterBase()
        {
            InitializeComponent();
        }

        #endregion

        #region protected methods

        protected virtual object Filtering(object o)
        {
            return o;
        }

        public virtual void LoadObjects(List<CPReportSource> o) { }

        protected virtual void ChangeFilter() { }

        protected virtual bool Validation()
        {
            return true;
        }

        public DelegateFilter GetDelegateFilter()
        {
            // The delegate binds to this instance, so a subclass override of Filtering runs and
            // reads this form's controls when invoked.
            DelegateFilter df = new DelegateFilter(this.Filtering);
            return df;
        }

        #endregion

        #region event handlers

        private void btnApply_Click(object sender, EventArgs e)
        {
            // When validation fails, DialogResult is left unset, so a modal dialog stays open.
            if (Validation())
                this.DialogResult = DialogResult.OK;
        }

        #endregion
    }
}
