namespace DranoLor
{
    partial class MainForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("DI");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("ADC");
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("UART");
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("采集", new System.Windows.Forms.TreeNode[] {   treeNode1,    treeNode2,    treeNode3});
            System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("雨量");
            System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("通道1");
            System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode("通道2");
            System.Windows.Forms.TreeNode treeNode8 = new System.Windows.Forms.TreeNode("存储", new System.Windows.Forms.TreeNode[] {   treeNode5,    treeNode6,    treeNode7});
            System.Windows.Forms.TreeNode treeNode9 = new System.Windows.Forms.TreeNode("LAN");
            System.Windows.Forms.TreeNode treeNode10 = new System.Windows.Forms.TreeNode("GPRS");
            System.Windows.Forms.TreeNode treeNode11 = new System.Windows.Forms.TreeNode("COM");
            System.Windows.Forms.TreeNode treeNode12 = new System.Windows.Forms.TreeNode("模块", new System.Windows.Forms.TreeNode[] {   treeNode9,    treeNode10,    treeNode11});
            System.Windows.Forms.TreeNode treeNode13 = new System.Windows.Forms.TreeNode("主链路1");
            System.Windows.Forms.TreeNode treeNode14 = new System.Windows.Forms.TreeNode("备链路1");
            System.Windows.Forms.TreeNode treeNode15 = new System.Windows.Forms.TreeNode("链路", new System.Windows.Forms.TreeNode[] {   treeNode13,    treeNode14});
            System.Windows.Forms.TreeNode treeNode16 = new System.Windows.Forms.TreeNode("中心1");
            System.Windows.Forms.TreeNode treeNode17 = new System.Windows.Forms.TreeNode("中心2");
            System.Windows.Forms.TreeNode treeNode18 = new System.Windows.Forms.TreeNode("中心3");
            System.Windows.Forms.TreeNode treeNode19 = new System.Windows.Forms.TreeNode("中心4");
            System.Windows.Forms.TreeNode treeNode20 = new System.Windows.Forms.TreeNode("水文协议", new System.Windows.Forms.TreeNode[] {   treeNode16,    treeNode17,    treeNode18,    treeNode19});
            System.Windows.Forms.TreeNode treeNode21 = new System.Windows.Forms.TreeNode("协议", new System.Windows.Forms.TreeNode[] {   treeNode20});
            System.Windows.Forms.TreeNode treeNode22 = new System.Windows.Forms.TreeNode("传输", new System.Windows.Forms.TreeNode[] {   treeNode12,    treeNode15,    treeNode21});
            System.Windows.Forms.TreeNode treeNode23 = new System.Windows.Forms.TreeNode("报警1");
            System.Windows.Forms.TreeNode treeNode24 = new System.Windows.Forms.TreeNode("报警2");
            System.Windows.Forms.TreeNode treeNode25 = new System.Windows.Forms.TreeNode("报警3");
            System.Windows.Forms.TreeNode treeNode26 = new System.Windows.Forms.TreeNode("报警4");
            System.Windows.Forms.TreeNode treeNode27 = new System.Windows.Forms.TreeNode("报警", new System.Windows.Forms.TreeNode[] {   treeNode23,    treeNode24,    treeNode25,    treeNode26});
            System.Windows.Forms.TreeNode treeNode28 = new System.Windows.Forms.TreeNode("F9164-A", new System.Windows.Forms.TreeNode[] {   treeNode4,    treeNode8,    treeNode22,    treeNode27});
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.tvDriver = new System.Windows.Forms.TreeView();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.comm = new System.IO.Ports.SerialPort(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ComOpen = new System.Windows.Forms.Button();
            this.Parity = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.Baudrate = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.ComPort = new System.Windows.Forms.ComboBox();
            this.bShowExt = new System.Windows.Forms.Button();
            this.bClrDebugMsg = new System.Windows.Forms.Button();
            this.OutCmdFlag = new System.Windows.Forms.CheckBox();
            this.DebugMsgAutoSaveFlag = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.DebugMsgMaxLen = new System.Windows.Forms.TextBox();
            this.plSysParam = new System.Windows.Forms.Panel();
            this.tbcExtFun = new System.Windows.Forms.TabControl();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.cbUserInputType = new System.Windows.Forms.ComboBox();
            this.tbUserInput = new System.Windows.Forms.TextBox();
            this.btSendUserCmd = new System.Windows.Forms.Button();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.cbCameraId = new System.Windows.Forms.ComboBox();
            this.btCameraPhoto = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.pbPhoto = new System.Windows.Forms.PictureBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.btGetTime = new System.Windows.Forms.Button();
            this.lbTNowTime = new System.Windows.Forms.Label();
            this.btSetTime = new System.Windows.Forms.Button();
            this.lbNowTime = new System.Windows.Forms.Label();
            this.btOneKeyGetAll = new System.Windows.Forms.Button();
            this.btOneKeySetAll = new System.Windows.Forms.Button();
            this.btExtSaveParam = new System.Windows.Forms.Button();
            this.btExtLoadParam = new System.Windows.Forms.Button();
            this.pnMain = new System.Windows.Forms.Panel();
            this.groupBox1.SuspendLayout();
            this.plSysParam.SuspendLayout();
            this.tbcExtFun.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbPhoto)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.pnMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // tvDriver
            // 
            this.tvDriver.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tvDriver.HideSelection = false;
            this.tvDriver.Location = new System.Drawing.Point(12, 12);
            this.tvDriver.Name = "tvDriver";
            treeNode1.Name = "节点5";
            treeNode1.Text = "DI";
            treeNode2.Name = "节点6";
            treeNode2.Text = "ADC";
            treeNode3.Name = "节点7";
            treeNode3.Text = "UART";
            treeNode4.Name = "节点1";
            treeNode4.Text = "采集";
            treeNode5.Name = "节点11";
            treeNode5.Text = "雨量";
            treeNode6.Name = "节点12";
            treeNode6.Text = "通道1";
            treeNode7.Name = "节点13";
            treeNode7.Text = "通道2";
            treeNode8.Name = "节点3";
            treeNode8.Text = "存储";
            treeNode9.Name = "节点14";
            treeNode9.Text = "LAN";
            treeNode10.Name = "节点15";
            treeNode10.Text = "GPRS";
            treeNode11.Name = "节点16";
            treeNode11.Text = "COM";
            treeNode12.Name = "节点8";
            treeNode12.Text = "模块";
            treeNode13.Name = "节点17";
            treeNode13.Text = "主链路1";
            treeNode14.Name = "节点18";
            treeNode14.Text = "备链路1";
            treeNode15.Name = "节点9";
            treeNode15.Text = "链路";
            treeNode16.Name = "节点20";
            treeNode16.Text = "中心1";
            treeNode17.Name = "节点22";
            treeNode17.Text = "中心2";
            treeNode18.Name = "节点23";
            treeNode18.Text = "中心3";
            treeNode19.Name = "节点24";
            treeNode19.Text = "中心4";
            treeNode20.Name = "节点19";
            treeNode20.Text = "水文协议";
            treeNode21.Name = "节点10";
            treeNode21.Text = "协议";
            treeNode22.Name = "节点4";
            treeNode22.Text = "传输";
            treeNode23.Name = "节点26";
            treeNode23.Text = "报警1";
            treeNode24.Name = "节点28";
            treeNode24.Text = "报警2";
            treeNode25.Name = "节点29";
            treeNode25.Text = "报警3";
            treeNode26.Name = "节点30";
            treeNode26.Text = "报警4";
            treeNode27.Name = "节点25";
            treeNode27.Text = "报警";
            treeNode28.Name = "节点0";
            treeNode28.Text = "F9164-A";
            this.tvDriver.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode28});
            this.tvDriver.Size = new System.Drawing.Size(194, 537);
            this.tvDriver.TabIndex = 2;
            this.tvDriver.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvDriver_BeforeExpand);
            this.tvDriver.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvDriver_AfterSelect);
            // 
            // timer1
            // 
            this.timer1.Interval = 20;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // comm
            // 
            this.comm.BaudRate = 115200;
            this.comm.ReadBufferSize = 10240;
            this.comm.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(this.Com_DataReceived);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ComOpen);
            this.groupBox1.Controls.Add(this.Parity);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.Baudrate);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.ComPort);
            this.groupBox1.Location = new System.Drawing.Point(15, 14);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(161, 133);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "通讯串口";
            // 
            // ComOpen
            // 
            this.ComOpen.Location = new System.Drawing.Point(68, 104);
            this.ComOpen.Name = "ComOpen";
            this.ComOpen.Size = new System.Drawing.Size(75, 23);
            this.ComOpen.TabIndex = 6;
            this.ComOpen.Text = "打开";
            this.ComOpen.UseVisualStyleBackColor = true;
            this.ComOpen.Click += new System.EventHandler(this.ComOpen_Click);
            // 
            // Parity
            // 
            this.Parity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Parity.FormattingEnabled = true;
            this.Parity.Items.AddRange(new object[] {
            "无校验",
            "奇校验",
            "偶校验"});
            this.Parity.Location = new System.Drawing.Point(74, 78);
            this.Parity.Name = "Parity";
            this.Parity.Size = new System.Drawing.Size(69, 20);
            this.Parity.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(13, 82);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "校验位：";
            // 
            // Baudrate
            // 
            this.Baudrate.FormattingEnabled = true;
            this.Baudrate.Items.AddRange(new object[] {
            "4800",
            "9600",
            "19200",
            "57600",
            "115200"});
            this.Baudrate.Location = new System.Drawing.Point(74, 52);
            this.Baudrate.Name = "Baudrate";
            this.Baudrate.Size = new System.Drawing.Size(69, 20);
            this.Baudrate.TabIndex = 3;
            this.Baudrate.Text = "115200";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(13, 56);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "波特率：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(25, 30);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "串口：";
            // 
            // ComPort
            // 
            this.ComPort.FormattingEnabled = true;
            this.ComPort.Location = new System.Drawing.Point(74, 26);
            this.ComPort.Name = "ComPort";
            this.ComPort.Size = new System.Drawing.Size(69, 20);
            this.ComPort.TabIndex = 1;
            // 
            // bShowExt
            // 
            this.bShowExt.Location = new System.Drawing.Point(14, 104);
            this.bShowExt.Name = "bShowExt";
            this.bShowExt.Size = new System.Drawing.Size(66, 23);
            this.bShowExt.TabIndex = 11;
            this.bShowExt.Text = "关闭";
            this.bShowExt.UseVisualStyleBackColor = true;
            this.bShowExt.Click += new System.EventHandler(this.bShowExt_Click);
            // 
            // bClrDebugMsg
            // 
            this.bClrDebugMsg.Location = new System.Drawing.Point(89, 104);
            this.bClrDebugMsg.Name = "bClrDebugMsg";
            this.bClrDebugMsg.Size = new System.Drawing.Size(85, 23);
            this.bClrDebugMsg.TabIndex = 16;
            this.bClrDebugMsg.Text = "清除";
            this.bClrDebugMsg.UseVisualStyleBackColor = true;
            this.bClrDebugMsg.Click += new System.EventHandler(this.bClrDebugMsg_Click);
            // 
            // OutCmdFlag
            // 
            this.OutCmdFlag.AutoSize = true;
            this.OutCmdFlag.Location = new System.Drawing.Point(21, 20);
            this.OutCmdFlag.Name = "OutCmdFlag";
            this.OutCmdFlag.Size = new System.Drawing.Size(72, 16);
            this.OutCmdFlag.TabIndex = 15;
            this.OutCmdFlag.Text = "输出指令";
            this.OutCmdFlag.UseVisualStyleBackColor = true;
            this.OutCmdFlag.CheckedChanged += new System.EventHandler(this.OutCmdFlag_CheckedChanged);
            // 
            // DebugMsgAutoSaveFlag
            // 
            this.DebugMsgAutoSaveFlag.AutoSize = true;
            this.DebugMsgAutoSaveFlag.Location = new System.Drawing.Point(102, 20);
            this.DebugMsgAutoSaveFlag.Name = "DebugMsgAutoSaveFlag";
            this.DebugMsgAutoSaveFlag.Size = new System.Drawing.Size(72, 16);
            this.DebugMsgAutoSaveFlag.TabIndex = 14;
            this.DebugMsgAutoSaveFlag.Text = "自动保存";
            this.DebugMsgAutoSaveFlag.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(15, 49);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 12);
            this.label4.TabIndex = 13;
            this.label4.Text = "最大缓存：";
            // 
            // DebugMsgMaxLen
            // 
            this.DebugMsgMaxLen.Location = new System.Drawing.Point(89, 45);
            this.DebugMsgMaxLen.MaxLength = 10;
            this.DebugMsgMaxLen.Name = "DebugMsgMaxLen";
            this.DebugMsgMaxLen.Size = new System.Drawing.Size(63, 21);
            this.DebugMsgMaxLen.TabIndex = 12;
            this.DebugMsgMaxLen.Text = "200";
            // 
            // plSysParam
            // 
            this.plSysParam.Controls.Add(this.tbcExtFun);
            this.plSysParam.Controls.Add(this.groupBox2);
            this.plSysParam.Controls.Add(this.groupBox6);
            this.plSysParam.Controls.Add(this.groupBox1);
            this.plSysParam.Location = new System.Drawing.Point(3, 3);
            this.plSysParam.Name = "plSysParam";
            this.plSysParam.Size = new System.Drawing.Size(654, 480);
            this.plSysParam.TabIndex = 17;
            // 
            // tbcExtFun
            // 
            this.tbcExtFun.Controls.Add(this.tabPage2);
            this.tbcExtFun.Controls.Add(this.tabPage1);
            this.tbcExtFun.Location = new System.Drawing.Point(15, 160);
            this.tbcExtFun.Name = "tbcExtFun";
            this.tbcExtFun.SelectedIndex = 0;
            this.tbcExtFun.Size = new System.Drawing.Size(636, 317);
            this.tbcExtFun.TabIndex = 26;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.groupBox5);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(628, 291);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "手动发送";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.label6);
            this.groupBox5.Controls.Add(this.cbUserInputType);
            this.groupBox5.Controls.Add(this.tbUserInput);
            this.groupBox5.Controls.Add(this.btSendUserCmd);
            this.groupBox5.Location = new System.Drawing.Point(11, 6);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(313, 169);
            this.groupBox5.TabIndex = 10;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "输入";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(64, 146);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(65, 12);
            this.label6.TabIndex = 10;
            this.label6.Text = "数据类型：";
            // 
            // cbUserInputType
            // 
            this.cbUserInputType.DisplayMember = "1";
            this.cbUserInputType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbUserInputType.FormattingEnabled = true;
            this.cbUserInputType.Items.AddRange(new object[] {
            "AT指令",
            "字符串",
            "HEX"});
            this.cbUserInputType.Location = new System.Drawing.Point(135, 141);
            this.cbUserInputType.Name = "cbUserInputType";
            this.cbUserInputType.Size = new System.Drawing.Size(78, 20);
            this.cbUserInputType.TabIndex = 9;
            // 
            // tbUserInput
            // 
            this.tbUserInput.Location = new System.Drawing.Point(6, 20);
            this.tbUserInput.Multiline = true;
            this.tbUserInput.Name = "tbUserInput";
            this.tbUserInput.Size = new System.Drawing.Size(298, 118);
            this.tbUserInput.TabIndex = 4;
            // 
            // btSendUserCmd
            // 
            this.btSendUserCmd.Location = new System.Drawing.Point(229, 141);
            this.btSendUserCmd.Name = "btSendUserCmd";
            this.btSendUserCmd.Size = new System.Drawing.Size(75, 23);
            this.btSendUserCmd.TabIndex = 8;
            this.btSendUserCmd.Text = "发送";
            this.btSendUserCmd.UseVisualStyleBackColor = true;
            this.btSendUserCmd.Click += new System.EventHandler(this.btSendUserCmd_Click);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.cbCameraId);
            this.tabPage1.Controls.Add(this.btCameraPhoto);
            this.tabPage1.Controls.Add(this.label5);
            this.tabPage1.Controls.Add(this.pbPhoto);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(628, 291);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "拍照";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // cbCameraId
            // 
            this.cbCameraId.AutoCompleteCustomSource.AddRange(new string[] {
            "摄像头1",
            "摄像头2",
            "摄像头3",
            "摄像头4"});
            this.cbCameraId.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCameraId.FormattingEnabled = true;
            this.cbCameraId.Items.AddRange(new object[] {
            "摄像头1",
            "摄像头2",
            "摄像头3",
            "摄像头4"});
            this.cbCameraId.Location = new System.Drawing.Point(493, 8);
            this.cbCameraId.Name = "cbCameraId";
            this.cbCameraId.Size = new System.Drawing.Size(99, 20);
            this.cbCameraId.TabIndex = 30;
            // 
            // btCameraPhoto
            // 
            this.btCameraPhoto.Location = new System.Drawing.Point(517, 34);
            this.btCameraPhoto.Name = "btCameraPhoto";
            this.btCameraPhoto.Size = new System.Drawing.Size(75, 23);
            this.btCameraPhoto.TabIndex = 26;
            this.btCameraPhoto.Text = "立即拍照";
            this.btCameraPhoto.UseVisualStyleBackColor = true;
            this.btCameraPhoto.Click += new System.EventHandler(this.btCameraPhoto_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(416, 10);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(71, 12);
            this.label5.TabIndex = 29;
            this.label5.Text = "摄像头编号:";
            // 
            // pbPhoto
            // 
            this.pbPhoto.Location = new System.Drawing.Point(6, 6);
            this.pbPhoto.Name = "pbPhoto";
            this.pbPhoto.Size = new System.Drawing.Size(393, 282);
            this.pbPhoto.TabIndex = 27;
            this.pbPhoto.TabStop = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.OutCmdFlag);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.DebugMsgAutoSaveFlag);
            this.groupBox2.Controls.Add(this.bClrDebugMsg);
            this.groupBox2.Controls.Add(this.DebugMsgMaxLen);
            this.groupBox2.Controls.Add(this.bShowExt);
            this.groupBox2.Location = new System.Drawing.Point(182, 14);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(186, 133);
            this.groupBox2.TabIndex = 22;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "信息打印";
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.btGetTime);
            this.groupBox6.Controls.Add(this.lbTNowTime);
            this.groupBox6.Controls.Add(this.btSetTime);
            this.groupBox6.Controls.Add(this.lbNowTime);
            this.groupBox6.Location = new System.Drawing.Point(374, 14);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(273, 133);
            this.groupBox6.TabIndex = 21;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "当前时间";
            // 
            // btGetTime
            // 
            this.btGetTime.Location = new System.Drawing.Point(189, 96);
            this.btGetTime.Name = "btGetTime";
            this.btGetTime.Size = new System.Drawing.Size(75, 23);
            this.btGetTime.TabIndex = 3;
            this.btGetTime.Text = "读取";
            this.btGetTime.UseVisualStyleBackColor = true;
            this.btGetTime.Click += new System.EventHandler(this.btGetTime_Click);
            // 
            // lbTNowTime
            // 
            this.lbTNowTime.AutoSize = true;
            this.lbTNowTime.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbTNowTime.Location = new System.Drawing.Point(6, 74);
            this.lbTNowTime.Name = "lbTNowTime";
            this.lbTNowTime.Size = new System.Drawing.Size(218, 19);
            this.lbTNowTime.TabIndex = 2;
            this.lbTNowTime.Text = "2018-12-04 11:18:00";
            // 
            // btSetTime
            // 
            this.btSetTime.Location = new System.Drawing.Point(189, 48);
            this.btSetTime.Name = "btSetTime";
            this.btSetTime.Size = new System.Drawing.Size(75, 23);
            this.btSetTime.TabIndex = 1;
            this.btSetTime.Text = "同步";
            this.btSetTime.UseVisualStyleBackColor = true;
            this.btSetTime.Click += new System.EventHandler(this.btSetTime_Click);
            // 
            // lbNowTime
            // 
            this.lbNowTime.AutoSize = true;
            this.lbNowTime.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbNowTime.Location = new System.Drawing.Point(6, 20);
            this.lbNowTime.Name = "lbNowTime";
            this.lbNowTime.Size = new System.Drawing.Size(218, 19);
            this.lbNowTime.TabIndex = 0;
            this.lbNowTime.Text = "2018-12-04 11:18:00";
            // 
            // btOneKeyGetAll
            // 
            this.btOneKeyGetAll.Location = new System.Drawing.Point(672, 526);
            this.btOneKeyGetAll.Name = "btOneKeyGetAll";
            this.btOneKeyGetAll.Size = new System.Drawing.Size(75, 23);
            this.btOneKeyGetAll.TabIndex = 17;
            this.btOneKeyGetAll.Text = "一键读取";
            this.btOneKeyGetAll.UseVisualStyleBackColor = true;
            this.btOneKeyGetAll.Click += new System.EventHandler(this.btOneKeyGetAll_Click);
            // 
            // btOneKeySetAll
            // 
            this.btOneKeySetAll.Location = new System.Drawing.Point(797, 526);
            this.btOneKeySetAll.Name = "btOneKeySetAll";
            this.btOneKeySetAll.Size = new System.Drawing.Size(75, 23);
            this.btOneKeySetAll.TabIndex = 18;
            this.btOneKeySetAll.Text = "一键设置";
            this.btOneKeySetAll.UseVisualStyleBackColor = true;
            this.btOneKeySetAll.Click += new System.EventHandler(this.btOneKeySetAll_Click);
            // 
            // btExtSaveParam
            // 
            this.btExtSaveParam.Location = new System.Drawing.Point(543, 526);
            this.btExtSaveParam.Name = "btExtSaveParam";
            this.btExtSaveParam.Size = new System.Drawing.Size(75, 23);
            this.btExtSaveParam.TabIndex = 20;
            this.btExtSaveParam.Text = "导出参数";
            this.btExtSaveParam.UseVisualStyleBackColor = true;
            this.btExtSaveParam.Click += new System.EventHandler(this.btExtSaveParam_Click);
            // 
            // btExtLoadParam
            // 
            this.btExtLoadParam.Location = new System.Drawing.Point(415, 526);
            this.btExtLoadParam.Name = "btExtLoadParam";
            this.btExtLoadParam.Size = new System.Drawing.Size(75, 23);
            this.btExtLoadParam.TabIndex = 19;
            this.btExtLoadParam.Text = "导入参数";
            this.btExtLoadParam.UseVisualStyleBackColor = true;
            this.btExtLoadParam.Click += new System.EventHandler(this.btExtLoadParam_Click);
            // 
            // pnMain
            // 
            this.pnMain.Controls.Add(this.plSysParam);
            this.pnMain.Location = new System.Drawing.Point(212, 12);
            this.pnMain.Name = "pnMain";
            this.pnMain.Size = new System.Drawing.Size(660, 483);
            this.pnMain.TabIndex = 21;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(884, 561);
            this.Controls.Add(this.pnMain);
            this.Controls.Add(this.btExtSaveParam);
            this.Controls.Add(this.btExtLoadParam);
            this.Controls.Add(this.btOneKeyGetAll);
            this.Controls.Add(this.btOneKeySetAll);
            this.Controls.Add(this.tvDriver);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "DranoLor";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Move += new System.EventHandler(this.MainForm_Move);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.plSysParam.ResumeLayout(false);
            this.tbcExtFun.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbPhoto)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.pnMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TreeView tvDriver;
        private System.Windows.Forms.Timer timer1;
        private System.IO.Ports.SerialPort comm;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button ComOpen;
        private System.Windows.Forms.ComboBox Parity;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox Baudrate;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox ComPort;
        private System.Windows.Forms.Button bShowExt;
        private System.Windows.Forms.Button bClrDebugMsg;
        private System.Windows.Forms.CheckBox OutCmdFlag;
        private System.Windows.Forms.CheckBox DebugMsgAutoSaveFlag;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox DebugMsgMaxLen;
        private System.Windows.Forms.Panel plSysParam;
        private System.Windows.Forms.Button btOneKeyGetAll;
        private System.Windows.Forms.Button btOneKeySetAll;
        private System.Windows.Forms.Button btExtSaveParam;
        private System.Windows.Forms.Button btExtLoadParam;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.Button btGetTime;
        private System.Windows.Forms.Label lbTNowTime;
        private System.Windows.Forms.Button btSetTime;
        private System.Windows.Forms.Label lbNowTime;
        private System.Windows.Forms.Panel pnMain;
        private System.Windows.Forms.TabControl tbcExtFun;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Button btCameraPhoto;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.PictureBox pbPhoto;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.TextBox tbUserInput;
        private System.Windows.Forms.Button btSendUserCmd;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox cbUserInputType;
        private System.Windows.Forms.ComboBox cbCameraId;
    }
}
