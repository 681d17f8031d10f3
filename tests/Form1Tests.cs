/*
 * Drives the real form through its buttons against a serial unit that answers MODID with the
 * TRACKER_IMEI value. xUnit builds a new instance per test, so each test starts from a fresh form
 * whose port is open and whose IMEI has arrived. waitFor pumps messages while polling, and any
 * window titled Success it meets is closed and recorded in successShown.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using WindowsFormsApplication1;
using Xunit;

public class Form1Tests
{
    Form1 form = new Form1();
    bool successShown;

    public Form1Tests()
    {
        // Set before Open so the unit's MODID reply carries 4711.
        Environment.SetEnvironmentVariable("TRACKER_IMEI", "4711");
        form.Show();
        click("openButton");
        waitFor(() => find<TextBox>("imeiTextBox").Text != "");
    }

    T find<T>(string name) where T : Control
    {
        // Searches nested controls; an unknown name throws IndexOutOfRangeException.
        return (T)form.Controls.Find(name, true)[0];
    }

    void click(string name)
    {
        find<Button>(name).PerformClick();
    }

    void waitFor(Func<bool> done)
    {
        // Polls for at most 5 s and returns silently on timeout, so callers assert afterwards.
        DateTime end = DateTime.Now.AddSeconds(5);
        while (!done() && DateTime.Now < end)
        {
            // DoEvents lets queued UI updates run on this thread while it polls.
            Application.DoEvents();
            Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Success");
            if (box != null)
            {
                successShown = true;
                // Close runs through Invoke on the thread that owns the box.
                box.Invoke((MethodInvoker)box.Close);
            }
            Thread.Sleep(10);
        }
    }

    string display()
    {
        // Dropping \r lets expected text use plain \n between echo and reply.
        return find<RichTextBox>("displayRichTextBox").Text.Replace("\r", "");
    }

    [Fact]
    public void openPortShowsPaddedIMEI()
    {
        // 4711 padded with eleven leading zeros to 15 digits.
        Assert.Equal("000000000004711", find<TextBox>("imeiTextBox").Text);
    }

    [Theory]
    [InlineData("TCP", 50, "AT$IPTYPE=1", "AT$SPEED=138,83,5")]
    [InlineData("UDP", 10, "AT$IPTYPE=0", "AT$SPEED=27,0,5")]
    public void writeConfigurationSendsEverySetting(string protocol, int limit, string ipType, string speed)
    {
        find<TextBox>("pdsrTextBox").Text = "1";
        find<TextBox>("serverNameTextBox").Text = "track.example.org";
        find<TextBox>("serverPortTextBox").Text = "5000";
        find<TextBox>("apnTextBox").Text = "internet";
        find<TextBox>("gprsUserTextBox").Text = "user";
        find<TextBox>("gprsPassTextBox").Text = "secret";
        find<TextBox>("contactNumberTextBox").Text = "+4912345";
        find<ComboBox>("protocolComboBox").Text = protocol;
        find<NumericUpDown>("speedLimitNumericUpDown").Value = limit;
        click("writeButton");
        waitFor(() => find<Button>("writeButton").Enabled);
        // The BBCTRL entry also checks that its echo is directly followed by OK:BBCTRL.
        foreach (string command in new[] { "AT$PDSR=1", "AT$HOSTS=1,0,track.example.org,5000", "AT$APN=internet,user,secret",
            ipType, "AT$SMSDST=+4912345", speed, "AT$BBCTRL=1\nOK:BBCTRL" })
            Assert.Contains(command, display());
        Assert.True(successShown);
    }

    [Fact]
    public void clearConfigurationResetsUnit()
    {
        click("clearButton");
        // Checked before waiting, since the click handler disables writeButton synchronously.
        Assert.False(find<Button>("writeButton").Enabled);
        waitFor(() => find<Button>("writeButton").Enabled);
        Assert.Contains("AT$RESET=0", display());
        Assert.True(successShown);
    }

    [Fact]
    public void sendCommandShowsReply()
    {
        find<RichTextBox>("displayRichTextBox").Clear();
        find<TextBox>("commandTextBox").Text = "AT$MODID?";
        click("sendButton");
        waitFor(() => display().Contains("MODID=4711"));
        Assert.Contains("AT$MODID?\nMODID=4711", display());
    }

    [Fact]
    public void closePortEmptiesIMEI()
    {
        find<RichTextBox>("displayRichTextBox").Clear();
        find<TextBox>("commandTextBox").Text = "AT$MODID?";
        click("sendButton");
        // Gives the reply time to be queued before the port closes.
        Thread.Sleep(300);
        click("closeButton");
        Assert.Equal("", find<TextBox>("imeiTextBox").Text);
        // The reply to the command sent before Close is still expected in the display.
        waitFor(() => display().Contains("MODID=4711"));
        Assert.Contains("AT$MODID?\nMODID=4711", display());
    }
}
