// Stand-in for System.IO.Ports.SerialPort and the GPS tracking unit on its line, built into the
// program in place of System.dll's SerialPort where the build is not on Windows: Mono's port never
// raises DataReceived and there is no unit here. The unit echoes each line that ends in "\r\n",
// then answers AT$MODID? with MODID=<IMEI> (TRACKER_IMEI, else a fixed default), AT$<NAME>=<values>
// with OK:<NAME>, anything else with ERROR; DataReceived comes on a thread-pool thread while the port
// is open. Close waits for a running DataReceived handler, as a real port does, and where that would
// hang it gives up after 5 s with a TimeoutException.
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace System.IO.Ports
{
    public class SerialPort
    {
        StringBuilder received = new StringBuilder();
        string line = string.Empty;
        object events = new object();

        public static string[] GetPortNames()
        {
            // Always this one name here, while the real GetPortNames lists the machine's ports.
            return new string[] { "COM1" };
        }

        public string PortName { get; set; }
        public int BaudRate { get; set; }
        public Parity Parity { get; set; }
        public int DataBits { get; set; }
        public StopBits StopBits { get; set; }
        public bool IsOpen { get; private set; }
        public event SerialDataReceivedEventHandler DataReceived;

        public void Open()
        {
            IsOpen = true;
        }

        public void Close()
        {
            if (!Monitor.TryEnter(events, 5000))
                throw new TimeoutException("A DataReceived handler still runs.");
            IsOpen = false;
            Monitor.Exit(events);
        }

        public string ReadExisting()
        {
            lock (received)
            {
                string data = received.ToString();
                received.Length = 0;
                return data;
            }
        }

        public void Write(string text)
        {
            if (!IsOpen)
                throw new InvalidOperationException("The port is closed.");
            line += text;
            int end;
            while ((end = line.IndexOf("\r\n")) >= 0)
            {
                string command = line.Substring(0, end);
                line = line.Substring(end + 2);
                lock (received)
                    received.Append(command + "\r\n" + reply(command) + "\r\n");
                ThreadPool.QueueUserWorkItem(delegate
                {
                    SerialDataReceivedEventHandler handler = DataReceived;
                    // Handlers get null event args here, while the real port passes a
                    // SerialDataReceivedEventArgs.
                    lock (events)
                        if (handler != null && IsOpen)
                            handler(this, null);
                });
            }
        }

        string reply(string command)
        {
            if (command == "AT$MODID?")
                return "MODID=" + (Environment.GetEnvironmentVariable("TRACKER_IMEI") ?? "490154203237518");
            Match m = Regex.Match(command, @"^AT\$(\w+)=");
            return m.Success ? "OK:" + m.Groups[1].Value : "ERROR";
        }
    }
}
