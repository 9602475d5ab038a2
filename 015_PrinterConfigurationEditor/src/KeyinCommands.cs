/*
 * Handles key-ins that create, open, save and export a printer configuration through the shared
 * MyApp.Doc document. Each command that changes the document then refreshes the main form from it
 * if that form is open. Dialog opens the form itself.
 */
using Bentley.MicroStation;
using Bentley.MicroStation.Print;

namespace PrinterConfigurationEditor
    {
    internal sealed class KeyinCommands
        {
        public static void New(string driverStr)
            {
            PrinterDriver driver;
            // With no driver name the user picks one in a form; otherwise the name is parsed into
            // a driver value.
            if ((driverStr == null || driverStr == string.Empty))
                {
                driver = MyApp.Form.OpenSelectNewPrinterConfigurationForm();
                }
            else
                {
                driver = PrinterConfigurationUtil.GetDriverEnumFromString(driverStr);
                }
            
            // An Invalid driver from either source stops here, so the current document is left
            // untouched.
            if (driver == PrinterDriver.Invalid)
                {
                return;
                }

            MyApp.Doc.New(driver);

            if (MyApp.IsMainFormOpen)
                {
                MyApp.Form.SetFromDocument();
                }
            }

        public static void Open(string fileLfs)
            {
            // An empty file name ends the command without touching the document.
            if (fileLfs.Length == 0)
                {
                return;
                }

            MyApp.Doc.OpenFile(fileLfs);

            if (MyApp.IsMainFormOpen)
                {
                MyApp.Form.SetFromDocument();
                }
            }

        public static void SaveAs(string fileHfs)
            {
            if (fileHfs.Length == 0)
                {
                return;
                }
            
            MyApp.Doc.SaveAsPrnCfgFile(fileHfs);

            if (MyApp.IsMainFormOpen)
                {
                MyApp.Form.SetFromDocument();
                }
            }

        public static void WriteSchema(string fileHfs)
            {
            if (fileHfs.Length == 0)
                {
                return;
                }

            MyApp.Doc.WriteSchemaFile(fileHfs);
            }

        public static void Dialog(string argument)
            {
            // I made a decision a long time ago to ignore the case of keyins
            // I think it is more natural and efficient for the user who is typing the keyin
            bool showModal = !string.IsNullOrEmpty(argument) && 0 == string.Compare(argument, "modal", true);
            // For example, MODAL or Modal opens the form modally, while any other argument, or
            // none, opens it modeless.
            MyApp.App.OpenForm(showModal);
            }
        }
    }
