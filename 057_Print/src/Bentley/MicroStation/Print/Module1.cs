using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

using Bentley.Exceptions;
using Bentley.Print;
using Bentley.ECObjects.Schema;
using Bentley.ECSystem.Repository;
using Bentley.ECSystem.Session;
using Bentley.EC.Persistence;
using Bentley.EC.Persistence.Query;
using Bentley.Ustn.Plot;

internal partial class Module1
{
    internal static unsafe BentleyStatus GetEcDataAllImpl(PlotPropertyPublishingService* pThis, char* pwszQueryResultsFile)
    {
        BentleyStatus status = BentleyStatus.ERROR;
        RepositoryConnection connection = null;
        try
        {
            try
            {
                connection = OpenDgnRepositoryConnection(SessionManager.CreateSession());
                PersistenceService service = PersistenceServiceFactory.GetService();
                List<PublishingQueryResultsHolder> holders = new List<PublishingQueryResultsHolder>();
                List<IECClass> classesWithInstances = new List<IECClass>();
                List<IECClass> allClasses = new List<IECClass>();
                GetClassesWithInstances(connection, classesWithInstances);
                AddAllSchemaClasses(connection, allClasses);
                foreach (IECClass ecClass in allClasses)
                {
                    // An empty instance-class list means every schema class is queried; otherwise
                    // only classes whose schema and class names match one with instances, ignoring
                    // case.
                    bool include = classesWithInstances.Count <= 0;
                    foreach (IECClass instanceClass in classesWithInstances)
                    {
                        if (string.Compare(ecClass.Schema.FullName, instanceClass.Schema.FullName, true) == 0 &&
                            string.Compare(ecClass.Name, instanceClass.Name, true) == 0)
                        {
                            include = true;
                            break;
                        }
                    }
                    if (!include)
                    {
                        continue;
                    }
                    ECQuery query = CreateECQueryForClass(ecClass, null);
                    if (query != null)
                    {
                        // Each query asks for up to 100 instances per class, and classes with no
                        // results add no holder.
                        QueryResults results = service.ExecuteQuery(connection, query, 100, LoadModifiers.None);
                        if (results.Count > 0)
                        {
                            PublishingQueryResultsHolder holder = new PublishingQueryResultsHolder();
                            // A null property list is passed to the writer for each holder, and
                            // the cleanup loop below skips clearing it.
                            holder.PropertyNameList = null;
                            holder.QueryResults = results;
                            holders.Add(holder);
                        }
                    }
                }
                classesWithInstances.Clear();
                allClasses.Clear();
                if (holders.Count > 0)
                {
                    // The results file is written only when at least one class returned instances,
                    // so an empty repository leaves the file untouched while the method still
                    // reports success.
                    WritePropPubFile(pwszQueryResultsFile, service, connection, holders, true);
                    for (int index = 0; index < holders.Count; index++)
                    {
                        PublishingQueryResultsHolder holder = holders[index];
                        if (holder != null && holder.QueryResults != null)
                        {
                            if (holder.PropertyNameList != null)
                            {
                                holder.PropertyNameList.Clear();
                            }
                            // Query results are disposed only after the file is written, because
                            // the writer reads from them and from the open connection.
                            IDisposable disposable = holder.QueryResults;
                            disposable.Dispose();
                        }
                    }
                    holders.Clear();
                }
                // Success is set only after the whole scan and write finish; any exception is
                // reported through the service and ERROR is returned.
                status = BentleyStatus.SUCCESS;
            }
            catch (Exception exception)
            {
                RecordException(pThis, exception);
            }
        }
        finally
        {
            // The connection is closed in the finally block so it is released on success and on
            // failure alike, including when opening it threw and it is still null.
            if (connection != null)
            {
                CloseRepositoryConnection(connection);
            }
        }
        return status;
    }
}

