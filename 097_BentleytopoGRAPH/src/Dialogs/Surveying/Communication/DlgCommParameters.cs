/*
 * Edits the serial-port settings held in a CPCommParameters object. On load it builds the port
 * list from CPUtils.GetSerialPortNumber plus the COM names reported by SerialPort.GetPortNames,
 * and closes the dialog if that fails. It then copies any existing CommParam values into the
 * combos. OK writes the selections back into CommParam, creating it if needed, and sets
 * DialogResult to OK.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using Bentley.topoGRAPH.Dialogs.DlgBasic;
using SysaNix;
using Janus.Windows.EditControls;

namespace Bentley.topoGRAPH.Dialogs.Surveying.Communication
{
    /// <summary>
    /// Parameters for serial port communication (comport, baud rate, data bits, parity, and stopbits) 
    /// </summary>
    public partial class DlgCommParameters : DlgParent
    {
        /// <summary>
        /// Callers read this after the dialog returns OK; it stays null until OK is pressed if no
        /// parameters were supplied.
        /// </summary>
        public CPCommParameters CommParam { get; set; }

        public DlgCommParameters()
        {
            InitializeComponent();

            CommParam = null;
        }

        /// <summary>
        /// The given object is kept by reference, not copied, so pressing OK changes the caller's
        /// instance directly.
        /// </summary>
        public DlgCommParameters(CPCommParameters param)
        {
            InitializeComponent();
            if (param != null)
            {
                CommParam = param;
            }
        }

        private void DlgCommParameters_Load(object sender, EventArgs e)
        {
            if (FillSerialPortCombo() == true)
            {
                // comboSerialPortNumber_SelectedIndexChanged turns the button back on once a port
                // is selected, so with no stored parameters OK stays disabled until the user picks
                // one.
                buttonOk.Enabled = false;

                if (CommParam != null)
                {
                    // Selects the stored PortNumber; if it is not available, the lowest port
                    // number in the sorted list is selected.
                    var portIndex = 0;
                    // If more than one item matches, the last match wins; with no match portIndex
                    // stays 0, the lowest port.
                    for (var i = 0; i < comboSerialPortNumber.Items.Count; i++)
                        if (Convert.ToInt32(comboSerialPortNumber.Items[i].Value) == CommParam.PortNumber)
                            portIndex = i;
                    comboSerialPortNumber.SelectedIndex = portIndex;
                    comboBaudRates.Text = CommParam.BaudRate.ToString();
                    // DataBits 7 maps to value 0 and any other count to 1; buttonOk_Click reverses
                    // this (0 gives 7, else 8), so 8 round-trips as 1 and back to 8.
                    comboDataBits.SelectedValue = CommParam.DataBits == 7 ? 0 : 1;
                    comboParity.SelectedValue = (int) CommParam.Parity;
                    // Any StopBit other than 1 is shown as value 2.
                    comboStopBits.SelectedValue = CommParam.StopBit == 1 ? 1 : 2;
                }
            }
            else
            {
                // Closing from Load dismisses the dialog before it is shown.
                Close();
            }
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            if (CommParam == null)
                CommParam = new CPCommParameters();

            CommParam.PortNumber = Convert.ToInt32(comboSerialPortNumber.SelectedValue);
            // The baud rate is read from the combo's text, so it must parse as an integer.
            CommParam.BaudRate = Convert.ToInt32(comboBaudRates.Text);
            var dataBits = Convert.ToInt32(comboDataBits.SelectedValue);
            CommParam.DataBits = dataBits == 0 ? 7 : 8;
            CommParam.Parity = (CPParity) Convert.ToInt32(comboParity.SelectedValue);
            // The dataBits variable is reused here for the stop-bit value, which is stored
            // unchanged.
            dataBits = Convert.ToInt32(comboStopBits.SelectedValue);
            CommParam.StopBit = dataBits;

            DialogResult = DialogResult.OK;
        }

        private bool FillSerialPortCombo()
        {
            var noComPorts = 0;

            // When null is returned, noComPorts carries a reason code: 1 and 2 show different
            // errors, and any other code fails without a message.
            var listNumber = CPUtils.GetSerialPortNumber(ref noComPorts);
            if (listNumber == null)
            {
                if (noComPorts == 1)
                    CPUserMessage.Show(CommunicationStringTable.String1, MessageType.Error);
                else if (noComPorts == 2)
                    CPUserMessage.Show(CommunicationStringTable.String2, MessageType.Error);

                return false;
            }

            /* This string array contains names of each serial port that is available on the current computer. 
             * Typically a friendly name like COM1 will be used. Note, however, that you may instead obtain e.g. 
             * \\.\COM1 or other aliases depending on specified name in your hardware manager. */
            var portArr = SerialPort.GetPortNames();
            
            foreach (var item in portArr)
            {
                try
                {
                    var itemUpper = item.ToUpper();
                    if (itemUpper.StartsWith("COM"))
                    {
                        // For example, "COM12" yields "12"; names that are not numeric after the
                        // prefix are skipped.
                        var portNumberText = itemUpper.Substring(3, itemUpper.Length - 3);

                        if (CPUtils.IsNumeric(portNumberText, "."))
                            listNumber.Add(Convert.ToInt32(portNumberText));
                    }
                }
                catch (Exception)
                {
                    // One failing name aborts the whole fill instead of skipping that port.
                    CPUserMessage.Show(CommunicationStringTable.String1, MessageType.Error);

                    return false;
                }
            }

            if (listNumber.Count == 0)
            {
                CPUserMessage.Show(CommunicationStringTable.String2, MessageType.Error);

                return false;
            }

            // Sorting puts the lowest port at index 0, which the Load fallback relies on.
            listNumber.Sort();

            comboSerialPortNumber.Items.Clear();

            foreach (var comPort in listNumber)
            {
                var uiComboBoxItem = new UIComboBoxItem();
                uiComboBoxItem.Text = string.Format("COM{0}", comPort);
                uiComboBoxItem.Value = comPort;

                comboSerialPortNumber.Items.Add(uiComboBoxItem);
            }

            return true;
        }

        private void comboSerialPortNumber_SelectedIndexChanged(object sender, EventArgs e)
        {
            buttonOk.Enabled = (comboSerialPortNumber.SelectedValue != null);
        }
    }
}
