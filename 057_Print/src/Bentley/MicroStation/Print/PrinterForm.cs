using System;

namespace Bentley.MicroStation.Print
    {
    /// <summary>
    /// Wraps a native plotter form that is allocated when this object is built.
    /// </summary>
    public unsafe sealed class PrinterForm : MarshalByRefObject, IPrinterForm
        {
        #region PrinterForm Constructor

        public PrinterForm ()
            {
            m_plotterForm = (Bentley.Ustn.Plot.IPrivatePlotterForm*) Module1.mdlPlot_allocatePlotterForm (0);
            // Marks the native form as allocated here.
            m_ownsPlotterForm = true;
            }

        public PrinterForm (string name) : this()
            {
            m_name = name;
            }

        #endregion PrinterForm Constructor

        #region PrinterForm Members and Properties

        public IntPtr NativePlotterForm
            {
            get { return new IntPtr(m_plotterForm); }
            }

        public string Name
            {
            get { return m_name; }
            }

        public bool OwnsPlotterForm
            {
            get { return m_ownsPlotterForm; }
            }

        /// <summary>
        /// Checks the FormSize and IsTiled attributes of the printer forms.  Forms must be identical.
        /// </summary>
        static public bool AreFormSizesIdentical(IPrinterForm form1, IPrinterForm form2, Orientation orientation, bool comparePrintableArea)
            {
            Bentley.Ustn.Plot.IPlotterForm* pForm1 = (Bentley.Ustn.Plot.IPlotterForm*) ((PrinterForm)form1).NativePlotterForm.ToPointer();
            Bentley.Ustn.Plot.IPlotterForm* pForm2 = (Bentley.Ustn.Plot.IPlotterForm*) ((PrinterForm)form2).NativePlotterForm.ToPointer();
            // The result comes straight from CopyPlotterFormSettings on the two native forms.
            return Module1.CopyPlotterFormSettings(pForm1, pForm2, orientation, comparePrintableArea);
            }

        /// <summary>
        /// Frees the native form when this object allocated it.
        /// </summary>
        public void Close ()
            {
            if (m_ownsPlotterForm && null != m_plotterForm)
                Module1.mdlPlot_freePlotterForm (m_plotterForm);
            m_plotterForm = null;
            }

        #endregion PrinterForm Members and Properties

        #region PrinterForm Private Members
        private Bentley.Ustn.Plot.IPrivatePlotterForm* m_plotterForm;
        private bool    m_ownsPlotterForm;
        private string  m_name;
        #endregion PrinterForm Private Members
        }
    } // end Bentley.MicroStation.Print namespace