namespace Bentley.MicroStation.Print
{
    public class BPJobSet
    {
        /// <summary>
        /// Translates a batch print job file into a print style and its design file list. The batch print job
        /// format is read by the host's batch print tool, which is not here: no job is translated.
        /// </summary>
        public static bool TranslateToPrintStyle(string jobHfs, IPrintStyle printStyle, out string[] designFiles, out string[] models, out string[] miscParams, out string nameTemplate)
        {
            designFiles = new string[0];
            models = new string[0];
            miscParams = new string[0];
            nameTemplate = null;
            return false;
        }
    }
}

namespace Bentley.MicroStation.Print
{
/// <summary>
/// A named instance of a printer, including information about the driver software and resources used to create output.
/// </summary>
    [Serializable]
    public sealed partial class Printer : MarshalByRefObject, ISerializable, global::Bentley.MicroStation.Print.IInternalPrinter, global::Bentley.MicroStation.Print.IInternalPrinterDriver
    {
        private PrinterDriverConfigurationType m_prncfgType;
        [NonSerialized]
        private int m_refCount;
        [NonSerialized]
        private bool m_ownsNativePlotter;
        [NonSerialized]
        private unsafe global::Bentley.Ustn.Plot.IPrivatePlotter* m_plotter;
        [NonSerialized]
        private List<IPrinterForm> m_forms;
        [NonSerialized]
        private List<string> m_paperSources;
        [NonSerialized]
        private PropertyValueChangedDelegate m_onPropertyValueChanged;
        [NonSerialized]
        private IPrintStyle m_printStyle;

