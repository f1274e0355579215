namespace DRAVIREN
{
    partial class Form1
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.IO.Ports.SerialPort serialPort1;
        private System.Windows.Forms.Label AlarmInfo;
        private System.Windows.Forms.Button ConnectButton;
        private System.Windows.Forms.Button SetOrgButton;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox comports;
        private System.Windows.Forms.ProgressBar ExportProgressBar;
        private System.Windows.Forms.Timer ComRcvTimer;
        private System.Windows.Forms.Timer ConnectTimer;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage TestRecordtabPage;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Data.DataSet dataSet1;
        private System.Data.DataTable TestRecorddataTable;
        private System.Data.DataColumn sno;
        private System.Data.DataColumn voltageflag;
        private System.Data.DataColumn Faultdirec;
        private System.Data.DataColumn left_v;
        private System.Data.DataColumn left_i_r;
        private System.Data.DataColumn left_i_x;
        private System.Data.DataColumn left_z_r;
        private System.Data.DataColumn left_z_x;
        private System.Data.DataColumn right_v;
        private System.Data.DataColumn right_i_r;
        private System.Data.DataColumn right_i_x;
        private System.Data.DataColumn right_z_r;
        private System.Data.DataColumn right_z_x;
        private System.Windows.Forms.Button TestRecordExportButton;
        private System.Windows.Forms.Button TestRecordClrButton;
        private System.Windows.Forms.Button TestRecordGetButton;
        private System.Windows.Forms.Label TestRecordInfo;
        private System.Windows.Forms.Timer ConnChkTimer;
        private System.Windows.Forms.DataGridViewTextBoxColumn 序号DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 电压档位DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 故障侧DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 黄色侧电压DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 黄色侧阻性电流DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 黄色侧电抗电流DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 黄色侧电阻DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 黄色侧电抗DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 红色侧电压DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 红色侧阻性电流DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 红色侧电抗电流DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 红色侧电阻DataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn 红色侧电抗DataGridViewTextBoxColumn;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.serialPort1 = new System.IO.Ports.SerialPort(this.components);
            this.AlarmInfo = new System.Windows.Forms.Label();
            this.ConnectButton = new System.Windows.Forms.Button();
            this.SetOrgButton = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.comports = new System.Windows.Forms.ComboBox();
            this.ExportProgressBar = new System.Windows.Forms.ProgressBar();
            this.ComRcvTimer = new System.Windows.Forms.Timer(this.components);
            this.ConnectTimer = new System.Windows.Forms.Timer(this.components);
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.TestRecordtabPage = new System.Windows.Forms.TabPage();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.sno = new System.Data.DataColumn();
            this.voltageflag = new System.Data.DataColumn();
            this.Faultdirec = new System.Data.DataColumn();
            this.left_v = new System.Data.DataColumn();
            this.left_i_r = new System.Data.DataColumn();
            this.left_i_x = new System.Data.DataColumn();
            this.left_z_r = new System.Data.DataColumn();
            this.left_z_x = new System.Data.DataColumn();
            this.right_v = new System.Data.DataColumn();
            this.right_i_r = new System.Data.DataColumn();
            this.right_i_x = new System.Data.DataColumn();
            this.right_z_r = new System.Data.DataColumn();
            this.right_z_x = new System.Data.DataColumn();
            this.dataSet1 = new System.Data.DataSet();
            this.TestRecorddataTable = new System.Data.DataTable();
            this.TestRecordExportButton = new System.Windows.Forms.Button();
            this.TestRecordClrButton = new System.Windows.Forms.Button();
            this.TestRecordGetButton = new System.Windows.Forms.Button();
            this.TestRecordInfo = new System.Windows.Forms.Label();
            this.ConnChkTimer = new System.Windows.Forms.Timer(this.components);
            this.序号DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.电压档位DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.故障侧DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.黄色侧电压DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.黄色侧阻性电流DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.黄色侧电抗电流DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.黄色侧电阻DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.黄色侧电抗DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.红色侧电压DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.红色侧阻性电流DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.红色侧电抗电流DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.红色侧电阻DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.红色侧电抗DataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabControl1.SuspendLayout();
            this.TestRecordtabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TestRecorddataTable)).BeginInit();
            this.SuspendLayout();
            // 
            // serialPort1
            // 
            this.serialPort1.BaudRate = 115200;
            this.serialPort1.WriteBufferSize = 256;
            this.serialPort1.WriteTimeout = 200;
            this.serialPort1.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(this.serialPort1_DataReceived);
            // 
            // AlarmInfo
            // 
            this.AlarmInfo.AutoSize = true;
            this.AlarmInfo.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.AlarmInfo.ForeColor = System.Drawing.Color.White;
            this.AlarmInfo.Location = new System.Drawing.Point(151, 20);
            this.AlarmInfo.Name = "AlarmInfo";
            this.AlarmInfo.Size = new System.Drawing.Size(41, 12);
            this.AlarmInfo.TabIndex = 38;
            this.AlarmInfo.Text = "未连接";
            // 
            // ConnectButton
            // 
            this.ConnectButton.BackColor = System.Drawing.SystemColors.MenuHighlight;
            this.ConnectButton.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.ConnectButton.FlatAppearance.BorderSize = 2;
            this.ConnectButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Aqua;
            this.ConnectButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ConnectButton.Location = new System.Drawing.Point(198, 12);
            this.ConnectButton.Name = "ConnectButton";
            this.ConnectButton.Size = new System.Drawing.Size(94, 26);
            this.ConnectButton.TabIndex = 37;
            this.ConnectButton.Text = "联机";
            this.ConnectButton.UseVisualStyleBackColor = false;
            this.ConnectButton.Click += new System.EventHandler(this.ConnectButton_Click);
            // 
            // SetOrgButton
            // 
            this.SetOrgButton.BackColor = System.Drawing.SystemColors.MenuHighlight;
            this.SetOrgButton.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.SetOrgButton.FlatAppearance.BorderSize = 2;
            this.SetOrgButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Aqua;
            this.SetOrgButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.SetOrgButton.Location = new System.Drawing.Point(310, 12);
            this.SetOrgButton.Name = "SetOrgButton";
            this.SetOrgButton.Size = new System.Drawing.Size(94, 26);
            this.SetOrgButton.TabIndex = 39;
            this.SetOrgButton.Text = "设置原点";
            this.SetOrgButton.UseVisualStyleBackColor = false;
            this.SetOrgButton.Click += new System.EventHandler(this.SetOrgButton_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label6.Location = new System.Drawing.Point(10, 18);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(35, 14);
            this.label6.TabIndex = 36;
            this.label6.Text = "串口";
            // 
            // comports
            // 
            this.comports.FormattingEnabled = true;
            this.comports.Location = new System.Drawing.Point(51, 15);
            this.comports.Name = "comports";
            this.comports.Size = new System.Drawing.Size(94, 20);
            this.comports.TabIndex = 35;
            // 
            // ExportProgressBar
            // 
            this.ExportProgressBar.Location = new System.Drawing.Point(842, 50);
            this.ExportProgressBar.Name = "ExportProgressBar";
            this.ExportProgressBar.Size = new System.Drawing.Size(237, 23);
            this.ExportProgressBar.TabIndex = 41;
            this.ExportProgressBar.Visible = false;
            // 
            // ComRcvTimer
            // 
            this.ComRcvTimer.Tick += new System.EventHandler(this.ComRcvTimer_Tick);
            // 
            // ConnectTimer
            // 
            this.ConnectTimer.Interval = 2500;
            this.ConnectTimer.Tick += new System.EventHandler(this.ConnectTimer_Tick);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.TestRecordtabPage);
            this.tabControl1.Location = new System.Drawing.Point(1, 50);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1090, 494);
            this.tabControl1.TabIndex = 42;
            // 
            // TestRecordtabPage
            // 
            this.TestRecordtabPage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.TestRecordtabPage.Controls.Add(this.dataGridView1);
            this.TestRecordtabPage.Controls.Add(this.TestRecordExportButton);
            this.TestRecordtabPage.Controls.Add(this.TestRecordClrButton);
            this.TestRecordtabPage.Controls.Add(this.TestRecordGetButton);
            this.TestRecordtabPage.Controls.Add(this.TestRecordInfo);
            this.TestRecordtabPage.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.TestRecordtabPage.Location = new System.Drawing.Point(4, 22);
            this.TestRecordtabPage.Name = "TestRecordtabPage";
            this.TestRecordtabPage.Padding = new System.Windows.Forms.Padding(3);
            this.TestRecordtabPage.Size = new System.Drawing.Size(1082, 468);
            this.TestRecordtabPage.TabIndex = 0;
            this.TestRecordtabPage.Text = "历史记录";
            this.TestRecordtabPage.UseVisualStyleBackColor = true;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToOrderColumns = true;
            this.dataGridView1.AutoGenerateColumns = false;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.序号DataGridViewTextBoxColumn,
            this.电压档位DataGridViewTextBoxColumn,
            this.故障侧DataGridViewTextBoxColumn,
            this.黄色侧电压DataGridViewTextBoxColumn,
            this.黄色侧阻性电流DataGridViewTextBoxColumn,
            this.黄色侧电抗电流DataGridViewTextBoxColumn,
            this.黄色侧电阻DataGridViewTextBoxColumn,
            this.黄色侧电抗DataGridViewTextBoxColumn,
            this.红色侧电压DataGridViewTextBoxColumn,
            this.红色侧阻性电流DataGridViewTextBoxColumn,
            this.红色侧电抗电流DataGridViewTextBoxColumn,
            this.红色侧电阻DataGridViewTextBoxColumn,
            this.红色侧电抗DataGridViewTextBoxColumn});
            this.dataGridView1.DataMember = "TestRecordTable";
            this.dataGridView1.DataSource = this.dataSet1;
            this.dataGridView1.Location = new System.Drawing.Point(6, 39);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.Size = new System.Drawing.Size(1074, 411);
            this.dataGridView1.TabIndex = 4;
            // 
            // sno
            // 
            this.sno.AllowDBNull = false;
            this.sno.Caption = "序号";
            this.sno.ColumnName = "序号";
            this.sno.DataType = typeof(ushort);
            // 
            // voltageflag
            // 
            this.voltageflag.Caption = "电压档位";
            this.voltageflag.ColumnName = "电压档位";
            // 
            // Faultdirec
            // 
            this.Faultdirec.Caption = "故障侧";
            this.Faultdirec.ColumnName = "故障侧";
            // 
            // left_v
            // 
            this.left_v.Caption = "黄色侧电压";
            this.left_v.ColumnName = "黄色侧电压";
            this.left_v.DataType = typeof(decimal);
            // 
            // left_i_r
            // 
            this.left_i_r.Caption = "黄色侧阻性电流";
            this.left_i_r.ColumnName = "黄色侧阻性电流";
            this.left_i_r.DataType = typeof(decimal);
            // 
            // left_i_x
            // 
            this.left_i_x.Caption = "黄色侧电抗电流";
            this.left_i_x.ColumnName = "黄色侧电抗电流";
            this.left_i_x.DataType = typeof(decimal);
            // 
            // left_z_r
            // 
            this.left_z_r.Caption = "黄色侧电阻";
            this.left_z_r.ColumnName = "黄色侧电阻";
            this.left_z_r.DataType = typeof(decimal);
            // 
            // left_z_x
            // 
            this.left_z_x.Caption = "黄色侧电抗";
            this.left_z_x.ColumnName = "黄色侧电抗";
            this.left_z_x.DataType = typeof(decimal);
            // 
            // right_v
            // 
            this.right_v.Caption = "红色侧电压";
            this.right_v.ColumnName = "红色侧电压";
            this.right_v.DataType = typeof(decimal);
            // 
            // right_i_r
            // 
            this.right_i_r.Caption = "红色侧阻性电流";
            this.right_i_r.ColumnName = "红色侧阻性电流";
            this.right_i_r.DataType = typeof(decimal);
            // 
            // right_i_x
            // 
            this.right_i_x.Caption = "红色侧电抗电流";
            this.right_i_x.ColumnName = "红色侧电抗电流";
            this.right_i_x.DataType = typeof(decimal);
            // 
            // right_z_r
            // 
            this.right_z_r.Caption = "红色侧电阻";
            this.right_z_r.ColumnName = "红色侧电阻";
            this.right_z_r.DataType = typeof(decimal);
            // 
            // right_z_x
            // 
            this.right_z_x.Caption = "红色侧电抗";
            this.right_z_x.ColumnName = "红色侧电抗";
            this.right_z_x.DataType = typeof(decimal);
            // 
            // dataSet1
            // 
            this.dataSet1.DataSetName = "NewDataSet";
            this.dataSet1.Tables.AddRange(new System.Data.DataTable[] {
            this.TestRecorddataTable});
            // 
            // TestRecorddataTable
            // 
            this.TestRecorddataTable.Columns.AddRange(new System.Data.DataColumn[] {
            this.sno,
            this.voltageflag,
            this.Faultdirec,
            this.left_v,
            this.left_i_r,
            this.left_i_x,
            this.left_z_r,
            this.left_z_x,
            this.right_v,
            this.right_i_r,
            this.right_i_x,
            this.right_z_r,
            this.right_z_x});
            this.TestRecorddataTable.TableName = "TestRecordTable";
            // 
            // TestRecordExportButton
            // 
            this.TestRecordExportButton.Location = new System.Drawing.Point(944, 8);
            this.TestRecordExportButton.Name = "TestRecordExportButton";
            this.TestRecordExportButton.Size = new System.Drawing.Size(75, 23);
            this.TestRecordExportButton.TabIndex = 3;
            this.TestRecordExportButton.Text = "导出记录";
            this.TestRecordExportButton.UseVisualStyleBackColor = true;
            this.TestRecordExportButton.Click += new System.EventHandler(this.TestRecordExportButton_Click);
            // 
            // TestRecordClrButton
            // 
            this.TestRecordClrButton.Location = new System.Drawing.Point(847, 8);
            this.TestRecordClrButton.Name = "TestRecordClrButton";
            this.TestRecordClrButton.Size = new System.Drawing.Size(75, 23);
            this.TestRecordClrButton.TabIndex = 2;
            this.TestRecordClrButton.Text = "清除记录";
            this.TestRecordClrButton.UseVisualStyleBackColor = true;
            this.TestRecordClrButton.Click += new System.EventHandler(this.TestRecordClrButton_Click);
            // 
            // TestRecordGetButton
            // 
            this.TestRecordGetButton.Enabled = false;
            this.TestRecordGetButton.FlatAppearance.BorderColor = System.Drawing.Color.DodgerBlue;
            this.TestRecordGetButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.TestRecordGetButton.Location = new System.Drawing.Point(746, 8);
            this.TestRecordGetButton.Name = "TestRecordGetButton";
            this.TestRecordGetButton.Size = new System.Drawing.Size(75, 23);
            this.TestRecordGetButton.TabIndex = 1;
            this.TestRecordGetButton.Text = "读取记录";
            this.TestRecordGetButton.UseVisualStyleBackColor = true;
            this.TestRecordGetButton.Click += new System.EventHandler(this.TestRecordGetButton_Click);
            // 
            // TestRecordInfo
            // 
            this.TestRecordInfo.Location = new System.Drawing.Point(6, 8);
            this.TestRecordInfo.Name = "TestRecordInfo";
            this.TestRecordInfo.Size = new System.Drawing.Size(725, 21);
            this.TestRecordInfo.TabIndex = 0;
            // 
            // ConnChkTimer
            // 
            this.ConnChkTimer.Interval = 3500;
            this.ConnChkTimer.Tick += new System.EventHandler(this.ConnChkTimer_Tick);
            // 
            // 序号DataGridViewTextBoxColumn
            // 
            this.序号DataGridViewTextBoxColumn.DataPropertyName = "序号";
            this.序号DataGridViewTextBoxColumn.HeaderText = "序号";
            this.序号DataGridViewTextBoxColumn.Name = "序号DataGridViewTextBoxColumn";
            this.序号DataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // 电压档位DataGridViewTextBoxColumn
            // 
            this.电压档位DataGridViewTextBoxColumn.DataPropertyName = "电压档位";
            this.电压档位DataGridViewTextBoxColumn.HeaderText = "电压档位";
            this.电压档位DataGridViewTextBoxColumn.Name = "电压档位DataGridViewTextBoxColumn";
            this.电压档位DataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // 故障侧DataGridViewTextBoxColumn
            // 
            this.故障侧DataGridViewTextBoxColumn.DataPropertyName = "故障侧";
            this.故障侧DataGridViewTextBoxColumn.HeaderText = "故障侧";
            this.故障侧DataGridViewTextBoxColumn.Name = "故障侧DataGridViewTextBoxColumn";
            this.故障侧DataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // 黄色侧电压DataGridViewTextBoxColumn
            // 
            this.黄色侧电压DataGridViewTextBoxColumn.DataPropertyName = "黄色侧电压";
            this.黄色侧电压DataGridViewTextBoxColumn.HeaderText = "黄色侧电压";
            this.黄色侧电压DataGridViewTextBoxColumn.Name = "黄色侧电压DataGridViewTextBoxColumn";
            this.黄色侧电压DataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // 黄色侧阻性电流DataGridViewTextBoxColumn
            // 
            this.黄色侧阻性电流DataGridViewTextBoxColumn.DataPropertyName = "黄色侧阻性电流";
            this.黄色侧阻性电流DataGridViewTextBoxColumn.HeaderText = "黄色侧阻性电流";
            this.黄色侧阻性电流DataGridViewTextBoxColumn.Name = "黄色侧阻性电流DataGridViewTextBoxColumn";
            this.黄色侧阻性电流DataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // 黄色侧电抗电流DataGridViewTextBoxColumn
            // 
            this.黄色侧电抗电流DataGridViewTextBoxColumn.DataPropertyName = "黄色侧电抗电流";
            this.黄色侧电抗电流DataGridViewTextBoxColumn.HeaderText = "黄色侧电抗电流";
            this.黄色侧电抗电流DataGridViewTextBoxColumn.Name = "黄色侧电抗电流DataGridViewTextBoxColumn";
            this.黄色侧电抗电流DataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // 黄色侧电阻DataGridViewTextBoxColumn
            // 
            this.黄色侧电阻DataGridViewTextBoxColumn.DataPropertyName = "黄色侧电阻";
            this.黄色侧电阻DataGridViewTextBoxColumn.HeaderText = "黄色侧电阻";
            this.黄色侧电阻DataGridViewTextBoxColumn.Name = "黄色侧电阻DataGridViewTextBoxColumn";
            this.黄色侧电阻DataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // 黄色侧电抗DataGridViewTextBoxColumn
            // 
            this.黄色侧电抗DataGridViewTextBoxColumn.DataPropertyName = "黄色侧电抗";
            this.黄色侧电抗DataGridViewTextBoxColumn.HeaderText = "黄色侧电抗";
            this.黄色侧电抗DataGridViewTextBoxColumn.Name = "黄色侧电抗DataGridViewTextBoxColumn";
            this.黄色侧电抗DataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // 红色侧电压DataGridViewTextBoxColumn
            // 
            this.红色侧电压DataGridViewTextBoxColumn.DataPropertyName = "红色侧电压";
            this.红色侧电压DataGridViewTextBoxColumn.HeaderText = "红色侧电压";
            this.红色侧电压DataGridViewTextBoxColumn.Name = "红色侧电压DataGridViewTextBoxColumn";
            this.红色侧电压DataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // 红色侧阻性电流DataGridViewTextBoxColumn
            // 
            this.红色侧阻性电流DataGridViewTextBoxColumn.DataPropertyName = "红色侧阻性电流";
            this.红色侧阻性电流DataGridViewTextBoxColumn.HeaderText = "红色侧阻性电流";
            this.红色侧阻性电流DataGridViewTextBoxColumn.Name = "红色侧阻性电流DataGridViewTextBoxColumn";
            this.红色侧阻性电流DataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // 红色侧电抗电流DataGridViewTextBoxColumn
            // 
            this.红色侧电抗电流DataGridViewTextBoxColumn.DataPropertyName = "红色侧电抗电流";
            this.红色侧电抗电流DataGridViewTextBoxColumn.HeaderText = "红色侧电抗电流";
            this.红色侧电抗电流DataGridViewTextBoxColumn.Name = "红色侧电抗电流DataGridViewTextBoxColumn";
            this.红色侧电抗电流DataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // 红色侧电阻DataGridViewTextBoxColumn
            // 
            this.红色侧电阻DataGridViewTextBoxColumn.DataPropertyName = "红色侧电阻";
            this.红色侧电阻DataGridViewTextBoxColumn.HeaderText = "红色侧电阻";
            this.红色侧电阻DataGridViewTextBoxColumn.Name = "红色侧电阻DataGridViewTextBoxColumn";
            this.红色侧电阻DataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // 红色侧电抗DataGridViewTextBoxColumn
            // 
            this.红色侧电抗DataGridViewTextBoxColumn.DataPropertyName = "红色侧电抗";
            this.红色侧电抗DataGridViewTextBoxColumn.HeaderText = "红色侧电抗";
            this.红色侧电抗DataGridViewTextBoxColumn.Name = "红色侧电抗DataGridViewTextBoxColumn";
            this.红色侧电抗DataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Highlight;
            this.ClientSize = new System.Drawing.Size(1091, 546);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.ExportProgressBar);
            this.Controls.Add(this.AlarmInfo);
            this.Controls.Add(this.ConnectButton);
            this.Controls.Add(this.SetOrgButton);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.comports);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "架空线路接地故障巡查仪";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.tabControl1.ResumeLayout(false);
            this.TestRecordtabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TestRecorddataTable)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
