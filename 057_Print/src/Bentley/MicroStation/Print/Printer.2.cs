using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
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
            if (plotter == IntPtr.Zero)
                return false;
            return this.InitializeFromNativePlotter(plotter, true);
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
            return mdlPlot_beginPrintSet((IntPtr)this.m_plotter, outputHfs) == 0;
        }

        string IInternalPrinterDriver.PrePrintSetDefinition(bool isPartOfPrintSet, string outputHfs)
        {
            // Inside a print set every definition writes to the set's file; alone, to its own.
            return outputHfs;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        unsafe bool IInternalPrinterDriver.EndPrintSet(bool isSuccess)
        {
            return mdlPlot_endPrintSet((IntPtr)this.m_plotter, isSuccess ? 1 : 0) == 0;
        }
    }
}
