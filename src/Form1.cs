/*
 * Connects to a measuring device over a serial port, then reads, clears and exports its stored
 * test records. The operator picks one of the ports that opened at load. Outgoing frames start
 * with 0xff, carry their total length in byte 1 and a command code in byte 2, and end with
 * CRC_8.CRC8 of the bytes before them; an incoming frame is accepted only when CRC_8.CRC8 over all
 * its bytes returns 0. serialPort1_DataReceived runs off the UI thread and rebuilds frames byte by
 * byte in Com_dataframe using bFilling, Com_fillidx and framelength, making every control and
 * DataSet change through Invoke or BeginInvoke. Record and head replies are decoded by copying
 * payload bytes into the two explicit-layout unions and reading their overlaid integer and float
 * fields. Three forms timers work around the link: ComRcvTimer drops stalled frames, ConnectTimer
 * resends the connect request every 2.5 s, and ConnChkTimer closes the port unless a connect,
 * record or head reply restarts it within 3.5 s.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO.Ports;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace DRAVIREN
{
    public partial class Form1 : Form
    {
       
        #region
        /// <summary>
        /// Overlays the 10 bytes at frame offsets 4..13 of a head reply: the byte fields are
        /// written one at a time, then each pair is read back as a UInt16 through the field that
        /// shares its offset. On little-endian hardware the lower-offset byte is the low byte, so
        /// m_Bytes4 = 0xE8 and m_Bytes5 = 0x03 give m_UsedCounter = 1000.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 10)]
        public struct RecHead16Bytes_union
        {


            [FieldOffset(0)]
            public byte m_Bytes0;

            [FieldOffset(1)]
            public byte m_Bytes1;

            /// <summary>
            /// Shares offsets 0 and 1 with m_Bytes0 and m_Bytes1, so setting those two bytes sets
            /// this value.
            /// </summary>
            [FieldOffset(0)]
            public UInt16 m_RecID;



            [FieldOffset(2)]
            public byte m_Bytes2;

            [FieldOffset(3)]
            public byte m_Bytes3;

            [FieldOffset(2)]
            public UInt16 m_NextRecID;

            [FieldOffset(4)]
            public byte m_Bytes4;

            [FieldOffset(5)]
            public byte m_Bytes5;

            [FieldOffset(4)]
            public UInt16 m_UsedCounter;

            [FieldOffset(6)]
            public byte m_Bytes6;

            [FieldOffset(7)]
            public byte m_Bytes7;

            [FieldOffset(6)]
            public UInt16 m_RemainCounter;

            [FieldOffset(8)]
            public byte m_Bytes8;

            [FieldOffset(9)]
            public byte m_Bytes9;

            [FieldOffset(8)]
            public UInt16 m_TotalCounter;

        }

        /// <summary>
        /// Overlays the 44-byte payload of a record reply. It holds a UInt16 record number at
        /// offset 0, single-byte codes at offsets 2 and 3, and ten 4-byte floats from offset 4 to
        /// 43. The bytes are filled individually and the floats are then read back as IEEE 754
        /// singles in the machine's byte order.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 16)]
        public struct TestRecord44Bytes_union
        {
            [FieldOffset(0)]
            public byte m_Bytes0;

            [FieldOffset(1)]
            public byte m_Bytes1;

            [FieldOffset(0)]
            public UInt16 m_RecID;

            [FieldOffset(2)]
            public byte m_Bytes2;

            /// <summary>
            /// Same storage as m_Bytes2; 0 and nonzero are the only cases the row builder tells
            /// apart.
            /// </summary>
            [FieldOffset(2)]
            public byte m_voltageFlag;

            [FieldOffset(3)]
            public byte m_Bytes3;

            /// <summary>
            /// Same storage as m_Bytes3; the row builder maps 0 to 3 onto fault-side text.
            /// </summary>
            [FieldOffset(3)]
            public byte m_TC;

            [FieldOffset(4)]
            public byte m_Bytes4;

            [FieldOffset(5)]
            public byte m_Bytes5;

            [FieldOffset(6)]
            public byte m_Bytes6;

            [FieldOffset(7)]
            public byte m_Bytes7;

            /// <summary>
            /// Built from m_Bytes4..m_Bytes7; every later float field works the same way on its own
            /// four bytes.
            /// </summary>
            [FieldOffset(4)]
            public float m_left_v;





            [FieldOffset(8)]
            public byte m_Bytes8;

            [FieldOffset(9)]
            public byte m_Bytes9;

            [FieldOffset(10)]
            public byte m_Bytes10;

            [FieldOffset(11)]
            public byte m_Bytes11;

            [FieldOffset(8)]
            public float m_left_I_R;

            [FieldOffset(12)]
            public byte m_Bytes12;

            [FieldOffset(13)]
            public byte m_Bytes13;

            [FieldOffset(14)]
            public byte m_Bytes14;

            [FieldOffset(15)]
            public byte m_Bytes15;

            [FieldOffset(12)]
            public float m_left_I_X;

            [FieldOffset(16)]
            public byte m_Bytes16;

            [FieldOffset(17)]
            public byte m_Bytes17;

            [FieldOffset(18)]
            public byte m_Bytes18;

            [FieldOffset(19)]
            public byte m_Bytes19;

            [FieldOffset(16)]
            public float m_left_Z_R;

            [FieldOffset(20)]
            public byte m_Bytes20;

            [FieldOffset(21)]
            public byte m_Bytes21;

            [FieldOffset(22)]
            public byte m_Bytes22;

            [FieldOffset(23)]
            public byte m_Bytes23;

            [FieldOffset(20)]
            public float m_left_Z_X;



            [FieldOffset(24)]
            public byte m_Bytes24;

            [FieldOffset(25)]
            public byte m_Bytes25;

            [FieldOffset(26)]
            public byte m_Bytes26;

            [FieldOffset(27)]
            public byte m_Bytes27;

            [FieldOffset(24)]
            public float m_right_V;

            [FieldOffset(28)]
            public byte m_Bytes28;

            [FieldOffset(29)]
            public byte m_Bytes29;

            [FieldOffset(30)]
            public byte m_Bytes30;

            [FieldOffset(31)]
            public byte m_Bytes31;

            [FieldOffset(28)]
            public float m_right_I_R;

            [FieldOffset(32)]
            public byte m_Bytes32;

            [FieldOffset(33)]
            public byte m_Bytes33;

            [FieldOffset(34)]
            public byte m_Bytes34;

            [FieldOffset(35)]
            public byte m_Bytes35;

            [FieldOffset(32)]
            public float m_right_I_X;


            [FieldOffset(36)]
            public byte m_Bytes36;

            [FieldOffset(37)]
            public byte m_Bytes37;

            [FieldOffset(38)]
            public byte m_Bytes38;

            [FieldOffset(39)]
            public byte m_Bytes39;

            [FieldOffset(36)]
            public float m_right_Z_R;



            [FieldOffset(40)]
            public byte m_Bytes40;

            [FieldOffset(41)]
            public byte m_Bytes41;

            [FieldOffset(42)]
            public byte m_Bytes42;

            [FieldOffset(43)]
            public byte m_Bytes43;

            [FieldOffset(40)]
            public float m_right_Z_X;



        }
        #endregion

        /// <summary>
        /// Parser state shared by serialPort1_DataReceived on the serial thread and
        /// ComRcvTimer_Tick on the UI thread. It is true from a 0xff start byte until the frame
        /// completes, an exception occurs or the stall timer fires.
        /// </summary>
        public bool bFilling=false;
        /// <summary>
        /// Number of bytes stored for the current frame, and also the next write index. It wraps to
        /// 0 once it passes 128, so the highest index ever written is 128.
        /// </summary>
        public Int16 Com_fillidx = 0;
        /// <summary>
        /// Total frame length copied from byte 1; it is 0 until the second byte arrives. A frame
        /// completes only when this equals Com_fillidx, so a length byte above 129 cannot complete
        /// before the index wraps.
        /// </summary>
        public Int16 framelength=0;
        /// <summary>
        /// Reports whether IsPortOpen found at least one port that could be opened at load.
        /// </summary>
        public bool HavePort1 { get => HavePort; set => HavePort = value; }

        /// <summary>
        /// Filled only by the 0x16 head reply handler.
        /// </summary>
        private RecHead16Bytes_union theRecHeadUnion;
        /// <summary>
        /// Filled on the serial thread and read inside the Invoke that follows. Invoke waits for
        /// the UI thread to finish, so the next record frame cannot overwrite the union before its
        /// row is built.
        /// </summary>
        private TestRecord44Bytes_union the_TestRecordUnion;



        /// <summary>
        /// Set only from a head reply whose byte 3 is 1.
        /// </summary>
        public UInt16 TestRecord_UsedCounter;
        public UInt16 TestRecord_RemainCounter ;
        public UInt16 TestRecord_TotalCounter ;
        /// <summary>
        /// Holds one incoming frame; the wrap at 128 keeps writes well inside its 1024 bytes.
        /// </summary>
        public byte [] Com_dataframe = new byte[1024];
        private bool HavePort ;
        public Form1()
        {
            // Builds the controls, the record DataSet and the timers; no port is opened here.
            InitializeComponent();
            
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            
              // Fills the port list once at load, so ports attached later do not appear in
              // comports.
              HavePort = IsPortOpen();

               
        }

        bool IsPortOpen()
        {
            // Probes every port name the system reports by opening and closing it, adding each one
            // that opens to comports and selecting the first. A port that throws on Open, for
            // example one held by another program, is left out. Returns true when at least one
            // port was added.
            bool HaveSP=false;
            string[] ports = System.IO.Ports.SerialPort.GetPortNames();//检测到已经连接到计算机的串口列表
            
            
            foreach (string port in ports)//遍历各个串口
            {
                try
                {
                    // The using block disposes each probe port even when Open throws.
                    using (SerialPort sPort = new SerialPort(port))//使用此串口
                    {

                        sPort.Open();//打开此串口
                        if (sPort.IsOpen)//如果此串口被成功打开了
                        {

                            comports.Items.Add(port);//就将它保存下来，添加到ComoboBox中以供选择   
                            sPort.Close();//关闭此串口
                            HaveSP = true;
                        }
                    }
                }
                catch (Exception e)
                {
                    //如果发生异常就表明此串口不是一个可以用的串口  
                }
            }
            // With no usable port nothing is selected, so ConnectButton_Click returns early on the
            // null SelectedItem.
            if (HaveSP) { comports.SelectedIndex = 0; }
            return HaveSP;
        }

        private void ConnectButton_Click(object sender, EventArgs e)
        {
            // The button caption decides the branch. Connecting opens the chosen port if needed,
            // sends the connect request and starts the resend and watchdog timers. Disconnecting
            // only sends the 0xf1 request and stops the resend timer; the caption and the port
            // change later, when the device replies 0xf1 or ConnChkTimer expires.
            if (ConnectButton.Text == "联机") // connect
            {
               if (serialPort1.IsOpen == false) { 
                            if (comports.SelectedItem == null) return;
                            // PortName can only be changed while the port is closed, which this
                            // branch ensures.
                            serialPort1.PortName = comports.SelectedItem.ToString();
                            try
                            {
                                serialPort1.Open();
                            }
                            catch (Exception ex)
                            {
                                // Another program may have taken the port since the list was built.
                                MessageBox.Show(ex.Message, "Hint", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }
                if (serialPort1.IsOpen == true)
                {
                    // 5-byte connect frame: start byte 0xff, total length 5, command 0x01, one
                    // data byte, and a CRC slot filled next.
                    byte[] btTmpSend = { 0xff, 0x05, 0x01, 0x02, 0x00 }; // connect
                    // CRC_8.CRC8 over the first 4 bytes goes into the fifth byte.
                    btTmpSend[4] = CRC_8.CRC8(btTmpSend, 4);
                    serialPort1.Write(btTmpSend, 0, 5);

                    // ConnectTimer repeats this same request every 2.5 s, and each 0x01 reply
                    // restarts the 3.5 s ConnChkTimer. The link therefore stays up only while
                    // replies keep coming.
                    ConnectTimer.Enabled = true;
                    ConnectTimer.Start();

                    ConnChkTimer.Enabled = true;
                    ConnChkTimer.Start();

                    // The next click tests this caption, so it switches to the disconnect branch
                    // here, before any reply arrives.
                    ConnectButton.Text = "断开";
                }
            }
            else
            {
                if (serialPort1.IsOpen == true)
                {
                    // 4-byte disconnect frame: start byte, length 4, command 0xf1, and CRC.
                    byte[] btTmpSend = { 0xff, 0x04, 0xf1, 0x00 }; //disconnect


                    // Stopping the resend timer first keeps a connect request from following the
                    // disconnect request.
                    ConnectTimer.Stop();
                    ConnectTimer.Enabled = false;

                    btTmpSend[3] = CRC_8.CRC8(btTmpSend, 3);
                    serialPort1.Write(btTmpSend, 0, 4);
                }

            }


        }

        /// <summary>
        /// SerialPort raises this event on a secondary thread, not the UI thread. It reads the
        /// bytes waiting at entry one at a time and feeds them to a resumable parser whose state
        /// lives in fields. A frame split across several events is therefore reassembled across
        /// calls.
        /// </summary>
        private void serialPort1_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // Snapshot of the count; bytes that arrive during the loop raise another DataReceived
            // event.
            int bytesReaded = serialPort1.BytesToRead;
            byte comdata = 0;

            try
            {
                
                for (int i = 0; i < bytesReaded; i++)
                {
                    // Stops reading once the port has been closed mid-loop, which the 0xf1 handler
                    // does.
                    if (serialPort1.IsOpen)
                    {
                        comdata = Convert.ToByte(serialPort1.ReadByte());
                        if (bFilling == false)
                        {


                            // While idle, every byte other than 0xff is dropped; this is how the
                            // parser resynchronises after noise.
                            Com_fillidx = 0;
                            if (comdata == 0xff)
                            {
                                bFilling = true;
                                Com_dataframe[Com_fillidx++] = comdata;
                                // ComRcvTimer drops a half-received frame whose remaining bytes
                                // never arrive. The designer sets no interval, so it ticks after
                                // the default 100 ms. A forms timer only ticks on the UI thread.
                                this.BeginInvoke(new EventHandler(delegate { ComRcvTimer.Enabled = true; }));
                            }
                        }
                        else
                        {
                            // Past 128 stored bytes the index wraps to 0 and the buffer is
                            // overwritten from the start while bFilling stays true.
                            if (Com_fillidx > 128)//数据接受长度，异常判断
                            {
                                Com_fillidx = 0;
                            }

                            Com_dataframe[Com_fillidx] = comdata;
                            Com_fillidx++;
                            if (Com_fillidx == 2)//如果已经接到长度
                            {
                                // Byte 1 counts every byte of the frame, the start byte and the
                                // CRC included. For ff 05 01 02 crc it is 5, so the frame ends
                                // when the fifth byte is stored and Com_fillidx reaches 5.
                                framelength = comdata;
                            }


                            if (framelength == Com_fillidx)
                            {

                                
                                // The frame is complete, so the stall timer is switched off
                                // asynchronously on the UI thread.
                                this.BeginInvoke(new EventHandler(delegate { ComRcvTimer.Enabled = false; }));
                                // A frame whose CRC_8.CRC8 over all framelength bytes is not 0 is
                                // dropped silently; the parser reset below still runs.
                                if (CRC_8.CRC8(Com_dataframe, framelength) == 0x0)
                                {


                                    // Byte 2 selects the handler. Codes other than 0x01, 0xf1,
                                    // 0x10 and 0x16 are ignored.
                                    int i_Cbyte = Com_dataframe[2];
                                    switch (i_Cbyte)
                                    {

                                        case 0x01://connect
                                            {
                                                // Invoke blocks the serial thread until the UI
                                                // thread has run this block.
                                                this.Invoke(new EventHandler(delegate
                                                {

                                                    
                                                    // Only the first connect reply after a disconnect
                                                    // requests the record head. Later replies to
                                                    // ConnectTimer's resends just restart the watchdog.
                                                    if (AlarmInfo.Text !="已联机")
                                                    {
                                                        SendGetHead();
                                                        AlarmInfo.Text = "已联机";
                                                    }
                                                    

                                                    // Stop followed by Start restarts the full 3.5 s
                                                    // countdown.
                                                    ConnChkTimer.Stop();
                                                    ConnChkTimer.Start();
                                                    TestRecordGetButton.Enabled = true;
                                                    TestRecordClrButton.Enabled = true;

                                                }
                                                   ));

                                            }
                                            break;

                                        case 0xf1://disconnect
                                            {

                                                // Waits for pending output to drain and drops unread
                                                // input before the controls are reset and the port
                                                // is closed.
                                                Thread.Sleep(100);
                                                while (serialPort1.BytesToWrite != 0) { }
                                                serialPort1.DiscardInBuffer();
                                                Thread.Sleep(100);

                                                this.Invoke(new EventHandler(delegate
                                                {


                                                    
                                                    ConnectButton.Text = "联机";
                                                    AlarmInfo.Text = "未联机";
                                                ConnChkTimer.Stop();
                                                    ConnChkTimer.Enabled = false;
                                                    TestRecordGetButton.Enabled = false;
                                                    TestRecordClrButton.Enabled = false;

                                                }
                                                    ));
                                                // After this close, the IsOpen check makes the outer
                                                // loop skip every remaining byte.
                                                serialPort1.Close();

                                            }
                                            break;
                                        case 0x10://GetTestRecord(历史记录）
                                            {

                                                // Each record frame restarts the watchdog, so a long
                                                // run of records keeps the link alive.
                                                this.Invoke(new EventHandler(delegate
                                                {



                                                    ConnChkTimer.Stop();
                                                    ConnChkTimer.Start();

                                                }
                                                 ));

                                                // Copies frame bytes 3..46 onto union bytes 0..43.
                                                // With 3 header bytes and 1 CRC byte, a full record
                                                // frame is 48 bytes long.
                                                the_TestRecordUnion.m_Bytes0 = Com_dataframe[3];
                                                the_TestRecordUnion.m_Bytes1 = Com_dataframe[4];
                                                the_TestRecordUnion.m_Bytes2 = Com_dataframe[5];
                                                the_TestRecordUnion.m_Bytes3 = Com_dataframe[6];
                                                the_TestRecordUnion.m_Bytes4 = Com_dataframe[7];
                                                the_TestRecordUnion.m_Bytes5 = Com_dataframe[8];
                                                the_TestRecordUnion.m_Bytes6 = Com_dataframe[9];
                                                the_TestRecordUnion.m_Bytes7 = Com_dataframe[10];
                                                the_TestRecordUnion.m_Bytes8 = Com_dataframe[11];
                                                the_TestRecordUnion.m_Bytes9 = Com_dataframe[12];
                                                the_TestRecordUnion.m_Bytes10 = Com_dataframe[13];
                                                the_TestRecordUnion.m_Bytes11 = Com_dataframe[14];
                                                the_TestRecordUnion.m_Bytes12 = Com_dataframe[15];
                                                the_TestRecordUnion.m_Bytes13 = Com_dataframe[16];
                                                the_TestRecordUnion.m_Bytes14 = Com_dataframe[17];
                                                the_TestRecordUnion.m_Bytes15 = Com_dataframe[18];
                                                the_TestRecordUnion.m_Bytes16 = Com_dataframe[19];
                                                the_TestRecordUnion.m_Bytes17 = Com_dataframe[20];
                                                the_TestRecordUnion.m_Bytes18 = Com_dataframe[21];
                                                the_TestRecordUnion.m_Bytes19 = Com_dataframe[22];
                                                the_TestRecordUnion.m_Bytes20 = Com_dataframe[23];
                                                the_TestRecordUnion.m_Bytes21 = Com_dataframe[24];
                                                the_TestRecordUnion.m_Bytes22 = Com_dataframe[25];
                                                the_TestRecordUnion.m_Bytes23 = Com_dataframe[26];
                                                the_TestRecordUnion.m_Bytes24 = Com_dataframe[27];
                                                the_TestRecordUnion.m_Bytes25 = Com_dataframe[28];
                                                the_TestRecordUnion.m_Bytes26 = Com_dataframe[29];
                                                the_TestRecordUnion.m_Bytes27 = Com_dataframe[30];
                                                the_TestRecordUnion.m_Bytes28 = Com_dataframe[31];
                                                the_TestRecordUnion.m_Bytes29 = Com_dataframe[32];
                                                the_TestRecordUnion.m_Bytes30 = Com_dataframe[33];
                                                the_TestRecordUnion.m_Bytes31 = Com_dataframe[34];
                                                the_TestRecordUnion.m_Bytes32 = Com_dataframe[35];
                                                the_TestRecordUnion.m_Bytes33 = Com_dataframe[36];
                                                the_TestRecordUnion.m_Bytes34 = Com_dataframe[37];
                                                the_TestRecordUnion.m_Bytes35 = Com_dataframe[38];
                                                the_TestRecordUnion.m_Bytes36 = Com_dataframe[39];
                                                the_TestRecordUnion.m_Bytes37 = Com_dataframe[40];
                                                the_TestRecordUnion.m_Bytes38 = Com_dataframe[41];
                                                the_TestRecordUnion.m_Bytes39 = Com_dataframe[42];
                                                the_TestRecordUnion.m_Bytes40 = Com_dataframe[43];
                                                the_TestRecordUnion.m_Bytes41 = Com_dataframe[44];
                                                the_TestRecordUnion.m_Bytes42 = Com_dataframe[45];
                                                the_TestRecordUnion.m_Bytes43 = Com_dataframe[46];

                                               // Builds and appends one row per record frame on the
                                               // UI thread; the DataGridView shows it through its
                                               // binding to dataSet1.
                                               this.Invoke((EventHandler )(delegate
                                                {

                                                    DataRow newRow = dataSet1.Tables["TestRecordTable"].NewRow();

                                                    // The UInt16 record number fills the ushort 序号
                                                    // column, which does not accept null.
                                                    newRow.SetField("序号", the_TestRecordUnion.m_RecID);
                                                    // Only a flag of 0 shows as 3000; any nonzero flag
                                                    // shows as 8000.
                                                    if (the_TestRecordUnion.m_voltageFlag == 0)
                                                    {
                                                        newRow.SetField("电压档位", "3000");
                                                    }
                                                    else
                                                    {
                                                        newRow.SetField("电压档位", "8000");
                                                    }
                                                

                                                // A code above 3 matches no branch and leaves 故障侧
                                                // null.
                                                if (the_TestRecordUnion.m_TC == 0)  //0无侧，1左侧，2右侧，3两侧
                                                {
                                                newRow.SetField("故障侧", "无");
                                                }
                                                else if (the_TestRecordUnion.m_TC == 1)
                                                {
                                                newRow.SetField("故障侧", "黄色侧");
                                                }
                                                else if (the_TestRecordUnion.m_TC == 2)
                                                {
                                                newRow.SetField("故障侧", "红色侧");
                                                }
                                                else if (the_TestRecordUnion.m_TC == 3)
                                                {
                                                newRow.SetField("故障侧", "两侧");
                                                }



                                                    // The left_* floats go into the 黄色侧 columns and the
                                                    // right_* floats into the 红色侧 columns; all ten
                                                    // columns are typed decimal.
                                                    newRow.SetField("黄色侧电压", the_TestRecordUnion.m_left_v);
                                                    newRow.SetField("黄色侧阻性电流", the_TestRecordUnion.m_left_I_R);
                                                    newRow.SetField("黄色侧电抗电流", the_TestRecordUnion.m_left_I_X);
                                                    newRow.SetField("黄色侧电阻", the_TestRecordUnion.m_left_Z_R);
                                                    newRow.SetField("黄色侧电抗", the_TestRecordUnion.m_left_Z_X);

                                                    newRow.SetField("红色侧电压", the_TestRecordUnion.m_right_V);
                                                    newRow.SetField("红色侧阻性电流", the_TestRecordUnion.m_right_I_R);
                                                    newRow.SetField("红色侧电抗电流", the_TestRecordUnion.m_right_I_X);
                                                    newRow.SetField("红色侧电阻", the_TestRecordUnion.m_right_Z_R);
                                                    newRow.SetField("红色侧电抗", the_TestRecordUnion.m_right_Z_X);


                                                    dataSet1.Tables["TestRecordTable"].Rows.Add(newRow);
                                                    // Rows.Add leaves the row in the Added state;
                                                    // AcceptChanges marks it Unchanged, so the table
                                                    // carries no pending edits.
                                                    newRow.AcceptChanges();
                                                }
                                                   ));

                                            }

                                            break;
                                        // Head reply: byte 3 selects a memory, and bytes 4..13
                                        // carry five UInt16 fields.
                                        case 0x16://Get Head
                                            {

                                                this.Invoke(new EventHandler(delegate
                                                {



                                                    ConnChkTimer.Stop();
                                                    ConnChkTimer.Start();

                                                }
                                                  ));


                                                // Frame bytes 4..13 fill the 10 union bytes, giving
                                                // m_RecID, m_NextRecID and the three counters as
                                                // two-byte pairs.
                                                theRecHeadUnion.m_Bytes0 = Com_dataframe[4];
                                                theRecHeadUnion.m_Bytes1 = Com_dataframe[5];
                                                theRecHeadUnion.m_Bytes2 = Com_dataframe[6];
                                                theRecHeadUnion.m_Bytes3 = Com_dataframe[7];
                                                theRecHeadUnion.m_Bytes4 = Com_dataframe[8];
                                                theRecHeadUnion.m_Bytes5 = Com_dataframe[9];
                                                theRecHeadUnion.m_Bytes6 = Com_dataframe[10];
                                                theRecHeadUnion.m_Bytes7 = Com_dataframe[11];
                                                theRecHeadUnion.m_Bytes8 = Com_dataframe[12];
                                                theRecHeadUnion.m_Bytes9 = Com_dataframe[13];

                                                byte memID = Com_dataframe[3];
                                                // Only memory id 1 updates the counters and the
                                                // label; a head for any other id is decoded and then
                                                // ignored.
                                                if (memID == 0x1)
                                                {

                                                    this.Invoke(new EventHandler(delegate
                                                    {

                                                        TestRecord_UsedCounter = theRecHeadUnion.m_UsedCounter;
                                                        TestRecord_RemainCounter = theRecHeadUnion.m_RemainCounter;
                                                        TestRecord_TotalCounter = theRecHeadUnion.m_TotalCounter;
                                                        // Example: counters of 12, 988 and 1000 display as
                                                        // 已用:12, 剩余:988,容量:1000.
                                                        TestRecordInfo.Text = "已用:" + theRecHeadUnion.m_UsedCounter + ", 剩余:" + theRecHeadUnion.m_RemainCounter + ",容量:" + theRecHeadUnion.m_TotalCounter;
                                                        // The table is emptied whenever a head for memory 1
                                                        // arrives, including the one requested right after
                                                        // connecting.
                                                        dataSet1.Tables["TestRecordTable"].Clear();

                                                    }

                                                     ));
                                                }

                                            }
                                            break;
                                    }


                                }

                                // Reset after every complete frame, valid or not, so the next 0xff
                                // starts a new frame.
                                Com_fillidx = 0;
                                framelength = 0;
                                bFilling = false;
                            }

                        }
                    }
                }
            }
            catch (Exception ee2)
            {
                // Any exception during parsing or handling discards the partial frame and returns
                // the parser to idle.
                Com_fillidx = 0;
                framelength = 0;
                bFilling = false;

            }
        }
        /// <summary>
        /// Requests the record head; the 0x16 reply refreshes the counters and clears the table.
        /// Does nothing if the port is closed.
        /// </summary>
        private void SendGetHead()
        {
            // Length-6 frame with two fixed data bytes and a CRC slot.
            byte[] btTmpSend = { 0xff, 0x06, 0x16, 0x55,0xaa,0x00};
                       

            if (serialPort1.IsOpen == false) return;

            
            btTmpSend[5] = CRC_8.CRC8(btTmpSend, 5);
            serialPort1.Write(btTmpSend, 0, 6);
            
        }

        /// <summary>
        /// Sends the 4-byte 0x10 request; each incoming 0x10 frame is then appended as one row.
        /// </summary>
        private void SendGetTestRecord()
        {
            byte[] btTmpSend = { 0xff, 0x04, 0x10,  0x00 };


            if (serialPort1.IsOpen == false) return;


            btTmpSend[3] = CRC_8.CRC8(btTmpSend, 3);
            serialPort1.Write(btTmpSend, 0, 4);

        }

        /// <summary>
        /// Sends the 0x11 clear request. It sets the label to 0 used, 1000 remaining and 1000
        /// capacity at once, without waiting for a reply or reading the stored counters.
        /// </summary>
        private void SendClearTestRecord()
        {
            byte[] btTmpSend = { 0xff, 0x06, 0x11, 0xde, 0x00,  0x00 }; // Clear Rec


            if (serialPort1.IsOpen == false) return;


            btTmpSend[5] = CRC_8.CRC8(btTmpSend, 5);
            serialPort1.Write(btTmpSend, 0, 6);            
            TestRecordInfo.Text = "已用:" + 0 + ", 剩余:" + 1000 + ",容量:" + 1000;

        }

        /// <summary>
        /// datatable导出到excel
        /// </summary>
        public void ExportDataToExcel(System.Data.DataTable Table,string FileName)
        {//保存文件对话框设置初始值；
            // Asks for a .xls path, then writes the table as tab-separated text in GB2312: first a
            // line of column names, then one line per row, with each value formatted by ToString.
            // The progress bar counts rows and is hidden again on every exit after the dialog was
            // confirmed.
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Title = "Export Excel File";
            saveFileDialog.Filter = "Microsoft Office Excel 工作簿(*.xls)|*.xls";
            saveFileDialog.FilterIndex = 1;
            saveFileDialog.AddExtension = true;
            saveFileDialog.RestoreDirectory = true;
            saveFileDialog.FileName = FileName;

            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {//保存文件的路径
                string strFileName = saveFileDialog.FileName;

                int rowCount = 0;
                int j;

                //定义进度条
                rowCount = Table.Rows.Count;
                // An empty table gives a Maximum of 0, and only the header line is written.
                ExportProgressBar.Maximum = rowCount;
                ExportProgressBar.Visible = true;

                j = 0;
                //获取要保存的文件流
                System.IO.Stream myStream;
                System.IO.StreamWriter sw;
                try
                {
                // OpenFile creates the chosen file, or overwrites it if it already exists.
                myStream = saveFileDialog.OpenFile();
                //获得写入器
                sw = new System.IO.StreamWriter(myStream, Encoding.GetEncoding("gb2312"));
                }
                catch (Exception e)
                {
                    // The file may be held by another program.
                    MessageBox.Show(e.Message, "Hint", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    ExportProgressBar.Visible = false;
                    return;
                }
                string str = "";
                try
                {

                    for (int i = 0; i < Table.Columns.Count; i++)
                    {
                        if (i > 0)
                        {
                            // Fields are joined with tabs and have no separator before the first
                            // one.
                            str += "\t";
                        }
                        str += Table.Columns[i].ColumnName;

                    }
                    sw.WriteLine(str);
                    //写内容
                    for (int i = 0; i < Table.Rows.Count; i++)
                    {
                        // j runs from 1 to rowCount, so the last row fills the bar to Maximum.
                        j++;
                        ExportProgressBar.Value = j;
                        // This also lets pending Invoke calls from the serial thread run in the
                        // middle of the export.
                        Application.DoEvents();//应用程序让Windows处理消息队列中的所有当前消息然后返回到当前代码继续执行。

                        string tempStr = "";
                        for (int k = 0; k < Table.Columns.Count; k++)
                        {
                            if (k > 0)
                            {
                                tempStr += "\t";
                            }
                            // DBNull cells, such as an unset 故障侧, become empty fields.
                            tempStr += Table.Rows[i][k].ToString();
                        }
                        sw.WriteLine(tempStr);
                    }
                    //清空缓冲区
                    sw.Close();
                    //关闭流
                    myStream.Close();
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message, "Hint", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    ExportProgressBar.Visible = false;
                    return;
                }
                finally
                {
                    // Runs after both the normal path and the error path; closing an already
                    // closed writer or stream does nothing.
                    sw.Close();
                    myStream.Close();
                    
                }

                //弹出信息对话框，询问导出成功是否打开文件
                if (MessageBox.Show("导出成功，现在就打开吗？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                {
                    System.Diagnostics.Process.Start(strFileName);
                }

                ExportProgressBar.Visible = false;

            }
            
        }


        /// <summary>
        /// Fires when a frame stalls after its 0xff. It clears the parser so the next 0xff starts
        /// fresh, and disables itself so it fires once per stall.
        /// </summary>
        private void ComRcvTimer_Tick(object sender, EventArgs e)
        {
            Com_fillidx = 0;
            framelength = 0;
            bFilling = false;
            ComRcvTimer.Enabled = false;
        }

        /// <summary>
        /// While enabled, resends the connect frame every 2.5 s; each 0x01 reply restarts
        /// ConnChkTimer.
        /// </summary>
        private void ConnectTimer_Tick(object sender, EventArgs e)
        {
            byte[] btTmpSend = { 0xff, 0x05, 0x01, 0x02, 0x00 }; // connect
            btTmpSend[4] = CRC_8.CRC8(btTmpSend, 4);
            serialPort1.Write(btTmpSend, 0, 5);
           
        }

        /// <summary>
        /// Reaching this tick means 3.5 s passed without a 0x01, 0x10 or 0x16 reply restarting the
        /// timer. It drains output, drops input, then closes the port and resets the controls.
        /// </summary>
        private void ConnChkTimer_Tick(object sender, EventArgs e)
        {
            // These sleeps and the drain wait block the UI thread for at least 600 ms.
            Thread.Sleep(300);
            while (serialPort1.BytesToWrite!=0) { }  
            serialPort1.DiscardInBuffer();
            Thread.Sleep(300);
            // Close waits for a DataReceived handler that may itself wait in Invoke for this
            // thread, so the port closes on another thread, and the UI resets after it.
            new Thread(delegate ()
            {
            serialPort1.Close();

            this.Invoke(new EventHandler(delegate
            {
                ConnectButton.Text = "联机";
                AlarmInfo.Text = "未联机";
                ConnChkTimer.Stop();
                ConnectTimer.Enabled=false;


            }
                ));
            }).Start();
            // Runs at once on the UI thread, before the background close finishes.
            TestRecordGetButton.Enabled = false;

        }

        /// <summary>
        /// Empties the table and asks for all records; rows then arrive one frame at a time.
        /// </summary>
        private void TestRecordGetButton_Click(object sender, EventArgs e)
        {
            dataSet1.Tables["TestRecordTable"].Clear();
            SendGetTestRecord();

        }

        /// <summary>
        /// Empties the local table and sends the clear request; SendClearTestRecord sets the label.
        /// </summary>
        private void TestRecordClrButton_Click(object sender, EventArgs e)
        {
            dataSet1.Tables["TestRecordTable"].Clear();
            SendClearTestRecord();

        }

        /// <summary>
        /// Exports whatever rows the table holds, suggesting 历史记录 as the file name.
        /// </summary>
        private void TestRecordExportButton_Click(object sender, EventArgs e)
        {
            ExportDataToExcel(dataSet1.Tables["TestRecordTable"], "历史记录");


        }

        /// <summary>
        /// Sends a fixed 6-byte 0x17 command with CRC. The button is enabled whatever the
        /// connection state, and the method does nothing while the port is closed. The receive
        /// switch has no 0x17 case, so a frame with that code is ignored.
        /// </summary>
        private void SetOrgButton_Click(object sender, EventArgs e)
        {
            byte[] btTmpSend = { 0xff, 0x06, 0x17, 0xd3, 0x3d, 0x00 }; 


          
            if (serialPort1.IsOpen == false) return;


            btTmpSend[5] = CRC_8.CRC8(btTmpSend, 5);
            serialPort1.Write(btTmpSend, 0, 6);



        }
    }
}