        public Printer()
        {
            this.m_refCount = 1;
        }
        /// <summary>
        /// Restores a printer from the names written by GetObjectData; the device buffers are read
        /// only when IsSystemPrinter was saved as true.
        /// </summary>
        protected unsafe Printer(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
        {
            this.m_refCount = 1;
            if (info == null)
            {
                throw ThrowingPolicy.Apply(new global::System.ArgumentNullException("info"));
            }
            global::System.IntPtr hDevnames = global::System.IntPtr.Zero;
            global::System.IntPtr hDevmode = global::System.IntPtr.Zero;
            PrinterDriverConfigurationType type;
            bool flag = (bool)info.GetValue("IsSystemPrinter", typeof(bool));
            if (flag)
            {
                byte[] devmodeBuffer = (byte[])info.GetValue("Devmode", typeof(byte[]));
                if (devmodeBuffer != null)
                {
                    // The saved device buffers are copied into global memory so the initializers
                    // can take them as handles, and are freed at the end of this constructor.
                    hDevmode = GetHglobalPtrFromArray(devmodeBuffer);
                }
                byte[] devnamesBuffer = (byte[])info.GetValue("Devnames", typeof(byte[]));
                if (devnamesBuffer != null)
                {
                    hDevnames = GetHglobalPtrFromArray(devnamesBuffer);
                }
            }
            FileSpec prncfgFspec = (FileSpec)info.GetValue("PrncfgFspec", typeof(FileSpec));
            // A saved configuration file takes precedence; the configuration type is used only
            // when no file was stored.
            if (null != prncfgFspec)
            {
                this.InitializeFromPrncfgFile(prncfgFspec, hDevmode, hDevnames);
            }
            else
            {
                type = (PrinterDriverConfigurationType)info.GetValue("PrncfgType", typeof(PrinterDriverConfigurationType));
                this.InitializeFromPrncfgType(type, hDevmode, hDevnames);
            }
            this.Destination = (Destination)info.GetValue("Destination", typeof(Destination));
            this.IsAutoOpenPrintFile = (bool)info.GetValue("IsAutoOpenPrintFile", typeof(bool));
            // The temporary device memory is freed here, after the initializers and the property
            // setters have run, so it must not be kept by them.
            void* pDevmode = hDevmode.ToPointer();
            if (pDevmode != null)
            {
                Module1.GlobalFree(pDevmode);
            }
            void* pDevnames = hDevnames.ToPointer();
            if (pDevnames != null)
            {
                Module1.GlobalFree(pDevnames);
            }
        }
#pragma warning disable 1591
        [return: MarshalAs(UnmanagedType.U1)]public bool InitializeFromPrncfgFile(FileSpec prncfgFspec)
        {
            return this.InitializeFromPrncfgFile(prncfgFspec, System.IntPtr.Zero, System.IntPtr.Zero);
        }
        [return: MarshalAs(UnmanagedType.U1)]public bool InitializeFromPrncfgType(PrinterDriverConfigurationType prncfgType)
        {
            return this.InitializeFromPrncfgType(prncfgType, System.IntPtr.Zero, System.IntPtr.Zero);
        }
#pragma warning restore 1591
/// <summary>
        /// Initializes this printer from a printer handle returned by any of the Win32 printer setup functions.
        /// </summary>
        /// <param name="plotter">    The printer handle.</param>
        /// <param name="takeOwnershipOfPlotter">
        /// true to dispose the printer handle when this printer is destroyed; otherwise, false.</param>
        /// <returns>
        /// true if successful; otherwise, false if printer initialization failed.</returns>
        [return: MarshalAs(UnmanagedType.U1)]public unsafe bool InitializeFromNativePlotter(global::System.IntPtr plotter, [MarshalAs(UnmanagedType.U1)] bool takeOwnershipOfPlotter)
        {
            // The pointer is stored before PostInitialize so that IsInitialized is already true
            // while the rest of the setup runs.
            this.m_plotter = (global::Bentley.Ustn.Plot.IPrivatePlotter*)plotter.ToPointer();
            // When ownership is not taken, the caller remains responsible for the native plotter's
            // lifetime.
            this.m_ownsNativePlotter = takeOwnershipOfPlotter;
            return this.PostInitialize();
        }
#pragma warning disable 1591
        public void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
        {
            // Serialization needs the native plotter for every value, so an uninitialized printer
            // cannot be saved.
            if (!this.IsInitialized)
            {
                throw ThrowingPolicy.Apply(new ObjectNotInitializedException(this.GetType()));
            }
            bool value = this.IsSystemPrinter;

            info.AddValue("PrncfgFspec", PrncfgFspec);
            info.AddValue("PrncfgType", this.m_prncfgType);
            info.AddValue("IsSystemPrinter", value);
            info.AddValue("Destination", this.Destination);
            info.AddValue("IsAutoOpenPrintFile", this.IsAutoOpenPrintFile);
            // Device buffers are written only for system printers, matching the deserializing
            // constructor, which reads them only in that case.
            if (value)
            {
                info.AddValue("Devmode", this.GetDevmode());
                info.AddValue("Devnames", this.GetDevnames());
            }
        }
#pragma warning restore 1591
/// <summary>
        /// Gets a value indicating whether this printer has been initialized using one of the Initialize methods.
        /// </summary>
        public unsafe bool IsInitialized
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // Initialization is defined solely by having a native plotter pointer; every
                // guarded member throws ObjectNotInitializedException until one of the Initialize
                // methods sets it.
                return (null != this.m_plotter);
            }
        }
        /// <summary>
        /// Gets the name of the current printer driver.
        /// </summary>
        public string DriverLongName
        {
            get
            {
                return PrinterConfigurationUtil.GetDriverLongNameFromEnum(this.Driver);
            }
        }
/// <summary>
        /// Gets an enumerator (PrinterDriverConfigurationType) describing the printer driver, if any, currently
        ///  associated with this printer.
        /// </summary>
        /// <exception cref="ObjectNotInitializedException">If you attempt to use an object before it is initialized with a best practice printer name or a driver configuration type.</exception>
        public PrinterDriverConfigurationType PrncfgType
        {
            get
            {
                if (!this.IsInitialized)
                {
                    throw ThrowingPolicy.Apply(new ObjectNotInitializedException(this.GetType()));
                }
                return this.m_prncfgType;
            }
        }
/// <summary>
        /// Gets the collection of printer forms that this printer supports.
        /// </summary>
        /// <exception cref="ObjectNotInitializedException">If you attempt to use an object before it is initialized with a best practice printer name or a driver configuration type.</exception>
        public ICollection<IPrinterForm> Forms
        {
            get
            {
                if (!this.IsInitialized)
                {
                    throw ThrowingPolicy.Apply(new ObjectNotInitializedException(this.GetType()));
                }
                // Returns the live list rather than a copy, so changes made by callers affect this
                // printer.
                return this.m_forms;
            }
        }
/// <summary>
        /// Gets the collection of printer's paper sources.
        /// </summary>
        /// <exception cref="ObjectNotInitializedException">If you attempt to use an object before it is initialized with a best practice printer name or a driver configuration type.</exception>
        public ICollection<string> PaperSources
        {
            get
            {
                if (!this.IsInitialized)
                {
                    throw ThrowingPolicy.Apply(new ObjectNotInitializedException(this.GetType()));
                }
                return this.m_paperSources;
            }
        }
/// <summary>
        /// Returns information about a printer form name , or null.
        /// </summary>
        /// <param name="searchFormName">
        /// Name of the search form.</param>
        /// <returns>
        /// If Successful,an object representing the form, otherwise, null.</returns>
        public IPrinterForm FindFormByName(string searchFormName)
        {
            if (!this.IsInitialized)
            {
                throw ThrowingPolicy.Apply(new ObjectNotInitializedException(this.GetType()));
            }
            List<IPrinterForm> forms = this.m_forms;
            // A null form list yields null rather than an exception.
            if (null == forms)
            {
                return null;
            }
            using (List<IPrinterForm>.Enumerator enumerator = forms.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    IPrinterForm current = enumerator.Current;
                    // Names are compared with ordinal, case-sensitive equality; the first match
                    // wins when names repeat.
                    if (current.Name == searchFormName)
                    {
                        return current;
                    }
                }
                return null;
            }
        }
