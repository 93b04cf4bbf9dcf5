/*
 * Debug log window. Bytes handed to AddByteArr are appended to a bounded buffer that drops its
 * oldest bytes when full, and a timer redraws the whole buffer as GB2312 text or hex. Each redraw
 * searches only the bytes added since the last one for the enabled catch keywords; a hit flashes
 * the form red and appends that text to a side pane. AddByteArr and the timer share the buffer and
 * its two offsets under a lock on the buffer. Double-clicking the log pauses and resumes redraws,
 * and catch mode decides whether the side pane is shown.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace DranoLor
{
    public partial class DebugInfo : Form
    {
        private const String g_szHexToStr = "0123456789ABCDEF";
        Color g_colorBackDefault;

        /// <summary>
        /// Upper bound on the buffer; AddByteArr also caps writes at 256K.
        /// </summary>
        private int g_lMaxSize = 102400;
        /// <summary>
        /// g_lOffset ends the valid bytes and g_lOldOffset ends those already searched for
        /// keywords, so the range between them is new since the last redraw.
        /// </summary>
        private int g_lOffset = 0;
        private int g_lOldOffset = 0;
        private bool g_bSaveFlag = false;
        /// <summary>
        /// Also the object both AddByteArr and the timer lock on.
        /// </summary>
        private byte[] g_aucBuf = new byte[10240];
        /// <summary>
        /// Set when a redraw is due; the timer clears it.
        /// </summary>
        private bool g_bUpdateFlag = false;
        /// <summary>
        /// 0 redraws normally; 1 means paused by a double-click.
        /// </summary>
        private byte g_ucStatus = 0;

        public DebugInfo()
        {
            InitializeComponent();
        }


        public DebugInfo(Int32 lMaxSize, Boolean bSaveFlag)
        {
            g_lMaxSize = lMaxSize;
            g_bSaveFlag = bSaveFlag;

            if (null != g_aucBuf)
            {
                g_aucBuf = null;
            }

            // The buffer is sized to lMaxSize.
            g_aucBuf = new Byte[g_lMaxSize];
            Array.Clear(g_aucBuf, 0, g_aucBuf.Length);

            // Only the first five of the 32 catch slots are loaded from settings; the arrays,
            // though declared further down, are created by their initializers before this body
            // runs.
            int index = 0;
            g_barrCatch[index] = DranoLor.Properties.Settings.Default.Catch1;
            g_strarrCatchKeyWord[index] = DranoLor.Properties.Settings.Default.CatchKeyWord1;
            index++;
            g_barrCatch[index] = DranoLor.Properties.Settings.Default.Catch2;
            g_strarrCatchKeyWord[index] = DranoLor.Properties.Settings.Default.CatchKeyWord2;
            index++;
            g_barrCatch[index] = DranoLor.Properties.Settings.Default.Catch3;
            g_strarrCatchKeyWord[index] = DranoLor.Properties.Settings.Default.CatchKeyWord3;
            index++;
            g_barrCatch[index] = DranoLor.Properties.Settings.Default.Catch4;
            g_strarrCatchKeyWord[index] = DranoLor.Properties.Settings.Default.CatchKeyWord4;
            index++;
            g_barrCatch[index] = DranoLor.Properties.Settings.Default.Catch5;
            g_strarrCatchKeyWord[index] = DranoLor.Properties.Settings.Default.CatchKeyWord5;

            InitializeComponent();
            this.richtbDebug.Text = "";
            this.UpdateCatchMode();
            g_colorBackDefault = this.BackColor;
        }

        /// <summary>
        /// Catch mode is on when any of the first five flags is set, and the layout is redone right
        /// away.
        /// </summary>
        private void UpdateCatchMode()
        {
            int i;
            int cnt = 5;
            for (i = 0; i < cnt; i++)
            {
                if (g_barrCatch[i] == true)
                {
                    break;
                }
            }
            if (i == cnt)
            {
                g_bCatchMode = false;
            }
            else
            {
                g_bCatchMode = true;
            }

            DebugInfo_SizeChanged(null, null);
        }

        private void btClear_Click(object sender, EventArgs e)
        {
            // 强制置零
            lock (g_aucBuf)
            {
                // AddByteArr calls this while it already holds the lock; a C# lock is re-entrant
                // on the same thread, so this does not block.
                Array.Clear(g_aucBuf, 0, g_aucBuf.Length);
                g_lOffset = 0;
                g_lOldOffset = 0;
            }
            for (int i = 0; i < 32; i++)
            {
                g_larrCatchCnt[i] = 0;
            }
            this.richtbDebug.Text = "";
            tbSelectText.Text = "";
        }

        public void AddByteArr(byte[] arr, int lLen)
        {
            // Writes are capped at 256K or g_lMaxSize, whichever is smaller; lLen must not exceed
            // that cap, or the shift length below turns negative.
            int lWriteMax = 256 * 1024;		// 256K

            if (lWriteMax > g_lMaxSize)
            {
                lWriteMax = g_lMaxSize;
            }

            // Bytes may come from the port's worker thread while the timer reads the buffer, so
            // the buffer and its offsets are taken by one at a time.
            lock (g_aucBuf)
            {
                if (lWriteMax < g_lOffset)
                {
                    btClear_Click(null, null);
                }

                int lWriteFree = lWriteMax - g_lOffset;

                if (lWriteFree < lLen)
                {
                    // 重新拷贝
                    int lCopyOffset = lLen - lWriteFree;
                    // Drops just enough of the oldest bytes to fit the new ones. With a cap of
                    // 102400, offset 102000 and lLen 1000, 400 are free, so 600 are dropped, the
                    // rest moves to the front and the offset becomes 101400; the append then
                    // brings it to 102400.
                    Array.Copy(g_aucBuf, lCopyOffset, g_aucBuf, 0, g_lOffset - lCopyOffset);
                    g_lOffset -= lCopyOffset;

                    // The searched mark moves with the data; if it pointed into dropped bytes it
                    // restarts at 0, so the next keyword scan covers everything kept.
                    if (g_lOldOffset >= lCopyOffset)
                    {
                        g_lOldOffset -= lCopyOffset;
                    }
                    else
                    {
                        g_lOldOffset = 0;
                    }
                }

                Array.Copy(arr, 0, g_aucBuf, g_lOffset, lLen);
                g_lOffset += lLen;
            }

            // The label is set on the UI thread through Invoke, which waits until it has run.
            lbOutInfoLen.Invoke(
                new UpdateOutInfoLen(() =>
                {
                    lbOutInfoLen.Text = g_lOffset.ToString();
                })
            );

            // The timer does the redraw; this only marks one as due.
            g_bUpdateFlag = true;
        }

        private void textBox1_MouseCaptureChanged(object sender, EventArgs e)
        {
        }

        private String ByteToHex(byte value)
        {
            String sReturn = " ";
            // 0x3A gives " 3A": a space, then the high and low nibble digits.
            sReturn = sReturn + g_szHexToStr[(value >> 4) & 0x0F];
            sReturn = sReturn + g_szHexToStr[value & 0x0F];
            return sReturn;
        }

        private String ByteArrToHex(byte[] arr, int offset, int len)
        {
            // A range past the end gives an empty string.
            if (offset + len > arr.Length)
            {
                return "";
            }

            String szReturn = "";
            for (int i = 0; i < len; i++)
            {
                szReturn += ByteToHex(arr[offset + i]);
            }

            return szReturn;
        }

        private void ShowDebugText(String str)
        {
            this.richtbDebug.Text = str;
            this.richtbDebug.SelectionStart = this.richtbDebug.Text.Length;
            this.richtbDebug.SelectionLength = 0;
            this.richtbDebug.ScrollToCaret();
        }

        private void CatchKeyWordChk(String str)
        {
            int i;
            int cnt;
            int j = -1;
            int found = 0;
            // Scans all 32 slots; each enabled slot with text counts hits that do not overlap,
            // because the search restarts after each one, so "AA" in "AAA" counts once.
            for (i = 0; i < 32; i++)
            {
                if (g_barrCatch[i] == true && !String.IsNullOrEmpty(g_strarrCatchKeyWord[i]))
                {
                    cnt = 0;
                    while (cnt < str.Length)
                    {
                        j = str.IndexOf(g_strarrCatchKeyWord[i], cnt);
                        if (-1 != j)
                        {
                            cnt = j + g_strarrCatchKeyWord[i].Length;
                            found++;
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }
            if (0 != found)
            {

                // The red lasts until the next tick restores the default colour; the whole new
                // chunk, not just the keyword, goes to the side pane.
                this.BackColor = Color.Red;

                this.tbSelectText.Text += str;
                this.tbSelectText.SelectionStart = this.tbSelectText.Text.Length;
                this.tbSelectText.SelectionLength = 0;
                this.tbSelectText.ScrollToCaret();
            }
        }

        public String ByteArrToString(Byte[] aucData, int offset, int len)
        {
            // 将ucBuff内的数如果为0的话就转换为空格，然后显示出来
            Byte[] aucTransData;

            if (offset + len > aucData.Length)
            {
                return "";
            }

            aucTransData = new byte[len];
            for (int i = 0; i < len; i++)
            {
                if (aucData[offset + i] == 0)
                {
                    aucTransData[i] = 32;
                }
                else
                {
                    aucTransData[i] = aucData[offset + i];
                }
            }

            // 按照GB2312的方式进行转换      

            Encoding srcEncoding = Encoding.GetEncoding("gb2312");    //源编码格式      
            Encoding dstEncoding = Encoding.UTF8;                    //目标编码格式      
            byte[] dstbytes = Encoding.Convert(srcEncoding, dstEncoding, aucTransData);    //执行编码转换      

            string outString = dstEncoding.GetString(dstbytes);

            return outString;
        }

        private string ByteArrToString(Byte ucType, byte[] arr, int offset, int len)
        {
            // 0 gives text and anything else hex, following the hex box.
            if (0 == ucType)
            {
                return ByteArrToString(arr, offset, len);
            }
            else
            {
                return ByteArrToHex(arr, offset, len);
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Restoring the colour on every tick makes a keyword hit's red flash last one tick.
            if (this.BackColor != g_colorBackDefault)
            {
                this.BackColor = g_colorBackDefault;
            }

            // Counts ticks since the last redraw, up to 5; at the timer's default 100 ms interval
            // that is the 500 ms named below.
            if (5 > g_lUpdateTickCnt)
            {
                g_lUpdateTickCnt++;
            }
            // 如果有更新标记，并且不是暂停，并且大于500ms，则触发更新。
            if (g_bUpdateFlag == true && g_ucStatus == 0 && 5 <= g_lUpdateTickCnt)
            {
                g_bUpdateFlag = false;
                g_lUpdateTickCnt = 0;

                byte ucType;

                if (true == cbHEX.Checked)
                {
                    ucType = 1;
                }
                else
                {
                    ucType = 0;
                }

                // 首先要先计算是哪一部分已经过期了。

                lock (g_aucBuf)
                {
                    if (g_lOldOffset == g_lOffset)
                    {
                        // No new bytes, as after the hex box is toggled: only the whole text is
                        // redrawn.
                        ShowDebugText(ByteArrToString(ucType, g_aucBuf, 0, g_lOffset));
                        return;
                    }

                    // A mark beyond the data restarts at 0, so the new range never has a negative
                    // length.
                    if (g_lOldOffset > g_lOffset)
                    {
                        g_lOldOffset = 0;
                    }


                    // 先处理需要追加到底和监控的部分。
                    String szText;
                
                    // 并在指定部分增加关键字不滚动
                    szText = ByteArrToString(ucType, g_aucBuf, g_lOldOffset, g_lOffset - g_lOldOffset);

                    // The mark moves before the keyword check, so the same bytes are not searched
                    // twice.
                    g_lOldOffset = g_lOffset;

                    // 目前是监控不滚动，都显示。
                    CatchKeyWordChk(szText);

                    // 然后处理其他部分不需要追加，而且需要移动到基点的部分

                    szText = ByteArrToString(ucType, g_aucBuf, 0, g_lOffset);
                    // The whole buffer is decoded and shown on every redraw, with the caret at the
                    // end.
                    ShowDebugText(szText);
                }

            }
        }

        private void cbHEX_CheckedChanged(object sender, EventArgs e)
        {
            // Only flags a redraw; with no new bytes, the tick redraws the whole text in the new
            // format.
            g_bUpdateFlag = true;
        }

        private void textBox1_MouseCaptureChanged(object sender, MouseEventArgs e)
        {
            // 暂停更新
            if (g_ucStatus == 0)
                g_ucStatus = 1;
            else
                g_ucStatus = 0;

            if (g_ucStatus == 0)
            {
                label1.Text = "正常";
                label1.ForeColor = Color.Black;
            }
            else
            {
                label1.Text = "暂停";
                label1.ForeColor = Color.Red;
            }
        }

        /// <summary>
        /// Public catch flags, keywords and counters, 32 slots each; UpdateCatchMode checks only
        /// the first five flags, while CatchKeyWordChk reads all 32.
        /// </summary>
        public bool[] g_barrCatch = new bool[32];
        public String[] g_strarrCatchKeyWord = new String[32];
        public int[] g_larrCatchCnt = new int[32];
        /// <summary>
        /// True while the side pane is shown.
        /// </summary>
        bool g_bCatchMode = false;
        private int g_lUpdateTickCnt = 0;

        private void btExt_Click(object sender, EventArgs e)
        {
            // 弹出窗口
            DebugExtForm frmDebug = new DebugExtForm(this);

            // After the modal dialog closes, catch mode and the layout are recomputed from the
            // flags.
            frmDebug.ShowDialog();
            frmDebug.Dispose();
            UpdateCatchMode();
        }

        /// <summary>
        /// While paused, redraw requests stay pending in g_bUpdateFlag and are served on the first
        /// eligible tick after resuming.
        /// </summary>
        private void richtbDebug_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // 暂停更新
            if (g_ucStatus == 0)
                g_ucStatus = 1;
            else
                g_ucStatus = 0;

            if (g_ucStatus == 0)
            {
                label1.Text = "正常";
                label1.ForeColor = Color.Black;
            }
            else
            {
                label1.Text = "暂停";
                label1.ForeColor = Color.Red;
            }
        }

        private void DebugInfo_SizeChanged(object sender, EventArgs e)
        {
            // Catch mode gives the log 60% of the client width below the 35-pixel bar: a client
            // width of 640 gives a 384-pixel log and, after the 3-pixel gap, a 253-pixel side
            // pane. Setting Width here raises SizeChanged again, and that pass finds the width
            // already in range.
            int iPaneTop = 35;
            if (true == g_bCatchMode)
            {
                if (650 > this.Width)
                {
                    this.Width = 650;
                }
                this.richtbDebug.Top = iPaneTop;
                this.richtbDebug.Left = 0;
                this.richtbDebug.Width = this.ClientSize.Width * 6 / 10;
                this.richtbDebug.Height = this.ClientSize.Height - iPaneTop;

                this.tbSelectText.Top = this.richtbDebug.Top;
                this.tbSelectText.Left = this.richtbDebug.Left + this.richtbDebug.Width + 3;
                this.tbSelectText.Width = this.ClientSize.Width - 3 - this.richtbDebug.Width;
                this.tbSelectText.Height = this.richtbDebug.Height;
                this.tbSelectText.Visible = true;
            }
            else
            {
                // Without catch mode the form is kept at most 400 wide and the side pane is
                // hidden.
                if (400 < this.Width)
                {
                    this.Width = 400;
                }
                this.richtbDebug.Top = iPaneTop;
                this.richtbDebug.Left = 0;
                this.richtbDebug.Width = this.ClientSize.Width;
                this.richtbDebug.Height = this.ClientSize.Height - iPaneTop;

                this.tbSelectText.Visible = false;
            }
        }
    }
}
