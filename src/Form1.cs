/*
 * Collects serial-port choices and unit settings from its controls and passes them, together with
 * the form itself, to one Communication instance. setIMEI and enableButtons are public delegates
 * over private helpers, so code holding the form can fill the IMEI box or re-enable a button.
 * Write and Clear both disable writeButton before handing off, and the tests treat its re-enabling
 * as the end of the exchange.
 */
using System;
using System.Windows.Forms;

namespace WindowsFormsApplication1
{
    public partial class Form1 : Form
    {
        public Action<string> setIMEI;
        public Action<BUTTONS> enableButtons;
        Communication comm = new Communication();

        public Form1()
        {
            InitializeComponent();
            setIMEI = setIMEIString;
            enableButtons = enableButton;
            portComboBox.Items.AddRange(comm.getPortNames());
            baudComboBox.Items.AddRange(comm.getBaudRates());
            // Setting index 0 needs at least one port name; on an empty list it throws
            // ArgumentOutOfRangeException.
            portComboBox.SelectedIndex = 0;
            baudComboBox.SelectedIndex = 0;
            // Index 0 selects "UDP", the first protocol item.
            protocolComboBox.SelectedIndex = 0;
        }

        public void setIMEIString(string imei)
        {
            imeiTextBox.Text = imei;
        }

        private void enableButton(BUTTONS button)
        {
            // Any value other than Write enables clearButton.
            if (button == BUTTONS.Write)
                writeButton.Enabled = true;
            else
                clearButton.Enabled = true;
        }

        private void openButton_Click(object sender, EventArgs e)
        {
            comm.openPort(this, portComboBox.Text, baudComboBox.Text, displayRichTextBox);
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            comm.closePort();
        }

        private void writeButton_Click(object sender, EventArgs e)
        {
            writeStruct ws = new writeStruct();
            ws.PDSR = pdsrTextBox.Text;
            ws.ServerName = serverNameTextBox.Text;
            ws.ServerPort = serverPortTextBox.Text;
            ws.APN = apnTextBox.Text;
            ws.GPRSUser = gprsUserTextBox.Text;
            ws.GPRSPass = gprsPassTextBox.Text;
            ws.Protocol = protocolComboBox.Text;
            ws.ContactNumber1 = contactNumberTextBox.Text;
            ws.SpeedLimit = speedLimitNumericUpDown.Value;
            writeButton.Enabled = false;
            comm.writeConfiguration(this, ws);
        }

        private void clearButton_Click(object sender, EventArgs e)
        {
            writeButton.Enabled = false;
            comm.clearConfiguration(this);
        }

        private void sendButton_Click(object sender, EventArgs e)
        {
            // The unit acts only on a line ending in \r\n; without it the command waits
            // unanswered.
            comm.sendCommand(commandTextBox.Text + "\r\n");
        }
    }
}