/// <summary>
        /// Sets this printer to a configuration found in an existing sourcePrinter.
        /// </summary>
        /// <param name="sourcePrinter">
        /// The source printer.</param>
        /// <returns>
        /// If successful, true, false otherwise.</returns>
        [return: MarshalAs(UnmanagedType.U1)]public bool SetDeviceInfo(IPrinter sourcePrinter)
        {
            if (!this.IsInitialized)
            {
                throw ThrowingPolicy.Apply(new ObjectNotInitializedException(this.GetType()));
            }
            // Both buffers must be available from the source; if either is null nothing is changed
            // and false is returned.
            byte[] devmode = sourcePrinter.GetDevmode();
            if (null == devmode)
            {
                return false;
            }
            byte[] devnames = sourcePrinter.GetDevnames();
            if (null == devnames)
            {
                return false;
            }
            return this.SetDeviceInfo(devmode, devnames);
        }
/// <summary>
        /// Replaces printer configuration with a printer configuration clone that was obtained using the Win32 printer drivers.
        /// </summary>
        /// <param name="hDevmode">
        /// Handle to a Devmode object that is defined by the Win32 API.</param>
        /// <param name="hDevnames">
        /// Handle to a Devnames object that is defined by the Win32 API.</param>
        /// <returns>
        /// True, if successful, otherwise, false.</returns>
        [return: MarshalAs(UnmanagedType.U1)]public unsafe bool SetDeviceInfo(global::System.IntPtr hDevmode, global::System.IntPtr hDevnames)
        {
            // The handles are passed on as raw pointers; a zero handle becomes a null pointer.
            void* pDevmode = hDevmode.ToPointer();
            void* pDevnames = hDevnames.ToPointer();
            return this.SetDeviceInfoFromHandles(pDevmode, pDevnames);
        }
