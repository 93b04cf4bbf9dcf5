/*
 * Edits the keyword capture settings kept in a DebugInfo object passed in by the caller. The
 * DebugInfo constructor builds CATCH_CNT_MAX rows inside groupBox1, each with a checkbox, a label
 * and a text box, and fills them from that object's flag and keyword arrays. When the form closes,
 * the rows are written back into the same object and saved to the application settings.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DranoLor
{
    public partial class DebugExtForm : Form
    {
        /// <summary>
        /// Sets the number of capture rows, which sizes the control arrays and bounds both loops.
        /// The DebugInfo arrays must hold at least this many entries.
        /// </summary>
        private const int CATCH_CNT_MAX = 5;      /*关键字捕获最大值*/
        private DebugInfo g_formDbinfo = null;/*调试信息结构*/
        /// <summary>
        /// Entry i in each control array belongs to row i and matches index i of the DebugInfo
        /// arrays.
        /// </summary>
        private TextBox[] tbCatchKeyWord = new TextBox[CATCH_CNT_MAX];    /*捕捉关键字*/
        private Label[] lbKeyWord = new Label[CATCH_CNT_MAX];                 /*标识*/
        private CheckBox[] cbCatch = new CheckBox[CATCH_CNT_MAX];         /*是否捕捉*/

        /*
            函数名:DebugExtForm       
            功能描述:构造函数，窗口信息初始化
            参数:
            所属模块:Debug程序模块
            返回值:无
        */
        public DebugExtForm()
        {    
            InitializeComponent();
        }

        /*
            函数名:DebugExtForm       
            功能描述:构造函数，窗口信息初始化
            参数:无
            所属模块:DebugExt程序模块
            返回值:无
        */
        public DebugExtForm(DebugInfo formDbinfo)
        {
            g_formDbinfo = null;    /*调试信息结构*/    
            tbCatchKeyWord = new TextBox[CATCH_CNT_MAX];    /*捕捉关键字*/
            lbKeyWord = new Label[CATCH_CNT_MAX];               /*标识*/
            cbCatch = new CheckBox[CATCH_CNT_MAX];          /*是否捕捉*/
            components = null;

            g_formDbinfo = formDbinfo;

            InitializeComponent();

            // Sets the vertical pitch between rows. Row 2, for example, puts its text box at y
            // 18+50=68, its label at 72 and its checkbox at 70, so the shorter label and checkbox
            // line up with the text box.
            int unit = 25;
            for (int ulLoop = 0; ulLoop < CATCH_CNT_MAX; ulLoop++)
            {
                tbCatchKeyWord[ulLoop] = new TextBox();
                lbKeyWord[ulLoop] = new Label();
                cbCatch[ulLoop] = new CheckBox();

                this.groupBox1.Controls.Add(tbCatchKeyWord[ulLoop]);
                this.groupBox1.Controls.Add(lbKeyWord[ulLoop]);
                this.groupBox1.Controls.Add(cbCatch[ulLoop]);

			    // 
			    // tbCatchKeyword
			    // 
			    this.tbCatchKeyWord[ulLoop].Location = new System.Drawing.Point(107, 18 + (unit*ulLoop));
                this.tbCatchKeyWord[ulLoop].Name = "tbCatchKeyWord" + ulLoop;
			    this.tbCatchKeyWord[ulLoop].Size = new System.Drawing.Size(128, 21);
			    this.tbCatchKeyWord[ulLoop].TabIndex = 2;
			    // 
			    // label
			    // 
			    this.lbKeyWord[ulLoop].AutoSize = true;
                this.lbKeyWord[ulLoop].Location = new System.Drawing.Point(60, 22 + (unit*ulLoop));
                this.lbKeyWord[ulLoop].Name = "label" + ulLoop;
			    this.lbKeyWord[ulLoop].Size = new System.Drawing.Size(41, 12);
			    this.lbKeyWord[ulLoop].TabIndex = 1;
			    this.lbKeyWord[ulLoop].Text = "关键字";
			    // 
			    // cbCatch
			    // 
			    this.cbCatch[ulLoop].AutoSize = true;
                this.cbCatch[ulLoop].Location = new System.Drawing.Point(6, 20 + (unit * ulLoop)); 
                this.cbCatch[ulLoop].Name = "cbCatch" + ulLoop;					
			    this.cbCatch[ulLoop].Size = new System.Drawing.Size(54, 16);
			    this.cbCatch[ulLoop].TabIndex = 0;
                this.cbCatch[ulLoop].Text = "捕捉" + ulLoop;
			    this.cbCatch[ulLoop].UseVisualStyleBackColor = true;
                // Rows start from the values DebugInfo holds now, so reopening the form shows the
                // last written state.
                this.cbCatch[ulLoop].Checked = g_formDbinfo.g_barrCatch[ulLoop];
                this.tbCatchKeyWord[ulLoop].Text = g_formDbinfo.g_strarrCatchKeyWord[ulLoop];
            }
        }
        
        /*
            函数名:DebugExtForm_FormClosing      
            功能描述:窗口事件，窗口关闭事件
            参数:sender -- 消息发送者
                 e -- 事件绑定信息
            所属模块:DebugExt程序模块
            返回值:无
        */ 
        private void DebugExtForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            int ulLoop;
            for (ulLoop = 0; ulLoop < CATCH_CNT_MAX; ulLoop++)
            {
                // A checked row stores its keyword and sets the flag. An unchecked row only clears
                // the flag, so DebugInfo keeps its earlier keyword for that row.
                if (true == cbCatch[ulLoop].Checked)
                {
                    g_formDbinfo.g_strarrCatchKeyWord[ulLoop] = tbCatchKeyWord[ulLoop].Text;
                    g_formDbinfo.g_barrCatch[ulLoop] = true;
                }
                else
                {
                    g_formDbinfo.g_barrCatch[ulLoop] = false;
                }
            }

            ulLoop = 0;
            // All five rows are written to settings whatever their checked state, so unchecked
            // text is persisted even though DebugInfo kept the older keyword. Each row maps to its
            // own named setting, so changing CATCH_CNT_MAX needs matching edits here.
            DranoLor.Properties.Settings.Default.Catch1 = cbCatch[ulLoop].Checked;
            DranoLor.Properties.Settings.Default.CatchKeyWord1 = tbCatchKeyWord[ulLoop].Text;
            ulLoop++;
            DranoLor.Properties.Settings.Default.Catch2 = cbCatch[ulLoop].Checked;
            DranoLor.Properties.Settings.Default.CatchKeyWord2 = tbCatchKeyWord[ulLoop].Text;
            ulLoop++;
            DranoLor.Properties.Settings.Default.Catch3 = cbCatch[ulLoop].Checked;
            DranoLor.Properties.Settings.Default.CatchKeyWord3 = tbCatchKeyWord[ulLoop].Text;
            ulLoop++;
            DranoLor.Properties.Settings.Default.Catch4 = cbCatch[ulLoop].Checked;
            DranoLor.Properties.Settings.Default.CatchKeyWord4 = tbCatchKeyWord[ulLoop].Text;
            ulLoop++;
            DranoLor.Properties.Settings.Default.Catch5 = cbCatch[ulLoop].Checked;
            DranoLor.Properties.Settings.Default.CatchKeyWord5 = tbCatchKeyWord[ulLoop].Text;
            // Saves the settings so they persist after the process exits.
            DranoLor.Properties.Settings.Default.Save();
        }
    }
}
