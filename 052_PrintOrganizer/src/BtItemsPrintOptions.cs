/*
 * Holds one printer's print settings: range, copy count, destination kind, submittal method, and
 * output file and folder. Reset seeds every value from the printer, a persisted "SinglePrintJob"
 * setting and the environment. Each setter checks the request against the printer's capabilities
 * and returns false when it refuses, keeping the previous value. SetDestination sends a string to
 * the folder or file setter. Setters read m_printer, so Reset must have run first, which the
 * constructor ensures.
 */
using System;
using System.Collections.Generic;
using Bentley.MicroStation.Print;
using Bentley.Print;
using Bentley.Internal.MicroStation;
using Environment = Bentley.Internal.MicroStation.Environment;
using System.IO;
using System.Collections;

namespace PrintOrganizer
{
    /// <summary>
    /// Defines the print options that can be set from the print dialog.
    /// </summary>
    internal sealed class PrintOptions
    {
        IPrinter m_printer;
        Range m_printRange;
        int m_copies;
        Destination m_printTo;
        SubmittalMethod m_submittalMethod;

        FileSpec m_outputFileFspec;
        FolderSpec m_outputFolderFspec;


        /// <summary>
        /// Delegates to Reset, so a null printer throws as soon as Reset reads its Destination.
        /// </summary>
        public PrintOptions(IPrinter printer)
        {
            Reset(printer);
        }

        public void Reset(IPrinter printer)
        {
            m_printer = printer;
            m_printRange = Range.All;
            m_copies = 1;
            m_printTo = m_printer.Destination;

            // Only non-system PDF printers may combine sheets into one job; the persisted setting
            // defaults to true, so they start combined unless the user turned it off.
            if (!m_printer.IsSystemPrinter && m_printer.Driver == PrinterDriver.Pdf)
            {
                // Initialize submittal method from user settings.
                bool singlePrintJob = App.GetInstance().PersistentSettings.GetBoolValue("SinglePrintJob", true);
                m_submittalMethod = singlePrintJob ? SubmittalMethod.FromPrintSetNames : SubmittalMethod.SeparateJobs;
            }
            else
                m_submittalMethod = SubmittalMethod.SeparateJobs;

            // Must come after m_printer is assigned, because it reads the printer's
            // DefaultExtension.
            SetInitialDestinationValues();
        }

        public bool SetPrintRange(Range range)
        {
            m_printRange = range;
            return true;
        }

        public Range PrintRange
        {
            get { return m_printRange; }
        }

        public bool SetSetPrintTo(Destination printTo)
        {
            // A non-system printer only accepts Destination.Printer; a system printer accepts any
            // destination.
            if (!m_printer.IsSystemPrinter && printTo != Destination.Printer)
                return false;

            m_printTo = printTo;
            return true;
        }

        public Destination PrintTo
        {
            get { return m_printTo; }
        }

        public bool SetSubmittalMethod(SubmittalMethod submittalMethod)
        {
            // SeparateJobs is always allowed; any other method needs the PDF driver. Unlike Reset,
            // this check does not look at IsSystemPrinter.
            if (submittalMethod != SubmittalMethod.SeparateJobs && m_printer.Driver != PrinterDriver.Pdf)
                return false;

            m_submittalMethod = submittalMethod;

            return true;
        }

        public SubmittalMethod SubmittalMethod
        {
            get { return m_submittalMethod; }
        }

        public bool SetCopies(int copies)
        {
            // A count of 1 always passes. For example, with SupportsCopies true and MaxCopies 5, a
            // request for 3 is stored and 6 is refused; without copy support, only 1 is accepted.
            if ((m_printer.SupportsCopies && copies <= m_printer.MaxCopies) || 1 == copies)
            {
                m_copies = copies;
                return true;
            }

            return false;
        }

        public int Copies
        {
            get { return m_copies; }
        }

        private void SetInitialDestinationValues()
        {
            string defaultOutputDirectory = Environment.ExpandVariable("MS_PLTFILES");
            // Falls back to the process's current directory when MS_PLTFILES does not expand to an
            // existing directory.
            if (!Directory.Exists(defaultOutputDirectory))
            {
                defaultOutputDirectory = System.Environment.CurrentDirectory;
            }

            string outputLocation = defaultOutputDirectory;
            DocumentManager docManager = DocumentManager.GetInstance();

            string pltcfgDefaultOutputFilename = docManager.PltcfgDefaultOutputFilename;
            // The folder may be replaced by the plot-configuration default name when it is a
            // pseudo file, but the output file below still uses defaultOutputDirectory.
            if (!string.IsNullOrEmpty(pltcfgDefaultOutputFilename) && Utilities.IsPseudoFile(pltcfgDefaultOutputFilename))
            {
                outputLocation = pltcfgDefaultOutputFilename;
            }

            m_outputFolderFspec = new FolderSpec(outputLocation);

            // The default output file is the active document's name in the default directory, with
            // the printer's default extension.
            string outputFilename = FUTools.BuildLfs(null, defaultOutputDirectory, docManager.GetDocument().Name,
                m_printer.DefaultExtension, null);
            m_outputFileFspec = new FileSpec(outputFilename);
        }

        public bool SetDestination(string destination)
        {
            if (string.IsNullOrEmpty(destination))
                return false;

            // Folders are tested first, so a string that is valid both ways is treated as a
            // folder.
            if (Utilities.IsValidFolderSpecification(destination))
            {
                SetOutputFolder(new FolderSpec(destination));
                return true;
            }

            if (Utilities.IsValidFileSpecification(destination))
            {
                SetOutputFile(new FileSpec(destination));
                return true;
            }

            return false;
        }

        public bool SetOutputFolder(FolderSpec folderspec)
        {
            // Rejects a null spec or one that is not IsDefinedUfs, keeping the current folder.
            if (null == folderspec || !folderspec.IsDefinedUfs)
                return false;

            m_outputFolderFspec = folderspec;
            return true;
        }

        public FolderSpec OutputFolderFspec
        {
            get { return m_outputFolderFspec; }
        }

        public bool SetOutputFile(FileSpec filespec)
        {
            if (null == filespec || !filespec.IsDefinedUfs)
                return false;

            m_outputFileFspec = filespec;
            return true;
        }

        public FileSpec OutputFileFspec
        {
            get { return m_outputFileFspec; }
        }
    }

}
