/*
 * Talks over a serial port to a device that answers AT$ commands, echoing every received chunk
 * into a RichTextBox and driving a small state machine from the DataReceived handler. openPort
 * opens the port and asks for the module ID. writeConfiguration builds a numbered command list and
 * sends one command at a time, each only after the previous reply appears in an accumulating
 * buffer. clearConfiguration sends a reset and waits for its acknowledgement. The operation, mode
 * and buffer fields are shared between the public methods and the handler, which runs on the
 * port's event thread and reaches the form through Invoke.
 */
using System;
using System.Linq;
using System.IO.Ports;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace WindowsFormsApplication1
{
    /// <summary>
    /// Passed to the form's enableButtons delegate; the handler only ever passes Write.
    /// </summary>
    public enum BUTTONS { Clear, Write };
    enum OPERATIONS { None, Initializing, WriteConfiguration, EraseConfiguration };
    /// <summary>
    /// Each member before None names the step whose reply is awaited, in the same order as the cmds
    /// indices 0 to 12, so SendMODID waits on the answer to cmds[0] and then sends cmds[1].
    /// </summary>
    enum WRITEOPS {SendMODID,SendPDSR,SendHOSTS,SendAPN,SendFORMAT,SendIPTYPE,SendHB,SendRETRY,SendGPRSEN,SendSMSDST,SendSPEED,SendSPEEDEN,SendBBCTRL,None};

    class Communication
    {
        /// <summary>
        /// Read once when the object is built, so ports attached later do not appear.
        /// </summary>
        string[] comports = SerialPort.GetPortNames();
        SerialPort sport=new SerialPort();
        string[] baudrates = { "57600", "115200", "9600" };
        /// <summary>
        /// writeConfiguration fills only indices 0 to 12.
        /// </summary>
        String[] cmds = new String[100];

        RichTextBox _displayWindow;

        Form1 myform;
        OPERATIONS currentOperation;
        WRITEOPS currentMode;
        /// <summary>
        /// ReadExisting may return a reply split over several events, so text is appended here
        /// until the expected reply is found, then cleared so old text cannot satisfy the next
        /// step.
        /// </summary>
        String bufferString;
        Regex modidRegex = new Regex("MODID=(?<imei>[0-9]+)");//this is an overkill for 15 didgit IMEI

        public string[] getPortNames()
        {
            return comports;
        }

        public string[] getBaudRates()
        {
            return baudrates;
        }

        /// <summary>
        /// Uses fixed 8 data bits, no parity and one stop bit; int.Parse throws if the baud text is
        /// not a number. The state is set before the query is written, so the reply is handled by
        /// the Initializing branch.
        /// </summary>
        public void openPort(Form1 myform,string portname,string baud,RichTextBox displayWindow)
        {
            this.myform = myform;
            sport.PortName = portname;
            sport.BaudRate = int.Parse(baud);
            sport.Parity = Parity.None;
            sport.DataBits = 8;
            sport.StopBits = StopBits.One;
            
            sport.Open();
            sport.DataReceived += dataReceived;
            _displayWindow = displayWindow;

            currentOperation = OPERATIONS.Initializing;
            bufferString = string.Empty;
            sport.Write("AT$MODID?\r\n");
        }

        /// <summary>
        /// Close runs on a new thread, so the caller does not wait for it; the IMEI shown on the
        /// form is cleared either way.
        /// </summary>
        public void closePort()
        {
            if (sport.IsOpen)
                new System.Threading.Thread(sport.Close).Start();
            myform.setIMEIString("");
        }

        [STAThread]
        private void DisplayData(string msg)
        {
            // Invoke runs the append on the control's UI thread and blocks the event thread until
            // it finishes.
            _displayWindow.Invoke((EventHandler)(delegate
            {
                _displayWindow.AppendText(msg);
                _displayWindow.ScrollToCaret();
            }));
        }

        /// <summary>
        /// Left-pads with zeros to 15 characters and leaves longer strings unchanged, e.g. "12345"
        /// becomes "000000000012345".
        /// </summary>
        private string parseIMEI(string imei)
        {
            while (imei.Length < 15)
            {
                imei = "0" + imei;
            }
            return imei;
        }

        /// <summary>
        /// Every chunk is displayed first; what happens next depends only on currentOperation, so
        /// in None the text is just echoed.
        /// </summary>
        void dataReceived(object sender,SerialDataReceivedEventArgs e)
        {
            string received = sport.ReadExisting();
            DisplayData(received);
            switch (currentOperation)
            {
                case OPERATIONS.None:
                    break;
                case OPERATIONS.Initializing:
                    bufferString += received;
                    // The match runs on the whole buffer, not just this chunk, so an ID split
                    // across events is still found.
                    Match m = modidRegex.Match(bufferString);
                    if (m.Success == true)
                    {
                        currentOperation = OPERATIONS.None;
                        myform.Invoke(myform.setIMEI, parseIMEI(m.Groups["imei"].Value));
                        bufferString = string.Empty;
                    }
                    break;
                case OPERATIONS.WriteConfiguration:
                    bufferString += received;//append the incoming data
                    switch (currentMode)
                    {
                        // The ID is re-read before writing so the form shows the unit being
                        // configured; its match starts the chain by sending cmds[1].
                        case WRITEOPS.SendMODID:
                            Match m1 = modidRegex.Match(bufferString);
                            if (m1.Success == true)
                            {
                                myform.Invoke(myform.setIMEI, parseIMEI(m1.Groups["imei"].Value));
                                currentMode = WRITEOPS.SendPDSR;
                                bufferString = string.Empty;
                                sport.Write(cmds[1]);
                            }
                            break;
                        // Each later step waits for its own "OK:NAME" line, then advances the mode
                        // before writing the next command so that the new reply is checked against
                        // the new step.
                        case WRITEOPS.SendPDSR:
                            if (bufferString.Contains("OK:PDSR\r\n"))
                            {
                                currentMode = WRITEOPS.SendHOSTS;
                                bufferString = string.Empty;
                                sport.Write(cmds[2]);
                            }
                            break;
                        case WRITEOPS.SendHOSTS:
                            if (bufferString.Contains("OK:HOSTS\r\n"))
                            {
                                currentMode = WRITEOPS.SendAPN;
                                bufferString = string.Empty;
                                sport.Write(cmds[3]);
                            }
                            break;
                        case WRITEOPS.SendAPN:
                            if (bufferString.Contains("OK:APN\r\n"))
                            {
                                currentMode = WRITEOPS.SendFORMAT;
                                bufferString = string.Empty;
                                sport.Write(cmds[4]);
                            }
                            break;
                        case WRITEOPS.SendFORMAT:
                            if (bufferString.Contains("OK:FORMAT\r\n"))
                            {
                                currentMode = WRITEOPS.SendIPTYPE;
                                bufferString = string.Empty;
                                sport.Write(cmds[5]);
                            }
                            break;
                        case WRITEOPS.SendIPTYPE:
                            if (bufferString.Contains("OK:IPTYPE\r\n"))
                            {
                                currentMode = WRITEOPS.SendHB;
                                bufferString = string.Empty;
                                sport.Write(cmds[6]);
                            }
                            break;
                        case WRITEOPS.SendHB:
                            if (bufferString.Contains("OK:HB\r\n"))
                            {
                                currentMode = WRITEOPS.SendRETRY;
                                bufferString = string.Empty;
                                sport.Write(cmds[7]);
                            }
                            break;
                        case WRITEOPS.SendRETRY:
                            if (bufferString.Contains("OK:RETRY\r\n"))
                            {
                                currentMode = WRITEOPS.SendGPRSEN;
                                bufferString = string.Empty;
                                sport.Write(cmds[8]);
                            }
                            break;
                        case WRITEOPS.SendGPRSEN:
                            if (bufferString.Contains("OK:GPRSEN\r\n"))
                            {
                                currentMode = WRITEOPS.SendSMSDST;
                                bufferString = string.Empty;
                                sport.Write(cmds[9]);
                            }
                            break;
                        case WRITEOPS.SendSMSDST:
                            if (bufferString.Contains("OK:SMSDST\r\n"))
                            {
                                currentMode = WRITEOPS.SendSPEED;
                                bufferString = string.Empty;
                                sport.Write(cmds[10]);
                            }
                            break;
                        case WRITEOPS.SendSPEED:
                            if (bufferString.Contains("OK:SPEED\r\n"))
                            {
                                currentMode = WRITEOPS.SendSPEEDEN;
                                bufferString = string.Empty;
                                sport.Write(cmds[11]);
                            }
                            break;
                        case WRITEOPS.SendSPEEDEN:
                            if (bufferString.Contains("OK:SPEEDEN\r\n"))
                            {
                                currentMode = WRITEOPS.SendBBCTRL;
                                bufferString = string.Empty;
                                sport.Write(cmds[12]);
                            }
                            break;
                        // MessageBox.Show blocks this event thread until the box is dismissed, and
                        // only then is the Write button re-enabled and the state reset to None.
                        case WRITEOPS.SendBBCTRL:
                            if (bufferString.Contains("OK:BBCTRL\r\n"))
                            {
                                MessageBox.Show("Configuration Complete", "Success");
                                myform.Invoke(myform.enableButtons, BUTTONS.Write);
                                currentOperation = OPERATIONS.None;
                                currentMode = WRITEOPS.None;
                                bufferString = string.Empty;
                            }
                            break;
                    }
                    break;
                case OPERATIONS.EraseConfiguration:
                    // The buffer is not cleared on success here; the next operation clears it
                    // before writing.
                    bufferString += received;
                    if (bufferString.Contains("OK:RESET\r\n"))
                    {
                        MessageBox.Show("Tracking unit settings cleared", "Success");
                        currentOperation = OPERATIONS.None;
                        myform.Invoke(myform.enableButtons, BUTTONS.Write);
                    }
                    break;
            }
            
        }

        /// <summary>
        /// The port must already be open. Commands are built first and the state is set before
        /// cmds[0] is written, so the first reply lands in the SendMODID step.
        /// </summary>
        public void writeConfiguration(Form1 myform,writeStruct ws)
        {
            this.myform = myform;
            cmds[0] = "AT$MODID?\r\n";
            cmds[1] = "AT$PDSR=" + ws.PDSR + "\r\n";
            cmds[2] = "AT$HOSTS=1,0," + ws.ServerName + "," + ws.ServerPort + "\r\n";
            cmds[3] = "AT$APN=" + ws.APN + "," + ws.GPRSUser + "," + ws.GPRSPass + "\r\n";
            cmds[4] = "AT$FORMAT=1\r\n";
            // Only the exact string "UDP" selects type 0; anything else gives 1.
            if (ws.Protocol.Equals("UDP"))
                cmds[5] = "AT$IPTYPE=0\r\n";
            else
                cmds[5] = "AT$IPTYPE=1\r\n";
            cmds[6] = "AT$HB=60\r\n";
            cmds[7] = "AT$RETRY=5,10\r\n";
            cmds[8] = "AT$GPRSEN=1\r\n";
            cmds[9] = "AT$SMSDST=" + ws.ContactNumber1 + "\r\n";
            // Both values are truncated toward zero: a limit of 100 gives 277 (100 / 0.36 = 277.7)
            // and 222 (80 / 0.36 = 222.2). A limit of 10 gives -27, which is clamped to 0.
            int limit = Convert.ToInt32(ws.SpeedLimit);
            int val = (int)(limit / 0.36);
            int buffer = (int)((limit - 20) / 0.36);
            if (buffer < 0) buffer = 0;
            cmds[10] = "AT$SPEED=" + Convert.ToString(val) + "," + Convert.ToString(buffer) + ",5\r\n";
            cmds[11] = "AT$SPEEDEN=1,2,0,0\r\n";
            cmds[12] = "AT$BBCTRL=1\r\n";
            
            currentOperation = OPERATIONS.WriteConfiguration;
            currentMode = WRITEOPS.SendMODID;
            bufferString = string.Empty;
            sport.Write(cmds[0]);
        }

        /// <summary>
        /// Sets EraseConfiguration before writing, so the handler watches for the reset
        /// acknowledgement.
        /// </summary>
        public void clearConfiguration(Form1 myform)
        {
            this.myform = myform;
            bufferString = string.Empty;
            currentOperation = OPERATIONS.EraseConfiguration;
            sport.Write("AT$RESET=0\r\n");
        }

        /// <summary>
        /// The text is sent as given, with no line ending added and no change of state.
        /// </summary>
        public void sendCommand(string customCommand)
        {
            sport.Write(customCommand);
        }
    }
}