#pragma warning restore 1591
#pragma warning disable 1591
        public unsafe nint NativePlotter
        {
            get
            {
                // The pointer is read before the initialization check, but it is returned only
                // when the check passes.
                global::Bentley.Ustn.Plot.IPrivatePlotter* ipPrivatePlotter = this.m_plotter;
                if (!this.IsInitialized)
                {
                    throw ThrowingPolicy.Apply(new ObjectNotInitializedException(this.GetType()));
                }
                return new global::System.IntPtr(ipPrivatePlotter);
            }
        }
        public IInternalPrinterDriver InternalPrinterDriver
        {
            get
            {
                return this;
            }
        }
#pragma warning restore 1591
/// <summary>
        /// Occurs when [on property value changed].
        /// </summary>
        public event global::Bentley.MicroStation.Print.PropertyValueChangedDelegate OnPropertyValueChanged
        {
            add
            {
                // Subscriptions are combined into one multicast delegate; the field is not
                // serialized, so handlers are lost when a printer is deserialized.
                this.m_onPropertyValueChanged = (global::Bentley.MicroStation.Print.PropertyValueChangedDelegate)global::System.Delegate.Combine(this.m_onPropertyValueChanged, value);
            }
            remove
            {
                this.m_onPropertyValueChanged = (global::Bentley.MicroStation.Print.PropertyValueChangedDelegate)global::System.Delegate.Remove(this.m_onPropertyValueChanged, value);
            }
        }
        /// <summary>
        /// Maps a configuration type to its driver enum; system printers and Windows PostScript
        /// printers share the standard Windows driver, and any unlisted type maps to kNone.
        /// </summary>
        public static PrinterDriver GetPrinterDriverEnumForConfigurationType(PrinterDriverConfigurationType prncfgType)
        {
            switch (prncfgType)
            {
                case PrinterDriverConfigurationType.kPrintFile:
                {
                    return PrinterDriver.kRasterFile;
                }
                case PrinterDriverConfigurationType.kVectorFile:
                {
                    return PrinterDriver.kVectorFile;
                }
                case PrinterDriverConfigurationType.kPrintFileWithDefaultSettings:
                {
                    return PrinterDriver.kRasterFileWithDefaultSettings;
                }
                case PrinterDriverConfigurationType.kVectorFileWithDefaultSettings:
                {
                    return PrinterDriver.kVectorFileWithDefaultSettings;
                }
                case PrinterDriverConfigurationType.kSystemPrinter:
                case PrinterDriverConfigurationType.kWindowsPostScriptPrinter:
                {
                    return PrinterDriver.kWindowsStandard;
                }
                case PrinterDriverConfigurationType.kWindowsPostScriptPrinterWithGdiPlotOff:
                {
                    return PrinterDriver.kWindowsPostScriptOff;
                }
                case PrinterDriverConfigurationType.kWindowsFilePrinter:
                {
                    return PrinterDriver.kWindowsFile;
                }
                case PrinterDriverConfigurationType.kWindowsFilePrinterWithGdiPlotOff:
                {
                    return PrinterDriver.kWindowsFileWithGdiPlotOff;
                }
                case PrinterDriverConfigurationType.kApplicationFileWithGdiPlotOff:
                {
                    return PrinterDriver.kApplicationFileOff;
                }
            }
            return PrinterDriver.kNone;
        }
        /// <summary>
        /// Same mapping as GetPrinterDriverEnumForConfigurationType but for the native plotter
        /// enum; the two switches must be kept in step when a type is added.
        /// </summary>
        public static tagPltrDriver GetPltrDriverEnumForConfigurationType(PrinterDriverConfigurationType prncfgType)
        {
            switch (prncfgType)
            {
                case PrinterDriverConfigurationType.kPrintFile:
                {
                    return tagPltrDriver.kRasterFile;
                }
                case PrinterDriverConfigurationType.kVectorFile:
                {
                    return tagPltrDriver.kVectorFile;
                }
                case PrinterDriverConfigurationType.kPrintFileWithDefaultSettings:
                {
                    return tagPltrDriver.kRasterFileWithDefaultSettings;
                }
                case PrinterDriverConfigurationType.kVectorFileWithDefaultSettings:
                {
                    return tagPltrDriver.kVectorFileWithDefaultSettings;
                }
                case PrinterDriverConfigurationType.kSystemPrinter:
                case PrinterDriverConfigurationType.kWindowsPostScriptPrinter:
                {
                    return tagPltrDriver.kWindowsStandard;
                }
                case PrinterDriverConfigurationType.kWindowsPostScriptPrinterWithGdiPlotOff:
                {
                    return tagPltrDriver.kWindowsPostScriptOff;
                }
                case PrinterDriverConfigurationType.kWindowsFilePrinter:
                {
                    return tagPltrDriver.kWindowsFile;
                }
                case PrinterDriverConfigurationType.kWindowsFilePrinterWithGdiPlotOff:
                {
                    return tagPltrDriver.kWindowsFileWithGdiPlotOff;
                }
                case PrinterDriverConfigurationType.kApplicationFileWithGdiPlotOff:
                {
                    return tagPltrDriver.kApplicationFileOff;
                }
            }
            return tagPltrDriver.kNone;
        }
