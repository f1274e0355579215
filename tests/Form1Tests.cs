/*
 * Drives Form1 through xUnit against the stubs instrument on COM1, whose records the static
 * constructor points at records.txt beside the test binaries. Each test gets a fresh, shown Form1,
 * presses its buttons with PerformClick and polls with WaitFor, which pumps window messages so the
 * form's queued work runs on this thread. Instrument state is process-wide: only one port may hold
 * COM1, and clearing empties the records. So tests run serially in written order, and Dispose ends
 * each one before the next. Modal dialogs are answered by a shell thread running xdotool while the
 * click blocks the test thread.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Stubs;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DRAVIREN.Tests
{
    /// <summary>
    /// Runs the tests in the order they are written: the instrument is one per process, and the
    /// clear test empties it for the tests after it.
    /// </summary>
    public class WrittenOrder : ITestCaseOrderer
    {
        public IEnumerable<TTestCase> OrderTestCases<TTestCase>(IEnumerable<TTestCase> testCases) where TTestCase : ITestCase
        {
            // Sorts by each test method's metadata token; the cast assumes xUnit's
            // reflection-based discovery and throws InvalidCastException for any other ITestCase
            // source.
            return testCases.OrderBy(c => ((IReflectionMethodInfo)c.TestMethod.Method).MethodInfo.MetadataToken);
        }
    }

    /// <summary>
    /// Form1 as the program shows it, joined to the stand-in instrument of stubs/ on COM1.
    /// </summary>
    [TestCaseOrderer("DRAVIREN.Tests.WrittenOrder", "Tests")]
    public class Form1Tests : IDisposable
    {
        static readonly string RecordsFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "records.txt");
        static readonly Encoding Gb2312 = Encoding.GetEncoding("gb2312");

        static Form1Tests()
        {
            // Must be set before anything touches Instrument, because its records list is filled
            // from this variable in a static field initializer and never read again.
            Environment.SetEnvironmentVariable("INSTRUMENT_RECORDS", RecordsFile);
        }

        readonly Form1 form = new Form1();

        public Form1Tests()
        {
            // The watchdog test ends with the cable pulled, and Dispose pulls it too, so each test
            // starts with the link restored.
            Instrument.CablePulled = false;
            // Showing creates the handles and makes the controls selectable; PerformClick does
            // nothing on a button that cannot be selected.
            form.Show();
        }

        public void Dispose()
        {
            // Replies already on their way reach the form before it closes its port.
            Instrument.CablePulled = true;
            Pump(100);
            // The next test's form can open COM1 only after this form's port is closed, since
            // Instrument.Plug refuses a second holder.
            form.Dispose();
        }

        T Get<T>(string name) where T : Control => (T)form.Controls.Find(name, true)[0];
        string Text(string name) => Get<Control>(name).Text;
        void Click(string name) => Get<Button>(name).PerformClick();
        DataGridView Grid => Get<DataGridView>("dataGridView1");
        bool PortOpen
        {
            get
            {
                // serialPort1 is private, so it is read by reflection, and IsOpen is looked up on
                // the port's runtime type.
                object port = typeof(Form1).GetField("serialPort1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                return (bool)port.GetType().GetProperty("IsOpen").GetValue(port);
            }
        }

        /// <summary>
        /// Each pass checks the condition, runs queued window messages and sleeps 10 ms, so the
        /// 2000 ms default gives about 200 checks; on timeout it returns false rather than
        /// throwing, leaving the report to the caller's Assert.
        /// </summary>
        static bool WaitFor(Func<bool> condition, int milliseconds = 2000)
        {
            var clock = Stopwatch.StartNew();
            while (!condition())
            {
                if (clock.ElapsedMilliseconds > milliseconds) return false;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        static void Pump(int milliseconds) => WaitFor(() => false, milliseconds);

        void Connect()
        {
            Click("ConnectButton");
            // A non-empty TestRecordInfo is taken as the sign that the 0x16 header reply to 联机 has
            // been handled.
            Assert.True(WaitFor(() => Text("TestRecordInfo") != ""), "no header after 联机");
        }

        void ReadRecords(int expectedRows)
        {
            Click("TestRecordGetButton");
            Assert.True(WaitFor(() => Grid.Rows.Count == expectedRows));
        }

        static byte[] Frame(byte command, params byte[] payload)
        {
            // The length byte counts the whole frame (start byte, itself, command, payload and
            // check byte), so Frame(0x01) is ff 04 01 plus its CRC; a payload over 251 bytes would
            // overflow it.
            var frame = new List<byte> { 0xff, (byte)(payload.Length + 4), command };
            frame.AddRange(payload);
            frame.Add(CRC_8.CRC8(frame.ToArray(), frame.Count));
            return frame.ToArray();
        }

        static byte[] RecordFrame(byte faultSide)
        {
            // 44 bytes in the instrument's record layout: ID 9 as a little-endian UInt16 in bytes
            // 0 and 1, flag 0 in byte 2, the fault side in byte 3, then ten floats of 0.0.
            byte[] record = new byte[44];
            record[0] = 9;
            record[3] = faultSide;
            return Frame(0x10, record);
        }

        [Fact]
        public void StartListsThePortThatOpens()
        {
            var ports = Get<ComboBox>("comports");
            Assert.Equal("架空线路接地故障巡查仪", form.Text);
            Assert.Equal(new object[] { "COM1" }, ports.Items.Cast<object>());
            Assert.Equal("COM1", ports.SelectedItem);
            Assert.Equal("未连接", Text("AlarmInfo"));
            Assert.Equal("联机", Text("ConnectButton"));
        }

        [Fact]
        public void ConnectShowsTheHeaderAndKeepsTheLink()
        {
            Get<ComboBox>("comports").SelectedIndex = -1;
            Click("ConnectButton");
            Pump(300);
            Assert.Equal("联机", Text("ConnectButton"));
            Assert.False(PortOpen);

            Get<ComboBox>("comports").SelectedIndex = 0;
            // Another program has taken the port since the list was built.
            Type portType = typeof(Instrument).Assembly.GetType("System.IO.Ports.SerialPort");
            // A second SerialPort of the stubs type opens COM1 first, so the form's Open meets
            // Plug's UnauthorizedAccessException and shows an error that Press("OK") answers;
            // leaving the using block frees COM1.
            using (var otherProgram = (IDisposable)Activator.CreateInstance(portType, "COM1"))
            {
                portType.GetMethod("Open").Invoke(otherProgram, null);
                ClickAnswering("ConnectButton", Press("OK"));
                Assert.Equal("联机", Text("ConnectButton"));
                Assert.False(PortOpen);
            }
            Connect();
            Assert.Equal("已联机", Text("AlarmInfo"));
            Assert.Equal("断开", Text("ConnectButton"));
            Assert.True(Get<Button>("TestRecordGetButton").Enabled);
            Assert.True(Get<Button>("TestRecordClrButton").Enabled);
            // records.txt holds three records, so the header gives used 3, remaining 1000 - 3 =
            // 997 and capacity 1000.
            Assert.Equal("已用:3, 剩余:997,容量:1000", Text("TestRecordInfo"));
            // Waits longer than the watchdog's 3500 ms, so the link must stay up while the
            // instrument still answers.
            Pump(5000);
            Assert.Equal("已联机", Text("AlarmInfo"));
            Assert.True(PortOpen);
        }

        [Fact]
        public void WatchdogDropsTheLinkWhenTheInstrumentStopsAnswering()
        {
            Connect();
            Instrument.CablePulled = true;
            Assert.True(WaitFor(() => Text("AlarmInfo") == "未联机", 5000));
            Assert.Equal("联机", Text("ConnectButton"));
            Assert.False(Get<Button>("TestRecordGetButton").Enabled);
            Assert.False(PortOpen);

            // A reply that comes while the watchdog is closing the port.
            Instrument.CablePulled = false;
            Connect();
            Instrument.CablePulled = true;
            // The watchdog fires 3500 ms after this reply and then sleeps for 600 ms; the next
            // reply comes in the middle of that.
            SendPulled(Frame(0x01));
            // 3800 ms lands 300 ms into the 600 ms sleep, which spans 3500 to 4100 ms after the
            // first reply.
            new Thread(() => { Thread.Sleep(3800); SendPulled(Frame(0x01)); }).Start();
            // A deadlock holds this thread in Close; the interrupt turns it into a failure.
            Thread ui = Thread.CurrentThread;
            var answered = new ManualResetEvent(false);
            // 10000 ms exceeds the 8000 ms wait plus the 300 ms pump, so only a thread stuck
            // longer than that is interrupted.
            new Thread(() => { if (!answered.WaitOne(10000)) ui.Interrupt(); }).Start();
            try
            {
                Assert.True(WaitFor(() => !PortOpen, 8000));
                Pump(300);
            }
            finally
            {
                // Set in finally, so the timer thread never interrupts this thread later, where it
                // would break an unrelated wait.
                answered.Set();
            }
            Assert.Equal("联机", Text("ConnectButton"));
            Assert.Equal("未联机", Text("AlarmInfo"));
        }

        /// <summary>
        /// A frame from the instrument while its cable is otherwise pulled.
        /// </summary>
        static void SendPulled(byte[] frame)
        {
            Instrument.CablePulled = false;
            Instrument.Send(frame);
            Instrument.CablePulled = true;
        }

        [Fact]
        public void ReadFillsARowPerRecord()
        {
            Connect();
            ReadRecords(3);
            // Expected values come from records.txt split on single spaces, so that file needs
            // exactly one space between values, although the instrument accepts any white space.
            string[] lines = File.ReadAllLines(RecordsFile);
            string[] ranges = { "3000", "8000", "8000" };
            string[] sides = { "无", "黄色侧", "两侧" };
            for (int row = 0; row < 3; row++)
            {
                string[] values = lines[row].Split(' ');
                var cells = Grid.Rows[row].Cells;
                // Assert.Equal compares boxed values here, so the ID cell must hold a ushort, the
                // range and side cells strings, and the value cells decimals.
                Assert.Equal(ushort.Parse(values[0]), cells[0].Value);
                Assert.Equal(ranges[row], cells[1].Value);
                Assert.Equal(sides[row], cells[2].Value);
                for (int k = 3; k < 13; k++)
                    Assert.Equal(decimal.Parse(values[k], CultureInfo.InvariantCulture), cells[k].Value);
            }
        }

        [Fact]
        public void ExportWritesTheGridAsGb2312TabSeparatedText()
        {
            string path = Path.Combine(Path.GetTempPath(), "DRAVIREN-export.xls");
            string header = string.Join("\t", Grid.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
            Export(path);
            Assert.Equal(new[] { header }, File.ReadAllLines(path, Gb2312));

            Connect();
            ReadRecords(3);
            Export(path);
            // Each expected line joins the cells' Values with tabs through ToString, so decimals
            // take the current culture's format.
            var rows = Grid.Rows.Cast<DataGridViewRow>().Select(r => string.Join("\t", r.Cells.Cast<DataGridViewCell>().Select(c => c.Value)));
            Assert.Equal(new[] { header }.Concat(rows), File.ReadAllLines(path, Gb2312));

            // Another program holds the file.
            using (var otherProgram = File.Open(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                // OK to overwriting it, then OK to the error.
                ClickAnswering("TestRecordExportButton", TypePath(path), "xdotool key Return", Press("OK"));
            // Press keeps clicking OK until none has shown for 3 s, so its one step answers both
            // the overwrite question and the error; the progress bar must then be hidden.
            Assert.False(Get<ProgressBar>("ExportProgressBar").Visible);
        }

        /// <summary>
        /// Clicks 导出记录 while the user types the path into the real save dialog and answers No
        /// to opening the file.
        /// </summary>
        void Export(string path)
        {
            // With the file gone, the save dialog asks no overwrite question; File.Delete on a
            // missing file does not throw.
            File.Delete(path);
            ClickAnswering("TestRecordExportButton", TypePath(path), "xdotool key Return", Press("No"));
        }

        // Mono drops input that comes while a dialog is still coming up, and may make a dialog's
        // windows anew then; each control's X window is named by its text. So a button is clicked
        // until no window of its name has been up for 3 s, and the path is typed again until the
        // file name box shows it.
        static string Press(string button) =>
            "xdotool search --sync --onlyvisible --name '^" + button + "$' > /dev/null; gone=0\n" +
            "while [ $gone -lt 3 ]; do w=$(xdotool search --onlyvisible --name '^" + button + "$' | head -n 1)\n" +
            "if [ -n \"$w\" ]; then xdotool mousemove --window $w 5 5 click 1; gone=0; else gone=$((gone + 1)); fi; sleep 1; done";

        /// <summary>
        /// End then shift+Home selects the text in the file name box, so typing replaces it; the
        /// loop ends once a visible window is named by the path.
        /// </summary>
        static string TypePath(string path) =>
            "until xdotool search --onlyvisible --name '^" + path + "$' > /dev/null; do xdotool search --sync --onlyvisible " +
            "--name 'Export Excel File' windowfocus --sync sleep 0.5 key End shift+Home type --delay 20 '" + path + "'; sleep 1; done";

        /// <summary>
        /// Clicks a button while a user, a shell running xdotool steps, answers the dialogs it opens.
        /// </summary>
        void ClickAnswering(string name, params string[] steps)
        {
            // The steps run on their own thread because Click blocks this one while the modal
            // dialogs are up; sh reads them from stdin until it closes and is killed after 60 s.
            var user = new Thread(() =>
            {
                using (var shell = Process.Start(new ProcessStartInfo("sh") { UseShellExecute = false, RedirectStandardInput = true }))
                {
                    shell.StandardInput.WriteLine(string.Join("\n", steps));
                    shell.StandardInput.Close();
                    if (!shell.WaitForExit(60000)) shell.Kill();
                }
            });
            user.Start();
            Click(name);
            user.Join();
        }

        [Fact]
        public void SetOriginSendsItsCommandWhileThePortIsOpen()
        {
            var printed = new StringWriter();
            TextWriter console = Console.Out;
            // The instrument prints a line for each frame it accepts, so the captured output shows
            // what the form sent.
            Console.SetOut(printed);
            try
            {
                Click("SetOrgButton");
                // Command bytes print as two hex digits, so 0x17 shows as 17; before 联机, no such
                // frame may reach the instrument.
                Assert.DoesNotContain("command 17", printed.ToString());
                Connect();
                Click("SetOrgButton");
                Assert.Contains("command 17, payload D3 3D", printed.ToString());
            }
            finally
            {
                Console.SetOut(console);
            }
        }

        [Fact]
        public void ReceiveRulesTakeOnlyWholeCheckedFrames()
        {
            Connect();
            string header = Text("TestRecordInfo");
            byte[] broken = RecordFrame(1);
            // Flipping the low bit of the check byte makes the frame fail its CRC, so it must add
            // no row.
            broken[broken.Length - 1] ^= 0x01;
            Instrument.Send(broken);
            Pump(300);
            Assert.Equal(0, Grid.Rows.Count);

            // Two stray bytes come before a valid frame, and the form must still find the frame
            // and take it; fault side 4 leaves DBNull in the side cell.
            Instrument.Send(new byte[] { 0x12, 0x34 }.Concat(RecordFrame(4)).ToArray());
            Assert.True(WaitFor(() => Grid.Rows.Count == 1));
            Assert.Equal(DBNull.Value, Grid.Rows[0].Cells[2].Value);

            // A header whose first payload byte is 2 rather than the instrument's 1, with used 9,
            // must leave TestRecordInfo unchanged.
            Instrument.Send(Frame(0x16, 2, 0, 0, 0, 0, 9, 0, 0, 0, 0, 0));
            // Two record frames in one delivery must both be parsed, for 3 rows in all.
            Instrument.Send(RecordFrame(2).Concat(RecordFrame(3)).ToArray());
            Assert.True(WaitFor(() => Grid.Rows.Count == 3));
            Assert.Equal(header, Text("TestRecordInfo"));
        }

        [Fact]
        public void CrcIsCrc8Maxim()
        {
            // The ASCII digits 1 to 9 give 0xA1, the usual CRC-8/MAXIM check value.
            Assert.Equal(0xA1, CRC_8.CRC8(Encoding.ASCII.GetBytes("123456789"), 9));
            Assert.Equal(0xA6, CRC_8.CRC8(new byte[] { 0xff, 0x05, 0x01, 0x02 }, 4));
        }

        [Fact]
        public void DisconnectClosesThePortAndConnectsAgain()
        {
            Connect();
            Click("ConnectButton");
            Assert.True(WaitFor(() => Text("ConnectButton") == "联机"));
            Assert.Equal("未联机", Text("AlarmInfo"));
            Assert.False(Get<Button>("TestRecordGetButton").Enabled);
            Assert.False(Get<Button>("TestRecordClrButton").Enabled);
            Assert.False(PortOpen);
            Click("ConnectButton");
            Assert.True(WaitFor(() => Text("AlarmInfo") == "已联机"));
        }

        [Fact]
        public void ClearEmptiesTheGridAndTheInstrument()
        {
            Connect();
            ReadRecords(3);
            // Clearing sends 0x11, which the instrument answers with no frame, so the grid and the
            // counters are checked at once, without waiting.
            Click("TestRecordClrButton");
            Assert.Equal(0, Grid.Rows.Count);
            Assert.Equal("已用:0, 剩余:1000,容量:1000", Text("TestRecordInfo"));
            Click("TestRecordGetButton");
            Pump(500);
            // An empty read adds nothing to wait for, so a fixed 500 ms pump stands in for
            // WaitFor.
            Assert.Equal(0, Grid.Rows.Count);
        }
    }
}
