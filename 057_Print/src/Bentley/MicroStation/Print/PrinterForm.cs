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
            m_plotterForm = Module1.mdlPlot_allocatePlotterForm(0);
            // Marks the native form as allocated here.
            m_ownsPlotterForm = true;
            }

        public PrinterForm (string name) : this()
            {
            m_name = name;
            }

        /// <summary>
        /// A copy of the form with a native record of its own, so the copy can be closed without the original.
        /// </summary>
        public PrinterForm (PrinterForm source) : this(source.Name)
            {
            if (null != source.m_plotterForm)
                *m_plotterForm = *source.m_plotterForm;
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
        /// The printer configuration marks this form as its default (the native record's int at 48).
        /// </summary>
        public bool IsDefault
            {
            get { return null != m_plotterForm && 0 != *(int*) ((byte*) m_plotterForm + 48); }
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

        /// <summary>
        /// The native form record holds its sizes in millimeters: total size at 0, printable offset
        /// at 16, printable size at 32.
        /// </summary>
        public Bentley.Geometry.DPoint2d GetTotalSize (Bentley.Print.Units units)
            {
            return GetRecordSize (0, units);
            }

        public Bentley.Geometry.DPoint2d GetPrintableOffset (Bentley.Print.Units units)
            {
            return GetRecordSize (16, units);
            }

        public Bentley.Geometry.DPoint2d GetPrintableSize (Bentley.Print.Units units)
            {
            return GetRecordSize (32, units);
            }

        private Bentley.Geometry.DPoint2d GetRecordSize (int offset, Bentley.Print.Units units)
            {
            if (null == m_plotterForm)
                return new Bentley.Geometry.DPoint2d (0, 0);
            double* size = (double*) ((byte*) m_plotterForm + offset);
            double perMillimeter;
            switch (units)
                {
                case Bentley.Print.Units.Centimeters: perMillimeter = 0.1; break;
                case Bentley.Print.Units.Decimeters: perMillimeter = 0.01; break;
                case Bentley.Print.Units.Meters: perMillimeter = 0.001; break;
                case Bentley.Print.Units.Inches: perMillimeter = 1 / 25.4; break;
                case Bentley.Print.Units.Feet: perMillimeter = 1 / 304.8; break;
                case Bentley.Print.Units.Mils: perMillimeter = 1000 / 25.4; break;
                case Bentley.Print.Units.Points:
                case Bentley.Print.Units.DPOINTS: perMillimeter = 72 / 25.4; break;
                case Bentley.Print.Units.TenthsOfMillimeters: perMillimeter = 10; break;
                default: perMillimeter = 1; break;
                }
            return new Bentley.Geometry.DPoint2d (size[0] * perMillimeter, size[1] * perMillimeter);
            }

        #endregion PrinterForm Members and Properties

        #region PrinterForm Private Members
        private Bentley.Ustn.Plot.IPrivatePlotterForm* m_plotterForm;
        private bool    m_ownsPlotterForm;
        private string  m_name;
        #endregion PrinterForm Private Members
        }
    } // end Bentley.MicroStation.Print namespace