/// <summary>
        /// Gets the print style used by the printer.
        /// </summary>
        public IPrintStyle PrintStyle
        {
            get
            {
                if (!this.IsInitialized)
                {
                    throw ThrowingPolicy.Apply(new ObjectNotInitializedException(this.GetType()));
                }
                return this.m_printStyle;
            }
            set
            {
                if (!this.IsInitialized)
                {
                    throw ThrowingPolicy.Apply(new ObjectNotInitializedException(this.GetType()));
                }
                this.m_printStyle = value;
            }
        }
/// <summary>
        /// Gets the Hglobal ptr from array.
        /// </summary>
        /// <param name="byteArray">
/// The byte array.
/// </param>
/// <returns>
/// The <see cref="object" /> representing HGLOBAL ptr from array.
/// </returns>
public static unsafe nint GetHglobalPtrFromArray(byte[] byteArray)
    {
        void* hGlobal;
        nint lockedPtr;
        // An empty array returns a zero pointer without allocating.
        int length = byteArray.GetLength(0);
        if (length <= 0)
        {
            return global::System.IntPtr.Zero;
        }
        hGlobal = Module1.GlobalAlloc(66u, (uint)length);
        // A failed allocation returns a zero pointer, so callers must treat zero as "no buffer".
        if (hGlobal == null)
        {
            return global::System.IntPtr.Zero;
        }
        nint result = global::System.IntPtr.Zero;
        byte* lockedBytes = (byte*)Module1.GlobalLock(hGlobal);
        if (lockedBytes != null)
        {
            lockedPtr = new global::System.IntPtr(lockedBytes);
            result = new global::System.IntPtr(hGlobal);
            // The whole array is copied; for example a 220-byte buffer yields a 220-byte global
            // block with the same bytes.
            Marshal.Copy(byteArray, 0, lockedPtr, length);
        }
        Module1.GlobalUnlock(hGlobal);
        return result;
    }
    }
}

