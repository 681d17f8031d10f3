using System.Drawing;
using System.Windows.Forms;

namespace WindowsFormsApplication1
{
    partial class Form1
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.portLabel = new Label { Name = "portLabel", Text = "Port", Location = new Point(12, 15), AutoSize = true };
            this.portComboBox = new ComboBox { Name = "portComboBox", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(120, 12), Size = new Size(150, 21) };
            this.baudLabel = new Label { Name = "baudLabel", Text = "Baud rate", Location = new Point(12, 42), AutoSize = true };
            this.baudComboBox = new ComboBox { Name = "baudComboBox", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(120, 39), Size = new Size(150, 21) };
            this.openButton = new Button { Name = "openButton", Text = "Open", Location = new Point(120, 66), Size = new Size(72, 23) };
            this.closeButton = new Button { Name = "closeButton", Text = "Close", Location = new Point(198, 66), Size = new Size(72, 23) };
            this.imeiLabel = new Label { Name = "imeiLabel", Text = "IMEI", Location = new Point(12, 98), AutoSize = true };
            this.imeiTextBox = new TextBox { Name = "imeiTextBox", ReadOnly = true, Location = new Point(120, 95), Size = new Size(150, 20) };
            this.pdsrLabel = new Label { Name = "pdsrLabel", Text = "PDSR", Location = new Point(12, 125), AutoSize = true };
            this.pdsrTextBox = new TextBox { Name = "pdsrTextBox", Location = new Point(120, 122), Size = new Size(150, 20) };
            this.serverNameLabel = new Label { Name = "serverNameLabel", Text = "Server name", Location = new Point(12, 152), AutoSize = true };
            this.serverNameTextBox = new TextBox { Name = "serverNameTextBox", Location = new Point(120, 149), Size = new Size(150, 20) };
            this.serverPortLabel = new Label { Name = "serverPortLabel", Text = "Server port", Location = new Point(12, 179), AutoSize = true };
            this.serverPortTextBox = new TextBox { Name = "serverPortTextBox", Location = new Point(120, 176), Size = new Size(150, 20) };
            this.apnLabel = new Label { Name = "apnLabel", Text = "APN", Location = new Point(12, 206), AutoSize = true };
            this.apnTextBox = new TextBox { Name = "apnTextBox", Location = new Point(120, 203), Size = new Size(150, 20) };
            this.gprsUserLabel = new Label { Name = "gprsUserLabel", Text = "GPRS user", Location = new Point(12, 233), AutoSize = true };
            this.gprsUserTextBox = new TextBox { Name = "gprsUserTextBox", Location = new Point(120, 230), Size = new Size(150, 20) };
            this.gprsPassLabel = new Label { Name = "gprsPassLabel", Text = "GPRS password", Location = new Point(12, 260), AutoSize = true };
            this.gprsPassTextBox = new TextBox { Name = "gprsPassTextBox", Location = new Point(120, 257), Size = new Size(150, 20) };
            this.protocolLabel = new Label { Name = "protocolLabel", Text = "Protocol", Location = new Point(12, 287), AutoSize = true };
            this.protocolComboBox = new ComboBox { Name = "protocolComboBox", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(120, 284), Size = new Size(150, 21) };
            this.protocolComboBox.Items.AddRange(new object[] { "UDP", "TCP" });
            this.contactNumberLabel = new Label { Name = "contactNumberLabel", Text = "Contact number", Location = new Point(12, 314), AutoSize = true };
            this.contactNumberTextBox = new TextBox { Name = "contactNumberTextBox", Location = new Point(120, 311), Size = new Size(150, 20) };
            this.speedLimitLabel = new Label { Name = "speedLimitLabel", Text = "Speed limit (km/h)", Location = new Point(12, 341), AutoSize = true };
            this.speedLimitNumericUpDown = new NumericUpDown { Name = "speedLimitNumericUpDown", Maximum = 250, Location = new Point(120, 338), Size = new Size(150, 20) };
            this.writeButton = new Button { Name = "writeButton", Text = "Write", Location = new Point(120, 367), Size = new Size(72, 23) };
            this.clearButton = new Button { Name = "clearButton", Text = "Clear", Location = new Point(198, 367), Size = new Size(72, 23) };
            this.commandTextBox = new TextBox { Name = "commandTextBox", Location = new Point(290, 12), Size = new Size(210, 20) };
            this.sendButton = new Button { Name = "sendButton", Text = "Send", Location = new Point(506, 10), Size = new Size(72, 23) };
            this.displayRichTextBox = new RichTextBox { Name = "displayRichTextBox", Location = new Point(290, 41), Size = new Size(288, 349) };
            this.openButton.Click += this.openButton_Click;
            this.closeButton.Click += this.closeButton_Click;
            this.writeButton.Click += this.writeButton_Click;
            this.clearButton.Click += this.clearButton_Click;
            this.sendButton.Click += this.sendButton_Click;
            // 
            // Form1
            // 
            this.ClientSize = new Size(590, 402);
            this.Controls.AddRange(new Control[] {
                this.portLabel, this.portComboBox, this.baudLabel, this.baudComboBox, this.openButton, this.closeButton,
                this.imeiLabel, this.imeiTextBox, this.pdsrLabel, this.pdsrTextBox, this.serverNameLabel, this.serverNameTextBox,
                this.serverPortLabel, this.serverPortTextBox, this.apnLabel, this.apnTextBox, this.gprsUserLabel, this.gprsUserTextBox,
                this.gprsPassLabel, this.gprsPassTextBox, this.protocolLabel, this.protocolComboBox, this.contactNumberLabel,
                this.contactNumberTextBox, this.speedLimitLabel, this.speedLimitNumericUpDown, this.writeButton, this.clearButton,
                this.commandTextBox, this.sendButton, this.displayRichTextBox });
            this.Name = "Form1";
            this.Text = "Tracking unit configuration";
        }

        #endregion

        private Label portLabel, baudLabel, imeiLabel, pdsrLabel, serverNameLabel, serverPortLabel, apnLabel;
        private Label gprsUserLabel, gprsPassLabel, protocolLabel, contactNumberLabel, speedLimitLabel;
        private ComboBox portComboBox, baudComboBox, protocolComboBox;
        private Button openButton, closeButton, writeButton, clearButton, sendButton;
        private TextBox imeiTextBox, pdsrTextBox, serverNameTextBox, serverPortTextBox, apnTextBox;
        private TextBox gprsUserTextBox, gprsPassTextBox, contactNumberTextBox, commandTextBox;
        private NumericUpDown speedLimitNumericUpDown;
        private RichTextBox displayRichTextBox;
    }
}
