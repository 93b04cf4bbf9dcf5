/*
 * Shows a value as one checkbox per bit, eight to a column, and reports edits back through a
 * callback. A tick runs checkBox_CheckedChanged, which rebuilds the value in CallBack_WriteValue
 * and, if it changed, reports it through BitView_Leave; leaving the control reports too. The first
 * constructor reports a UInt32 through UpdateBitValue. The string constructors parse a decimal
 * string, place the boxes in a group box and report the value as a decimal string. UpdateChecked
 * redraws the boxes from a new value without reporting.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DranoLor
{
    public class BitView : UserControl
    {
        #region PRI
        /// <summary>
        /// Current value; bit i maps to checkBox[i].
        /// </summary>
        public UInt32 g_ulValue;
        public Byte g_ucBitCnt;

        /// <summary>
        /// Boxes per column; BIT_XOFFSET_MAX and BIT_YOFFSET_MAX are the column and row pitch in
        /// pixels.
        /// </summary>
        private const int BIT_CNT_MAX = 8;
        private const int BIT_XOFFSET_INIT = 4;
        private const int BIT_YOFFSET_INIT = 16;
        private const int BIT_XOFFSET_MAX = 125;
        private const int BIT_YOFFSET_MAX = 20;


        private CheckBox[] checkBox;
        UpdateBitValue g_funUpdateBitValue;


        /// <summary>
        /// 0 reports through g_funUpdateBitValue as a number; 1 reports through
        /// g_funUpdateBitszValue as a decimal string.
        /// </summary>
        private Byte g_ucValueType = 0;
        // 1 while UpdateChecked sets the boxes, so their changes are not reported.
        private Byte g_ucUpdateChecked = 0;
        private UpdateBitszValue g_funUpdateBitszValue;
        public String szText = "";


        private GroupBox gbBitView;
        #endregion

        #region PUB

        public Button btOk;
        #endregion

        /// <summary>
        /// Designer constructor: it creates no boxes and leaves g_ucBitCnt at 0, so UpdateChecked
        /// and CallBack_WriteValue loop zero times.
        /// </summary>
        public BitView()
        {
            InitializeComponent();
        }



        //Init
        public BitView(UInt32 ulValue, Byte ucBitCnt, String[] astrBitInfo, UpdateBitValue funUpdate)
        {
            // Every eighth box starts a new column 125 px to the right and resets t. t grows 20 px
            // per box, and l keeps the tallest column. For 16 bits, boxes 0 to 7 sit at x 3 and
            // boxes 8 to 15 at x 128; t and l end at 160, giving Width 250 and Height 320.
            // astrBitInfo may be shorter than the bit count; missing or null labels get a fixed
            // placeholder text.
            Int32 l, t, w;
            t = 0;
            w = 0;
            l = 0;

            InitializeComponent();

            g_ulValue = ulValue;
            g_ucBitCnt = ucBitCnt;
            g_funUpdateBitValue = funUpdate;



            checkBox = new CheckBox[ucBitCnt];
            for (Byte i = 0; i < ucBitCnt; i++)
            {
                if (0 == i)
                {
                    //first
                }
                else
                {
                    if (0 == (i % BIT_CNT_MAX))
                    {
                        w += BIT_XOFFSET_MAX;
                        t = 0;
                    }
                    
                }

                checkBox[i] = new CheckBox();
                this.checkBox[i].AutoSize = true;
                // Initial Checked states are set before the handler is attached, so building the
                // view reports nothing.
                if (0 != (g_ulValue & (0x00000001 << i)))
                {
                    checkBox[i].Checked = true;
                }
                else
                {
                    checkBox[i].Checked = false;
                }

                checkBox[i].Location = new Point(3 + w, 3 + t);
                checkBox[i].Name = "checkBox" + i.ToString();
                checkBox[i].Size = new System.Drawing.Size(72, 16);
                checkBox[i].TabIndex = i;

                if ((i < astrBitInfo.Length) && (null != astrBitInfo[i]))
                {
                    checkBox[i].Text = astrBitInfo[i];
                }
                else
                {
                    checkBox[i].Text = "未知";
                }
                checkBox[i].UseVisualStyleBackColor = true;

                checkBox[i].CheckedChanged += new EventHandler(checkBox_CheckedChanged);

                this.Controls.Add(checkBox[i]);

                t += BIT_YOFFSET_MAX;
                if (l < t)
                {
                    l = t;
                }


            }

            this.Width = w + BIT_XOFFSET_MAX;
            this.Height = t + l;
        }

        //Init
        public BitView(String szInfo, String szValue, Byte ucBitCnt, String[] astrBitInfo, UpdateBitszValue funUpdateStr)
        {
            // Same layout as the numeric constructor, but inside gbBitView, and the control is 8
            // px larger than the box each way. UInt32.Parse throws unless szValue is a decimal
            // number in UInt32 range.
            Int32 l, t, w;
            
            t = 0;
            w = 0;
            l = 0;


            InitializeComponent();
            

            g_ucValueType = 1;
            szText = szValue;
            g_ulValue = UInt32.Parse(szValue);
            g_ucBitCnt = ucBitCnt;
            g_funUpdateBitszValue = funUpdateStr;


            gbBitView = new GroupBox();
            gbBitView.Location = new System.Drawing.Point(3, 3);
            gbBitView.Name = "gbBitView";
            gbBitView.Size = new System.Drawing.Size(82, 56);
            gbBitView.TabIndex = 1;
            gbBitView.TabStop = false;
            gbBitView.Text = "groupBox1";
            this.Controls.Add(this.gbBitView);

            checkBox = new CheckBox[ucBitCnt];
            for (Byte i = 0; i < ucBitCnt; i++)
            {
                if (0 == i)
                {
                    //first
                }
                else
                {
                    if (0 == (i % BIT_CNT_MAX))
                    {
                        w += BIT_XOFFSET_MAX;
                        t = 0;
                    }

                }

                checkBox[i] = new CheckBox();
                this.checkBox[i].AutoSize = true;
                if (0 != (g_ulValue & (0x00000001 << i)))
                {
                    checkBox[i].Checked = true;
                }
                else
                {
                    checkBox[i].Checked = false;
                }

                checkBox[i].Location = new Point(3 + w, 3 + t);
                checkBox[i].Name = "checkBox" + i.ToString();
                checkBox[i].Size = new System.Drawing.Size(72, 16);
                checkBox[i].TabIndex = i;

                if ((i < astrBitInfo.Length) && (null != astrBitInfo[i]))
                {
                    checkBox[i].Text = astrBitInfo[i];
                }
                else
                {
                    checkBox[i].Text = "未知";
                }
                checkBox[i].UseVisualStyleBackColor = true;

                checkBox[i].CheckedChanged += new EventHandler(checkBox_CheckedChanged);

                gbBitView.Controls.Add(checkBox[i]);

                t += BIT_YOFFSET_MAX;
                if (l < t)
                {
                    l = t;
                }


            }

            gbBitView.Width = w + BIT_XOFFSET_MAX;
            gbBitView.Height = t + l;
            gbBitView.Top = 0;
            gbBitView.Left = 0;

            this.Width = gbBitView.Width + 8;
            this.Height = gbBitView.Height + 8;


            btOk.Visible = false;

            gbBitView.Text = szInfo;
        }



        //Init
        public BitView(String szInfo, String szValue, Byte ucBitCnt, String[] astrBitInfo)
        {
            // Columns here are as wide as the widest box read so far: at each eighth box, l moves
            // right by w. Rows start 16 px down to leave room for the group box caption; 8 bits
            // end with h = 16 + 8 × 20 = 176, so the box is 192 px tall. No callback is stored, so
            // edits only update szText.
            Int32 l, t, w, h;

            t = BIT_YOFFSET_INIT;
            h = BIT_YOFFSET_INIT;
            l = BIT_XOFFSET_INIT;
            w = 0;

            InitializeComponent();


            g_ucValueType = 1;
            szText = szValue;
            g_ulValue = UInt32.Parse(szValue);
            g_ucBitCnt = ucBitCnt;
            g_funUpdateBitszValue = null;


            gbBitView = new GroupBox();
            gbBitView.Location = new System.Drawing.Point(3, 3);
            gbBitView.Name = "gbBitView";
            gbBitView.Size = new System.Drawing.Size(82, 56);
            gbBitView.TabIndex = 1;
            gbBitView.TabStop = false;
            gbBitView.Text = "groupBox1";
            this.Controls.Add(this.gbBitView);

            checkBox = new CheckBox[ucBitCnt];
            for (Byte i = 0; i < ucBitCnt; i++)
            {
                if (0 == i)
                {
                    //first
                }
                else
                {
                    if (0 == (i % BIT_CNT_MAX))
                    {
                        l += w;
                        t = BIT_YOFFSET_INIT;
                    }

                }

                checkBox[i] = new CheckBox();
                this.checkBox[i].AutoSize = true;
                if (0 != (g_ulValue & (0x00000001 << i)))
                {
                    checkBox[i].Checked = true;
                }
                else
                {
                    checkBox[i].Checked = false;
                }

                checkBox[i].Location = new Point(3 + l, 3 + t);
                checkBox[i].Name = "checkBox" + i.ToString();
                checkBox[i].Size = new System.Drawing.Size(72, 16);
                checkBox[i].TabIndex = i;

                if ((i < astrBitInfo.Length) && (null != astrBitInfo[i]))
                {
                    checkBox[i].Text = astrBitInfo[i];
                }
                else
                {
                    checkBox[i].Text = "未知";
                }
                if (w < checkBox[i].Width)
                {
                    w = checkBox[i].Width;
                }
                checkBox[i].UseVisualStyleBackColor = true;

                checkBox[i].CheckedChanged += new EventHandler(checkBox_CheckedChanged);

                gbBitView.Controls.Add(checkBox[i]);

                t += BIT_YOFFSET_MAX;
                if (h < t)
                {
                    h = t;
                }


            }

            gbBitView.Width = (l + w + BIT_XOFFSET_INIT);
            gbBitView.Height = (h + BIT_YOFFSET_INIT);
            gbBitView.Top = 0;
            gbBitView.Left = 0;

            this.Width = gbBitView.Width + 8;
            this.Height = gbBitView.Height + 8;


            btOk.Visible = false;

            gbBitView.Text = szInfo;

        }
        //Update
        public void UpdateChecked(UInt32 ulValue)
        {
            UInt32 ulStep = 0x00000001;

            g_ulValue = ulValue;

            // The flag is set before the loop and cleared after it, so the CheckedChanged events
            // raised here do not report. g_ulValue is set first, so a later CallBack_WriteValue
            // sees this value as unchanged.
            g_ucUpdateChecked = 1;
            for (Byte i=0; i< g_ucBitCnt; i++)
            {
                if (0 != (ulValue & ulStep))
                {
                    checkBox[i].Checked = true;
                }
                else
                {
                    checkBox[i].Checked = false;
                }

                ulStep <<= 1;
            }
            g_ucUpdateChecked = 0;
        }

        /// <summary>
        /// Rebuilds the value from the boxes, bit i from checkBox[i]; ticking boxes 0 and 2 gives
        /// 5. It reports and returns true only when the result differs from g_ulValue, so a tick
        /// that leaves the value unchanged reports nothing.
        /// </summary>
        private Boolean CallBack_WriteValue()
        {
            Byte i;
            UInt32 ulStep;
            UInt32 ulValue = 0;

            ulStep = 0x00000001;

            for (i = 0; i < g_ucBitCnt; i++)
            {
                if (checkBox[i].Checked)
                {
                    ulValue |= ulStep;
                }

                ulStep <<= 1;
            }

            if (ulValue != g_ulValue)
            {
                g_ulValue = ulValue;
                BitView_Leave(null, null);
                return(true);
            }
            return(false);
        }

        /// <summary>
        /// With OK hidden, every tick reports at once. With OK shown, reporting waits for the
        /// button. A refresh through UpdateChecked reports nothing.
        /// </summary>
        private void checkBox_CheckedChanged(object sender, EventArgs e)
        {
            if (!btOk.Visible && (0 == g_ucUpdateChecked))
            {
                CallBack_WriteValue();
            }

        }

        /// <summary>
        /// Also the control's Leave handler, so moving focus away reports the current value even
        /// when nothing changed. In string mode szText is refreshed before the callback.
        /// </summary>
        private void BitView_Leave(object sender, EventArgs e)
        {
            if (0 == g_ucValueType)
            {
                //Value Change CallBack.         
                if (null != g_funUpdateBitValue)
                {
                    g_funUpdateBitValue(g_ucBitCnt, g_ulValue);
                }
            }
            else
            {
                szText = g_ulValue.ToString();
                if (null != g_funUpdateBitszValue)
                {
                    g_funUpdateBitszValue(g_ucBitCnt, g_ulValue.ToString());
                }
            }
        }

        /// <summary>
        /// When the value is unchanged, CallBack_WriteValue reports nothing and the click reports
        /// it here, so each click reports exactly once.
        /// </summary>
        private void btOk_Click(object sender, EventArgs e)
        {
            if (!CallBack_WriteValue())
            {
                BitView_Leave(null, null);
            }
        }

        #region 组件设计器生成的代码

	private System.ComponentModel.IContainer components = null;

	/// <summary> 
	/// 清理所有正在使用的资源。
	/// </summary>
	/// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
	protected override void Dispose(bool disposing) {
		if (disposing && (components != null)) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}

    /// <summary>
    /// Every constructor calls this first, so btOk exists, hidden, before the string constructors
    /// touch it; Leave is wired to BitView_Leave here.
    /// </summary>
    private void InitializeComponent()
    {
        this.btOk = new System.Windows.Forms.Button();
        this.SuspendLayout();
        // 
        // btOk
        // 
        this.btOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btOk.Location = new System.Drawing.Point(392, 141);
        this.btOk.Name = "btOk";
        this.btOk.Size = new System.Drawing.Size(75, 23);
        this.btOk.TabIndex = 0;
        this.btOk.Text = "确认";
        this.btOk.UseVisualStyleBackColor = true;
        this.btOk.Visible = false;
        this.btOk.Click += new System.EventHandler(this.btOk_Click);
        // 
        // BitView
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.btOk);
        this.Name = "BitView";
        this.Size = new System.Drawing.Size(470, 167);
        this.Leave += new System.EventHandler(this.BitView_Leave);
        this.ResumeLayout(false);

    }


        #endregion
    }
}
