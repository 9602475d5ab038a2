using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using Bentley.Exceptions;
using Bentley.Print;

namespace Bentley.MicroStation.Print
{
    /// <summary>
    /// The printer's native half: the plotter comes from the plot engine, which reads the .pltcfg file or makes the
    /// default configuration of a driver type.
    /// </summary>
    public sealed partial class Printer
    {
        [DllImport("Bentley.MicroStation.PrintFoundation.dll", EntryPoint = "mdlPlot_createPlotterFromFile", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr mdlPlot_createPlotterFromFile(string prncfgHfs, IntPtr devmode, IntPtr devnames);

        [DllImport("Bentley.MicroStation.PrintFoundation.dll", EntryPoint = "mdlPlot_createPlotterFromType", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr mdlPlot_createPlotterFromType(int prncfgType, IntPtr devmode, IntPtr devnames);

        [DllImport("Bentley.MicroStation.PrintFoundation.dll", EntryPoint = "mdlPlot_beginPrintSet", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern int mdlPlot_beginPrintSet(IntPtr plotter, string outputHfs);

        [DllImport("Bentley.MicroStation.PrintFoundation.dll", EntryPoint = "mdlPlot_endPrintSet", CallingConvention = CallingConvention.Cdecl)]
        private static extern int mdlPlot_endPrintSet(IntPtr plotter, int isSuccess);

        [return: MarshalAs(UnmanagedType.U1)]
        public bool InitializeFromPrncfgFile(FileSpec prncfgFspec, IntPtr devmode, IntPtr devnames)
        {
            if (prncfgFspec == null)
                throw ThrowingPolicy.Apply(new ArgumentNullException("prncfgFspec"));
            IntPtr plotter = mdlPlot_createPlotterFromFile(prncfgFspec.Hfs, devmode, devnames);
            if (plotter == IntPtr.Zero || !this.InitializeFromNativePlotter(plotter, true))
                return false;
            // The file's driver gives its type: the system printer, else a driver that writes print files.
            this.m_prncfgType = PrinterDriver.SystemPrinter == this.Driver ? PrinterDriverConfigurationType.SystemPrinter : PrinterDriverConfigurationType.kPrintFile;
            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool InitializeFromPrncfgType(PrinterDriverConfigurationType prncfgType, IntPtr devmode, IntPtr devnames)
        {
            IntPtr plotter = mdlPlot_createPlotterFromType((int)prncfgType, devmode, devnames);
            if (plotter == IntPtr.Zero)
                return false;
            this.m_prncfgType = prncfgType;
            return this.InitializeFromNativePlotter(plotter, true);
        }

        /// <summary>
        /// A copy made through the printer's own serialization, so it holds its own native plotter.
        /// </summary>
        public object Clone()
        {
            BinaryFormatter formatter = new BinaryFormatter();
            using (MemoryStream stream = new MemoryStream())
            {
                formatter.Serialize(stream, this);
                stream.Position = 0;
                return formatter.Deserialize(stream);
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe bool IInternalPrinterDriver.BeginPrintSet(string outputHfs)
        {
            if (mdlPlot_beginPrintSet((IntPtr)this.m_plotter, outputHfs) != 0)
                return false;
            m_printSetOutputHfs = outputHfs;
            return true;
        }

        string IInternalPrinterDriver.PrePrintSetDefinition(bool isPartOfPrintSet, string outputHfs)
        {
            // Inside a print set every definition writes to the set's file; alone, to its own.
            return isPartOfPrintSet && null != m_printSetOutputHfs ? m_printSetOutputHfs : outputHfs;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe bool IInternalPrinterDriver.EndPrintSet(bool isSuccess)
        {
            m_printSetOutputHfs = null;
            return mdlPlot_endPrintSet((IntPtr)this.m_plotter, isSuccess ? 1 : 0) == 0;
        }

        /// <summary>The file of the print set this printer has begun (null when none is open).</summary>
        [NonSerialized]
        private string m_printSetOutputHfs;

        [DllImport("Bentley.MicroStation.PrintFoundation.dll", EntryPoint = "mdlPlot_plotterGetString", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern int mdlPlot_plotterGetString(IntPtr plotter, int item, System.Text.StringBuilder value, int size);

        [DllImport("Bentley.MicroStation.PrintFoundation.dll", EntryPoint = "mdlPlot_plotterSetString", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        private static extern int mdlPlot_plotterSetString(IntPtr plotter, int item, string value);

        [DllImport("Bentley.MicroStation.PrintFoundation.dll", EntryPoint = "mdlPlot_plotterGetInt", CallingConvention = CallingConvention.Cdecl)]
        private static extern int mdlPlot_plotterGetInt(IntPtr plotter, int item);

        [DllImport("Bentley.MicroStation.PrintFoundation.dll", EntryPoint = "mdlPlot_plotterSetInt", CallingConvention = CallingConvention.Cdecl)]
        private static extern int mdlPlot_plotterSetInt(IntPtr plotter, int item, int value);

        [DllImport("Bentley.MicroStation.PrintFoundation.dll", EntryPoint = "mdlPlot_plotterGetDeviceInfo", CallingConvention = CallingConvention.Cdecl)]
        private static extern int mdlPlot_plotterGetDeviceInfo(IntPtr plotter, int which, byte[] buffer, int size);

        [DllImport("Bentley.MicroStation.PrintFoundation.dll", EntryPoint = "mdlPlot_plotterGetForm", CallingConvention = CallingConvention.Cdecl)]
        private static extern int mdlPlot_plotterGetForm(IntPtr plotter, int index, IntPtr form);

        [DllImport("Bentley.MicroStation.PrintFoundation.dll", EntryPoint = "mdlPlot_plotterSetDeviceInfo", CallingConvention = CallingConvention.Cdecl)]
        private static extern int mdlPlot_plotterSetDeviceInfo(IntPtr plotter, IntPtr devmode, IntPtr devnames);

        // Items of the plotter record the plot engine reads and writes.
        private const int PlotterName = 0, PlotterDefaultExtension = 1, PlotterFormNames = 2, PlotterPaperSources = 3, PlotterPrncfgHfs = 4;
        private const int PlotterDriver = 0, PlotterDestination = 1, PlotterAutoOpen = 2;

        private unsafe IntPtr CheckedPlotter
        {
            get
            {
                if (!this.IsInitialized)
                    throw ThrowingPolicy.Apply(new ObjectNotInitializedException(this.GetType()));
                return (IntPtr)this.m_plotter;
            }
        }

        /// <summary>The most copies one print job may ask of the printer.</summary>
        public int MaxCopies
        {
            get { return 999; }
        }

        /// <summary>A length in other units: through millimeters; units that are not lengths come back unchanged.</summary>
        public double ConvertUnits(double value, Bentley.Print.Units fromUnits, Bentley.Print.Units toUnits)
        {
            double fromMm = MillimetersPerUnit(fromUnits), toMm = MillimetersPerUnit(toUnits);
            return (0.0 == fromMm || 0.0 == toMm) ? value : value * fromMm / toMm;
        }

        private static double MillimetersPerUnit(Bentley.Print.Units units)
        {
            switch (units)
            {
                case Bentley.Print.Units.Millimeters: return 1.0;
                case Bentley.Print.Units.TenthsOfMillimeters: return 0.1;
                case Bentley.Print.Units.Centimeters: return 10.0;
                case Bentley.Print.Units.Decimeters: return 100.0;
                case Bentley.Print.Units.Meters: return 1000.0;
                case Bentley.Print.Units.Inches: return 25.4;
                case Bentley.Print.Units.Feet: return 304.8;
                case Bentley.Print.Units.Mils: return 0.0254;
                case Bentley.Print.Units.Points: case Bentley.Print.Units.DPOINTS: return 25.4 / 72.0;
                default: return 0.0;
            }
        }

        /// <summary>Another holder keeps this printer; each AddRef is matched by a Release.</summary>
        public void AddRef()
        {
            System.Threading.Interlocked.Increment(ref m_refCount);
        }

        public void Release()
        {
            System.Threading.Interlocked.Decrement(ref m_refCount);
        }

        /// <summary>The system printer a system-printer configuration prints to (its name); null for other drivers.</summary>
        public string SystemPrinterName
        {
            get { return m_systemPrinterName ?? (IsSystemPrinter ? Name : null); }
            set { m_systemPrinterName = value; }
        }

        [NonSerialized]
        private string m_systemPrinterName;

        private string GetPlotterString(int item)
        {
            System.Text.StringBuilder value = new System.Text.StringBuilder(1024);
            mdlPlot_plotterGetString(this.CheckedPlotter, item, value, value.Capacity);
            return value.ToString();
        }

        public string Name
        {
            get { return GetPlotterString(PlotterName); }
            set
            {
                mdlPlot_plotterSetString(this.CheckedPlotter, PlotterName, value);
                InvokePropertyValueChanged("Name");
            }
        }

        public PrinterDriver Driver
        {
            get { return (PrinterDriver)mdlPlot_plotterGetInt(this.CheckedPlotter, PlotterDriver); }
        }

        public string DefaultExtension
        {
            get { return GetPlotterString(PlotterDefaultExtension); }
        }

        public Destination Destination
        {
            get { return (Destination)mdlPlot_plotterGetInt(this.CheckedPlotter, PlotterDestination); }
            set
            {
                mdlPlot_plotterSetInt(this.CheckedPlotter, PlotterDestination, (int)value);
                InvokePropertyValueChanged("Destination");
            }
        }

        public bool IsAutoOpenPrintFile
        {
            get { return mdlPlot_plotterGetInt(this.CheckedPlotter, PlotterAutoOpen) != 0; }
            set { mdlPlot_plotterSetInt(this.CheckedPlotter, PlotterAutoOpen, value ? 1 : 0); }
        }

        public bool IsSystemPrinter
        {
            get
            {
                PrinterDriverConfigurationType type = this.PrncfgType;
                return type == PrinterDriverConfigurationType.kSystemPrinter || type == PrinterDriverConfigurationType.SystemPrinter;
            }
        }

        /// <summary>
        /// The .pltcfg file the printer was read from; null for a printer made from a driver type.
        /// </summary>
        public FileSpec PrncfgFspec
        {
            get
            {
                string hfs = GetPlotterString(PlotterPrncfgHfs);
                return string.IsNullOrEmpty(hfs) ? null : new FileSpec(hfs);
            }
        }

        /// <summary>
        /// Replaces the device settings with copies of the two buffers, passed to the plot engine as global memory.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool SetDeviceInfo(byte[] devmode, byte[] devnames)
        {
            IntPtr hDevmode = GetHglobalPtrFromArray(devmode);
            IntPtr hDevnames = GetHglobalPtrFromArray(devnames);
            try
            {
                return this.SetDeviceInfo(hDevmode, hDevnames);
            }
            finally
            {
                if (hDevmode != IntPtr.Zero)
                    Module1.GlobalFree(hDevmode.ToPointer());
                if (hDevnames != IntPtr.Zero)
                    Module1.GlobalFree(hDevnames.ToPointer());
            }
        }

        public byte[] GetDevmode()
        {
            return GetDeviceInfo(0);
        }

        public byte[] GetDevnames()
        {
            return GetDeviceInfo(1);
        }

        private byte[] GetDeviceInfo(int which)
        {
            int size = mdlPlot_plotterGetDeviceInfo(this.CheckedPlotter, which, null, 0);
            if (size <= 0)
                return null;
            byte[] buffer = new byte[size];
            mdlPlot_plotterGetDeviceInfo(this.CheckedPlotter, which, buffer, size);
            return buffer;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe bool SetDeviceInfoFromHandles(void* pDevmode, void* pDevnames)
        {
            return mdlPlot_plotterSetDeviceInfo(this.CheckedPlotter, (IntPtr)pDevmode, (IntPtr)pDevnames) == 0;
        }

        /// <summary>
        /// Reads the driver's forms, each with its sizes, and paper sources once the native plotter is set.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool PostInitialize()
        {
            this.m_forms = new System.Collections.Generic.List<IPrinterForm>();
            foreach (string formName in GetPlotterString(PlotterFormNames).Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                PrinterForm form = new PrinterForm(formName);
                mdlPlot_plotterGetForm(this.CheckedPlotter, this.m_forms.Count, form.NativePlotterForm);
                this.m_forms.Add(form);
            }
            this.m_paperSources = new System.Collections.Generic.List<string>(GetPlotterString(PlotterPaperSources).Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries));
            return true;
        }

        /// <summary>The output file the printer configuration names: none is configured here.</summary>
        public string DefaultOutputFile
        {
            get { return string.Empty; }
        }

        public string PrintStyleName
        {
            get { return null == this.PrintStyle ? null : this.PrintStyle.Name; }
        }

        /// <summary>A paper size in other units, rounded to hundredths.</summary>
        public Bentley.Geometry.DPoint2d RoundPaperSize(Bentley.Geometry.DPoint2d size, Bentley.Print.Units fromUnits, Bentley.Print.Units toUnits)
        {
            return new Bentley.Geometry.DPoint2d(Math.Round(ConvertUnits(size.X, fromUnits, toUnits), 2), Math.Round(ConvertUnits(size.Y, fromUnits, toUnits), 2));
        }

        /// <summary>CALS raster output is bitonal; the other drivers print color.</summary>
        public bool SupportsColor
        {
            get { return PrinterDriver.CALS != this.Driver; }
        }

        /// <summary>Only a system printer prints copies itself.</summary>
        public bool SupportsCopies
        {
            get { return this.IsSystemPrinter; }
        }

        public bool SupportsOrientation
        {
            get { return true; }
        }

        public bool SupportsOrigin
        {
            get { return true; }
        }

        /// <summary>The copies the system printer is asked for.</summary>
        public int SystemPrinterCopies
        {
            get { return m_systemPrinterCopies; }
            set { m_systemPrinterCopies = value; }
        }

        [NonSerialized]
        private int m_systemPrinterCopies = 1;

        private void InvokePropertyValueChanged(string propertyName)
        {
            PropertyValueChangedDelegate handler = this.m_onPropertyValueChanged;
            if (handler != null)
                handler(this, propertyName);
        }
    }
}