namespace Bentley.MicroStation.Print
{
    /// <summary>
/// Provides static methods for generating printed output.
/// </summary>
    public partial class PrintFoundation
    {
        static PrintFoundation()
        {
        }
        /// <summary>
        /// These handlers and the active print state are static, so they are shared by every caller
        /// in the process.
        /// </summary>
        internal static Bentley.Print.UserMessageDelegate s_onUserMessage;
        internal static Bentley.Print.VoidDelegate s_onTerminate;
        private static IPrintDefinition s_activePrintDefinition;
        private static PrintSetItemSurrogate s_activePrintSetSurrogate;
        private static PrintSetItemSurrogate s_activePrintDefinitionSurrogate;
        private static FileSpec s_activeDesignFspec;
        /// <summary>
        ///  Occurs when [on user message].
        /// </summary>
        public static event UserMessageDelegate OnUserMessage
        {
            add
            {
                s_onUserMessage = (UserMessageDelegate) Delegate.Combine(s_onUserMessage, value);
            }
            remove
            {
                s_onUserMessage = (UserMessageDelegate) Delegate.Remove(s_onUserMessage, value);
            }
        }
/// <summary>
/// Occurs when [on terminate].
/// </summary>
        public static event VoidDelegate OnTerminate
        {
            add
            {
                s_onTerminate = (VoidDelegate) Delegate.Combine(s_onTerminate, value);
            }
            remove
            {
                s_onTerminate = (VoidDelegate) Delegate.Remove(s_onTerminate, value);
            }
        }
/// <summary>
/// Gets the active print definition.
/// </summary>
/// <returns>
/// The <see cref="object" /> representing the Active print definition.
/// </returns>
public static IPrintDefinition GetActivePrintDefinition()
        {
            return s_activePrintDefinition;
        }
/// <summary>
/// Sets the active print definition.
/// </summary>
/// <param name="printDefinition">
/// The print definition.
/// </param>
public static void SetActivePrintDefinition(IPrintDefinition printDefinition)
        {
            s_activePrintDefinition = printDefinition;
        }
/// <summary>
/// Gets the active print set surrogate.
/// </summary>
/// <returns>
/// The <see cref="object" /> representing the Active print set surrogate.
/// </returns>
public static PrintSetItemSurrogate GetActivePrintSetSurrogate()
        {
            return s_activePrintSetSurrogate;
        }
/// <summary>
/// Sets the active print set surrogate.
/// </summary>
/// <param name="surrogate">
/// The surrogate.
/// </param>
public static void SetActivePrintSetSurrogate(PrintSetItemSurrogate surrogate)
        {
            s_activePrintSetSurrogate = surrogate;
        }
/// <summary>
/// Gets the active print definition surrogate.
/// </summary>
/// <returns>
/// The <see cref="object" /> representing the Active print definition surrogate.
/// </returns>
public static PrintSetItemSurrogate GetActivePrintDefinitionSurrogate()
        {
            return s_activePrintDefinitionSurrogate;
        }
/// <summary>
/// Sets the active print definition surrogate.
/// </summary>
/// <param name="surrogate">
/// The surrogate.
/// </param>
public static void SetActivePrintDefinitionSurrogate(PrintSetItemSurrogate surrogate)
        {
            s_activePrintDefinitionSurrogate = surrogate;
        }
/// <summary>
/// Gets the localized string.
/// </summary>
/// <param name="key">
/// Key of string to be retrieved.</param>
/// <param name="useDefaultIfNotFound">
/// If true, use provided key if string not found; otherwise, throw an exception.
/// </param>
/// <returns>
/// The <see cref="object" /> representing the localized string.
/// </returns>
public static string GetLocalizedString(string key, [MarshalAs(UnmanagedType.U1)] bool useDefaultIfNotFound)
        {
            return global::Bentley.MicroStation.Print.PrintFoundationResources.GetLocalizedString(key, useDefaultIfNotFound);
        }


/// <summary>
/// Gets the localized string by defaulting the useDefaultFlagTo true.
/// </summary>
/// <param name="key">
/// Key of string to be retrieved.</param>
/// <returns>
/// The <see cref="object" /> representing the localized string.
/// </returns>
public static string GetLocalizedString(string key)
        {
            return GetLocalizedString(key, true);
        }
/// <summary>
/// Gets the printer configuration text.
/// </summary>
/// <param name="key">
/// The key.
/// </param>
/// <returns>
/// The <see cref="object" /> representing the printer configuration text.
/// </returns>
public static string GetPrinterConfigurationText(string key)
        {
            return global::Bentley.MicroStation.Print.PrintFoundationResources.GetPrinterConfigurationText(key);
        }
/// <summary>
/// The localized text is used as the format string, falling back to the key when it is not found,
/// so braces in either must match the supplied arguments or string.Format throws FormatException.
/// </summary>
public static IUserMessage BuildErrorMessage(string key, params object[] args)
        {
            string message = string.Format(GetLocalizedString(key, true), args);
            // The key is kept on the message alongside the formatted text so the message can be
            // identified regardless of language.
            return new UserMessage(UserMessageSeverity.kError, message, key);
        }
public static IUserMessage BuildWarningMessage(string key, params object[] args)
        {
            string message = string.Format(GetLocalizedString(key, true), args);
            return new UserMessage(UserMessageSeverity.kWarning, message, key);
        }
public static IUserMessage BuildInformationMessage(string key, params object[] args)
        {
            string message = string.Format(GetLocalizedString(key, true), args);
            return new UserMessage(UserMessageSeverity.kInformation, message, key);
        }
/// <summary>
/// Same formatting as the Build methods without wrapping the result in a user message.
/// </summary>
public static string FormatMessage(string key, params object[] args)
        {
            return string.Format(GetLocalizedString(key, true), args);
        }
public static FileSpec GetActiveDesignFspec()
        {
            return s_activeDesignFspec;
        }
/// <summary>
/// Only clears the stored design file spec; nothing in this class sets it.
/// </summary>
public static void ClearActiveDesignFspec()
        {
            s_activeDesignFspec = null;
        }
public static void UnregisterNotificationManager()
        {
        }
public static void FileSpecFromMSDocument(global::Bentley.Internal.MicroStation.MSDocument document, FileSpec fileSpec)
        {
            // The moniker supplies the display name and moniker string, and the document supplies
            // the file name; the moniker is disposed once both are read.
            global::Bentley.Internal.MicroStation.MSDocumentMoniker moniker = document.GetMoniker();
            fileSpec.Ufs = moniker.GetDisplayName();
            fileSpec.Hfs = document.GetFileName();
            fileSpec.MonikerString = moniker.GetMonikerString();
            if (moniker != null)
            {
                moniker.Dispose();
            }
        }
        public static unsafe void EndFeature(global::System.IntPtr usage)
    {
        // A zero pointer is ignored; otherwise the feature is ended with its stored type before
        // the usage record is deleted, so the record must not be used afterwards.
        PlotFeatureUsage* ptr = (PlotFeatureUsage*)(usage.ToPointer());
        if (null != ptr)
        {
            Module1.mdlPlot_endFeature(ptr->m_featureType);
            Module1.delete(ptr);
        }
    }
[return: MarshalAs(UnmanagedType.U1)] public static bool IsPublishToConnectValid([MarshalAs(UnmanagedType.U1)] bool outputErrorMsg)
        {
            return Module1.IsPlotEnabled(outputErrorMsg);
        }
[return: MarshalAs(UnmanagedType.U1)] public static bool IsPWIntegratedSession()
        {
            // Only a native result of exactly 1 counts as an integrated session.
            return (1 == Module1.mdlPlot_isPWIntegratedSession());
        }
    }
}

namespace Bentley.Ustn.Element
{
    /// <summary>
/// Use this handle to identify the location of an XAttribute in a design file.
/// </summary>
    [StructLayout(LayoutKind.Sequential, Size=20)]
    internal struct XAttributeHandle
    {
        /// <summary>
        /// Copies through the native clone call rather than a struct assignment, so the target gets
        /// its own handle state.
        /// </summary>
        public static unsafe void AssignFrom(XAttributeHandle* target, XAttributeHandle* source)
        {
            Module1.CloneXAttributeHandle(target, source);
        }
        /// <summary>
        /// Each handle filled by AssignFrom should be released here once it is no longer needed.
        /// </summary>
        public static unsafe void Release(XAttributeHandle* handle)
        {
            Module1.ReleaseXAttributeHandle(handle);
        }
    }
}
