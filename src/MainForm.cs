/*
 * Main window of a serial-port configuration tool. On load it reads enum templates, parameter
 * definitions and the tree layout from XML files, then builds the AT processor, parameter handler
 * and tree handler, which all share the same parameter array. Bytes arriving on the port go one at
 * a time to the AT processor and are copied into the debug window and a 1 MiB save buffer that can
 * be flushed to timestamped log files. Outgoing data passes through Com_SendBuf, which writes only
 * while the port is marked open. The 20 ms timer drives the tree and AT handlers and refreshes
 * both clock labels on every fifth tick.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Diagnostics;
using Microsoft.VisualBasic.Devices ;

namespace DranoLor
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// 1 after ComOpen_Click opened the port, 0 otherwise; Com_SendBuf tests this flag rather
        /// than comm.IsOpen.
        /// </summary>
        private int g_lComStart = 0;
 
        /// <summary>
        /// Save buffer capacity of 1048576 bytes; a chunk that would go past it makes
        /// OutDebugArrByte save and restart the buffer first.
        /// </summary>
        private const int DEBUG_BUFLEN_MAX = 1024 * 1024;
        private UInt32 g_ulDebugMsgLen = 100;
        /// <summary>
        /// Incremented on every debug output and on the clear button; the timer only resets it to
        /// zero.
        /// </summary>
        private UInt32 g_ulUpdateDebugMsg = 0;
        private int iDebugMsgHeight = 0;


        /// <summary>
        /// Debug text sink whose callback is OutDebugMsg, so logged strings take the same path as
        /// received bytes.
        /// </summary>
        private DebugMsgOut g_OutMsg;

        /// <summary>
        /// Also serves as the lock object in OutDebugArrByte, so it must exist before any debug
        /// output happens.
        /// </summary>
        private Byte[] g_aucSaveBuf;
        private int g_lSaveLen;

        private UInt32 g_ulAckTimeOut = 30;
       /// <summary>
       /// Debug window; null while hidden, created on show and disposed on hide.
       /// </summary>
       private DebugInfo g_formDebugInfo = null;
        /// <summary>
        /// Last form position seen; MainForm_Move uses it to move the debug window by the same
        /// offset.
        /// </summary>
        private int g_lXposition;
        private int g_lYposition ;
        private EnumTemplate[] g_astEnumTemplateInfo;
        /// <summary>
        /// Filled from BaseParam.xml and passed by ref to ParamDeal, ATProc and TreeViewDeal. The
        /// local searches treat it as a list ended by the first null slot, up to 1024 entries.
        /// </summary>
        private ParamInfo[] g_astParamInfo;

        private ATProc g_stATProc;
        private ParamDeal g_stParamDeal;
        private TreeViewDeal g_stTreeViewDeal;

        /// <summary>
        /// Counts 20 ms ticks and wraps at 5, giving a 100 ms refresh.
        /// </summary>
        private UInt32 g_ulTimeTickCnt = 0;
        public MainForm()
        {
            InitializeComponent();
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // The buffer is allocated before g_OutMsg is built because any debug output locks on
            // it.
            g_aucSaveBuf = new Byte[DEBUG_BUFLEN_MAX];
            g_lSaveLen = 0;

            g_OutMsg = new DebugMsgOut(new OutDebugMsg(OutDebugMsg));
            g_OutMsg.DbgSetLevel(Properties.Settings.Default.DBGLEVEL);

            // Port names come from the Visual Basic Computer.Ports helper; with no ports the box
            // stays empty and OpenComm will fail.
            Microsoft.VisualBasic.Devices.Computer computer = new Microsoft.VisualBasic.Devices.Computer();
  
            foreach (string sPortName in computer.Ports.SerialPortNames)
            {
                ComPort.Items.Add(sPortName);
            }
            if (ComPort.Items.Count > 0)
            {
                ComPort.SelectedIndex = 0;
            }
            Parity.SelectedIndex = 0;

            XmlDocRead read = new  XmlDocRead("EnumTemplate.xml");
            read.ReadEnumTemplate(ref g_astEnumTemplateInfo);

            // The parameter array must be read before ParamDeal, ATProc and TreeViewDeal are
            // built, since each receives it by reference.
            read = new XmlDocRead("BaseParam.xml");
            read.ReadAllParam(ref g_astParamInfo);
            g_stParamDeal = new ParamDeal(ref g_astParamInfo);

            read = new XmlDocRead("TreeView.xml");
            read.ReadTreeViewCfg(tvDriver);

            // Com_SendBuf is handed over as the send routine, so ATProc output goes through the
            // same open-port check and send logging.
            g_stATProc = new ATProc(Com_SendBuf, ref g_astParamInfo, ref g_OutMsg, ref g_stParamDeal);

            // An empty setting keeps the designer's icon; the same rule applies to the title
            // below.
            if ("" != Properties.Settings.Default.ICO)
            {
                Icon = new Icon(Properties.Settings.Default.ICO);
            }

            if ("" != Properties.Settings.Default.Name)
            {
                Text = Properties.Settings.Default.Name;
            }
          

            g_stTreeViewDeal = new TreeViewDeal(ref tvDriver, ref g_stATProc, ref g_OutMsg, ref plSysParam, ref pnMain,ref g_stParamDeal);

            g_stTreeViewDeal.SetRefParamInfo(ref g_astParamInfo,ref g_astEnumTemplateInfo); 

            // Opens the debug window at startup; timer1 starts only after g_stTreeViewDeal exists
            // because every tick calls it.
            btSetShowExt(1);
            timer1.Start(); 
            cbUserInputType.SelectedIndex = 0;
            cbCameraId.SelectedIndex = 0;
        }
        /// <summary>
        /// A status of 1 shows the debug window beside the form's right edge, creating it if
        /// needed; any other value disposes it. The buffer size is the box value times 1024, so the
        /// designer default 200 gives 204800, and non-numeric text makes int.Parse throw.
        /// </summary>
        private void btSetShowExt(Byte ucStatus)
        {
            if (1 == ucStatus)
            {
                bShowExt.Text = "关闭";
                if (null == g_formDebugInfo)
                {
                    g_formDebugInfo = new DebugInfo(int.Parse(DebugMsgMaxLen.Text) * 1024, DebugMsgAutoSaveFlag.Checked);

                    g_lXposition = Left;
                    g_lYposition = Top;
                }

                g_formDebugInfo.Show(this);
                g_formDebugInfo.Location = new Point(Right, Top);
            }
            else
            {
                bShowExt.Text = "显示";

                if (null != g_formDebugInfo)
                {
                    g_formDebugInfo.Dispose();
                    g_formDebugInfo = null;
                }
            }
        }
        /// <summary>
        /// Uses the button text as its state: "显示" means the window is hidden, so a click shows it;
        /// otherwise it is disposed.
        /// </summary>
        private void bShowExt_Click(object sender, EventArgs e)
        {
            if (bShowExt.Text == "显示")
            {
                bShowExt.Text = "关闭";
                if (null == g_formDebugInfo)
                {
                    g_formDebugInfo = new DebugInfo(int.Parse(DebugMsgMaxLen.Text) * 1024, DebugMsgAutoSaveFlag.Checked);
 
                    g_lXposition = Left;
                    g_lYposition = Top;
                }

                g_formDebugInfo.Show(this);
                g_formDebugInfo.Location = new Point(Right, Top);
            }
            else
            {
                bShowExt.Text = "显示";
                if (null != g_formDebugInfo)
                {
                    g_formDebugInfo.Dispose();
                    g_formDebugInfo = null;
                }
            }
        }
        /// <summary>
        /// Only bumps the update counter; it does not touch the save buffer or the window contents.
        /// </summary>
        private void bClrDebugMsg_Click(object sender, EventArgs e)
        {
            g_ulUpdateDebugMsg++;
        }
        /// <summary>
        /// Linear search for the first entry matching both command and sub id, clearing its
        /// modified flag. The search stops at the first null slot, so entries after a gap are never
        /// reached.
        /// </summary>
        private void ClrParamMod(string szCmd, byte ucSubId)
        {
            for (uint i = 0; i < 1024; i++)
            {
                if (null == g_astParamInfo[i])
                    break;
                if (szCmd == g_astParamInfo[i].szCmd && ucSubId == g_astParamInfo[i].ucSubId)
                {
                    g_astParamInfo[i].ucModFlag = 0;
                    break;
                }
            }
        }
        /// <summary>
        /// Same search as ClrParamMod, but overwrites the entry's default string with the given
        /// value.
        /// </summary>
        private void SetParamVal(string szCmd, byte ucSubId, string szValue)
        {
            for (uint i = 0; i < 1024; i++)
            {
                if (null == g_astParamInfo[i])
                    break;
                if (szCmd == g_astParamInfo[i].szCmd && ucSubId == g_astParamInfo[i].ucSubId)
                {
                    g_astParamInfo[i].szDefault = szValue;
                    break;
                }
            }
        }
        /// <summary>
        /// The bytes are logged before the open check, so attempted sends appear in the log even
        /// while the port is closed.
        /// </summary>
        private void Com_SendBuf(Byte[] aucSendBuf,UInt16 usLen)
        {
            
            g_OutMsg.DebugOutCmd("Send:", aucSendBuf, usLen); 

            if (1 == g_lComStart)
            {
                comm.Write(aucSendBuf, 0, usLen);
             }
             else
             {
                 g_OutMsg.DebugOut("串口未打开\r\n");
             }
        }
        /// <summary>
        /// SerialPort raises this on a worker thread. BytesToRead is taken once, and each byte is
        /// passed to RecvDeal in arrival order; bytes that arrive during the loop are left for the
        /// next event.
        /// </summary>
        private void Com_DataReceived(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
   		{
		    int iLen = comm.BytesToRead;
            if (0 == iLen)
                return;

            Byte[] aucTmpBuf = new Byte[iLen];
            Byte ucChar;

            for (int i = 0; i < iLen; i++)
            {
                ucChar = (Byte)comm.ReadByte();
                aucTmpBuf[i] = ucChar;
                g_stATProc.RecvDeal(ucChar);
            }
            // Received bytes reach the log and save buffer only while the debug window exists.
            if (null != g_formDebugInfo)
            {
                OutDebugArrByte(aucTmpBuf, iLen);
            }
        }

        /// <summary>
        /// If the port is already open it returns true without applying the current settings. Any
        /// exception, such as non-numeric baud text or a missing port, gives false.
        /// </summary>
        public Boolean OpenComm()
        {
            if (false == comm.IsOpen)
            { 
                try
                {
                    comm.PortName = ComPort.Text;
                    comm.BaudRate = int.Parse(Baudrate.Text);
                    // Parity follows the combo order none, odd, even; an unexpected index falls
                    // back to none.
                    switch (Parity.SelectedIndex)
                    {
                        case 0:
                            comm.Parity = System.IO.Ports.Parity.None;
                            break;
                        case 1:
                            comm.Parity = System.IO.Ports.Parity.Odd;
                            break;
                        case 2:
                            comm.Parity = System.IO.Ports.Parity.Even;
                            break;
                        default:
                            comm.Parity = System.IO.Ports.Parity.None;
                            break;
                    }
                    comm.Open();
                    return true;
                }
                catch
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Exceptions from Close are swallowed, so the caller cannot tell whether closing failed.
        /// </summary>
        public void CloseComm()
        {
            if (true == comm.IsOpen)
            {
                try
                {
                    comm.Close();
                }
                catch  
                {
                }
            }

        }

        /// <summary>
        /// Toggles on g_lComStart. On open, the debug cap is taken from the box only when it parses
        /// and lies strictly between 20 and 10000; for example 200 is accepted, while 20 or text
        /// like "abc" keeps the previous cap.
        /// </summary>
        private void ComOpen_Click(object sender, EventArgs e)
        {
            g_ulAckTimeOut = Properties.Settings.Default.AckTimeOut;

            if (0 == g_lComStart)
            {
                try
                {
                    UInt32 ulMaxLen = 0;
                    ulMaxLen = UInt32.Parse(DebugMsgMaxLen.Text);
                    if (20 < ulMaxLen && 10000 > ulMaxLen)
                    {
                        g_ulDebugMsgLen = ulMaxLen;
                    }
                }
                catch
                {
                }
                if (OpenComm())
                {
                    g_lComStart = 1;
                    ComOpen.Text = "关闭";
                    ComPort.Enabled = false;
                    Baudrate.Enabled = false;
                    Parity.Enabled = false;
                    DebugMsgMaxLen.Enabled = false;
                }
                else
                {
                    MessageBox.Show("串口打开失败！");
                }
            }
            else
            {
                // The flag is cleared before the port closes, so Com_SendBuf stops writing first.
                g_lComStart = 0;
                CloseComm();
                ComOpen.Text = "打开";
                ComPort.Enabled = true;
                Baudrate.Enabled = true;
                Parity.Enabled = true;
                DebugMsgMaxLen.Enabled = true;
            }
        }
   
        /// <summary>
        /// Writes the first g_lSaveLen bytes only when auto-save is checked; otherwise the caller's
        /// reset drops them. The name has one-second resolution, so a second save in the same
        /// second reuses the path and File.Create overwrites it.
        /// </summary>
        private void SaveLog()
        {
            if (true == DebugMsgAutoSaveFlag.Checked)
            {
                if (false == Directory.Exists("Log"))
                {
                    Directory.CreateDirectory("Log");
                }
                  
                FileStream fs; 
                string filePath;

                filePath = "Log\\" + System.DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss") + ".txt";
                fs = File.Create(filePath);
                fs.Write(g_aucSaveBuf, 0, g_lSaveLen);
                fs.Close();
            }
        }

        /// <summary>
        /// The debug window gets every chunk before the lock is taken; only the save buffer is
        /// guarded.
        /// </summary>
        private void OutDebugArrByte(byte[] arr, int len)
        {
            if (null != g_formDebugInfo)
            {
                g_formDebugInfo.AddByteArr(arr, len);
            }
            // The port's worker thread and the UI thread both come here, so the save buffer is
            // taken by one at a time.
            lock (g_aucSaveBuf)
            {
                // For example, with 1048000 bytes held and a 1000-byte chunk, 1049000 exceeds
                // 1048576, so the buffer is saved and the chunk is copied to offset 0.
                if (DEBUG_BUFLEN_MAX < g_lSaveLen + len)
                {
                    SaveLog();
                    g_lSaveLen = 0;
                }
                Array.Copy(arr, 0, g_aucSaveBuf, g_lSaveLen, len);
                g_lSaveLen += len;

                // Second limit is the user cap in KiB (default 100, or the box value when it was
                // strictly between 20 and 10000 at port open); e.g. cap 100 gives 102400 bytes,
                // and the buffer is flushed once it holds more.
                if (g_ulDebugMsgLen * 1024 < g_lSaveLen)
                {
                    SaveLog();
                    g_lSaveLen = 0;
                }
                g_ulUpdateDebugMsg++;
            }
        }

        /// <summary>
        /// Strings are turned into bytes by ParamConvert, so text and received bytes share one
        /// buffer and one window.
        /// </summary>
        private void OutDebugMsg(string DebugMsgStr)
        {
            Byte[] arr = ParamConvert.GetByteBufFromStr(DebugMsgStr);

            OutDebugArrByte(arr, arr.Length);
        }

        /// <summary>
        /// Both handlers run on every 20 ms tick; the label refresh runs on every fifth tick.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            g_ulTimeTickCnt++;
             g_stTreeViewDeal.Time20msDeal();
            g_stATProc.Time20msDeal(); 

           if (5 <= g_ulTimeTickCnt)
            {
                g_ulTimeTickCnt = 0;

                if (0 != g_ulUpdateDebugMsg)
                {
                    g_ulUpdateDebugMsg = 0;
                }

                lbNowTime.Text = System.DateTime.Now.ToString();
                // The device clock shows two values of the EXCCLK parameter joined by a space,
                // whatever ParamDeal currently holds.
                lbTNowTime.Text = g_stParamDeal.GetValue("EXCCLK", 0 , 0) + " " + g_stParamDeal.GetValue("EXCCLK", 1, 0);
            }
        }
        /// <summary>
        /// Moves the debug window by the form's offset; a move from (100,50) to (130,40) shifts it
        /// by +30 and -10.
        /// </summary>
        private void MainForm_Move(object sender, EventArgs e)
        {
            if (null != g_formDebugInfo)
            { 
                int x, y;
                x = Left - g_lXposition;
                y = Top - g_lYposition ;

                g_formDebugInfo.Location = new Point(g_formDebugInfo.Left + x,g_formDebugInfo.Top + y);

                g_lXposition = Left;
                g_lYposition = Top;
            }
        }

        /// <summary>
        /// Packs local time as year modulo 100, month, day, hour, minute, second and DayOfWeek
        /// (Sunday is 0), then formats it as "20YY/MM/DD,hh:mm:ss,w" for EXCCLK.
        /// </summary>
        private void btSetTime_Click(object sender, EventArgs e)
        {
            UInt16 usIndex = 0;
           
          
            Byte[] aucBuf = new Byte[64];
            aucBuf[usIndex++] = (byte)(System.DateTime.Now.Year % 100);
            aucBuf[usIndex++] = (byte)(System.DateTime.Now.Month);
            aucBuf[usIndex++] = (byte)(System.DateTime.Now.Day);
            aucBuf[usIndex++] = (byte)(System.DateTime.Now.Hour);
            aucBuf[usIndex++] = (byte)(System.DateTime.Now.Minute);
            aucBuf[usIndex++] = (byte)(System.DateTime.Now.Second);
            aucBuf[usIndex++] = (byte)(System.DateTime.Now.DayOfWeek);

            string[] aszValue = new string[1];
            aszValue[0] = string.Format("20{0:D2}/{1:D2}/{2:D2},{3:D2}:{4:D2}:{5:D2},{6}",
                                        aucBuf[0], aucBuf[1], aucBuf[2], aucBuf[3], aucBuf[4], aucBuf[5], aucBuf[6]);

            // One update-select flag per value in aszValue; 1 marks the single value as one to
            // send.
            Byte[] aucUpSel=new Byte [1];
   
            Array.Clear(aucUpSel, 0, aucUpSel.Length);
            aucUpSel[0] = 1;
            g_stATProc.AT_SetCmdEx("EXCCLK", aszValue, aucUpSel, 1);
        }

        private void btGetTime_Click(object sender, EventArgs e)
        {
            // Only sends the read request; the device-time label shows EXCCLK on a later timer
            // refresh.
            g_stATProc.AT_ReadCmd("EXCCLK");
        }

        /// <summary>
        /// Loads the chosen XML into the shared parameter array; any failure is shown as the full
        /// exception text.
        /// </summary>
        private void btExtLoadParam_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();

            openFileDialog1.Filter = "Xml Files (*.xml)|*.xml";
            openFileDialog1.FilterIndex = 1;
            openFileDialog1.Title = "载入参数配置文件"; 
            openFileDialog1.FileName = "param.xml";
            // Process input if the user clicked OK.
            if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    string szPathName = openFileDialog1.FileName;

                    XmlDocParam read = new XmlDocParam(szPathName);
                    read.LoadAllParam(ref g_astParamInfo);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                }
            }
        }

        /// <summary>
        /// Writes the shared parameter array to the chosen XML file; failures are shown the same
        /// way as on load.
        /// </summary>
        private void btExtSaveParam_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();

            saveFileDialog1.Filter = "Xml Files (*.xml)|*.xml";
            saveFileDialog1.FilterIndex = 1;
            saveFileDialog1.Title = "导出参数配置文件"; 
            saveFileDialog1.FileName = "param.xml"; 
            // Process input if the user clicked OK.
            if (saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    string szPathName = saveFileDialog1.FileName;

                    XmlDocParam write = new XmlDocParam(szPathName);
                    write.SaveAllParam(ref g_astParamInfo);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                }
            }
        }

        private void btOneKeyGetAll_Click(object sender, EventArgs e)
        {
            // Command, channel and active values all come from application settings.
            g_stTreeViewDeal.SendActiveCmd(Properties.Settings.Default.OneKeyReadCmd, Properties.Settings.Default.OneKeyReadChn,
                                            Properties.Settings.Default.OneKeyReadActive); 
        }

        private void btOneKeySetAll_Click(object sender, EventArgs e)
        {
             // Delegates to ATProc to send every parameter update; which entries go out is decided
             // there.
             g_stATProc.AT_UpdateAllCmd(); 
        }

        private void OutCmdFlag_CheckedChanged(object sender, EventArgs e)
        {
            if (true == OutCmdFlag.Checked)
            {
                 // The check box state reaches the debug sink as 1 or 0.
                 g_OutMsg.SetOutCmd(1);
            }
            else
            {
                 g_OutMsg.SetOutCmd(0);
            }
        }
 
        private void tvDriver_AfterSelect(object sender, TreeViewEventArgs e)
        {
            g_stTreeViewDeal.AfterSelect(sender, e);
        }

        private void tvDriver_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            g_stTreeViewDeal.BeforeExpand(sender, e); 
        }

        /// <summary>
        /// Registered with ATProc as the callback that loads an image file path into the picture
        /// box.
        /// </summary>
        private void PlayPhoto(string szFileName)
        {
            pbPhoto.Load(szFileName);
        }

        /// <summary>
        /// Clears the old image and registers PlayPhoto before sending. The camera index is
        /// 0-based, so "摄像头1" sends "PHOTO=0".
        /// </summary>
        private void btCameraPhoto_Click(object sender, EventArgs e)
        {
            pbPhoto.Image = null;
            g_stATProc.RegCallBackPlayPhoto(PlayPhoto);

            string szCmd;
            szCmd = string.Format("PHOTO={0}", cbCameraId.SelectedIndex);
            g_stATProc.AT_RunCmd(szCmd);
        }

        private void btSendUserCmd_Click(object sender, EventArgs e)
        {
            byte[] aucBuf = new Byte[1024];
            UInt32 ulLen = 0;

            // AT mode appends a carriage return (13), so "AT" becomes 3 bytes; string mode sends
            // the text bytes as they are.
            if (0 == cbUserInputType.SelectedIndex)//"AT指令"
            {
                aucBuf = ParamConvert.GetByteBufFromStr(tbUserInput.Text);
                Byte[] aucTmpBuf;
                aucTmpBuf = new Byte[aucBuf.Length + 1];
                Array.Copy(aucBuf, 0, aucTmpBuf, 0, aucBuf.Length);
                aucTmpBuf[aucBuf.Length] = 13;
                aucBuf = aucTmpBuf;
                ulLen = (UInt32)aucBuf.Length;
            }
            else if (1 == cbUserInputType.SelectedIndex)//字符串
            {
                aucBuf = ParamConvert.GetByteBufFromStr(tbUserInput.Text);
                ulLen = (UInt32)aucBuf.Length;
            }
            else//"HEX"
            {
                // HEX text is parsed into the 1024-byte buffer with 1024 as the limit; the
                // returned count is the length that gets sent.
                ulLen = ParamConvert.GetHexBufFromStr(tbUserInput.Text, aucBuf, 1024);
            }
            // The length is cast to UInt16 because that is the type Com_SendBuf takes.
            Com_SendBuf(aucBuf, (UInt16)ulLen);
        }

    }
}
