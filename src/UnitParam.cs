/*
 * Builds one editor row for a single parameter and writes its edited value back. The constructor
 * looks the parameter up in a null-terminated ParamInfo list. On Load, the parameter's show type
 * picks one of five views: text box, combo box filled from an enum template, bit view, command
 * button or date-time picker. That view is created, sized and placed between name and help labels.
 * UpdateParam pushes the stored value into the view, and tbInput_Leave reads the view back into
 * the parameter through UpdateValue, both on Leave and on combo selection change.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DranoLor
{
    /*=====================================================================
        参数显示类型，由 szShowType 决定
    =====================================================================*/
    public enum Param_View_Type
    {
        /// <summary>
        /// These values are stored as a byte in g_ucViewType and compared by cast everywhere. The
        /// default 0 means text.
        /// </summary>
        VIEW_TEXT = 0,          //文本框
        VIEW_ENUM,              //选择框
        VIEW_BIT,               //位视图
        VIEW_BUTTON,            //按钮
        VIEW_TIMEPICKER         //时间选择
    }

    /*=====================================================================
        主窗口控件 
    =====================================================================*/

    public partial class UnitParam : UserControl
    {
        /// <summary>
        /// This list is scanned until its first null entry, so it must end with one.
        /// </summary>
        private ParamInfo[] g_astParamInfo;                /*参数信息列表，最后一个参数为NULL*/
        private ParamInfo g_stUnitParamInfo;               /*绑定当前窗口控件的参数信息*/
        /// <summary>
        /// Supplies the lookup key (command, sub id and channel) and an optional input width, where
        /// 0 selects the 128-pixel default.
        /// </summary>
        private UnitParamInfo g_stUnitInfo;                /*描述当前参数控件的对应关系*/
        private EnumTemplate[] g_astEnumTemplate;

        private ATProc g_stATProc = null;

        /// <summary>
        /// Load creates only the control that matches the view type; the others stay null.
        /// </summary>
        private TextBox g_tbInput;         //文本框
        private ComboBox g_cbInput;        //选择框
        private BitView g_bitView;          //位视图
        private Button g_btRun;             //按钮
        private DateTimePicker g_dtpStart;   //时间选择

        private byte g_ucViewType = 0;       //显示类型

        public UnitParam(ref ParamInfo[] astParamInfo, EnumTemplate[] astEnumTemplate, UnitParamInfo stUnitParamInfo, ATProc stATProc)
        {
            InitializeComponent();

            g_astParamInfo = astParamInfo;
            g_stUnitInfo = stUnitParamInfo;
            g_astEnumTemplate = astEnumTemplate;
            g_stATProc = stATProc;

            /*从参数列表中找到对应的参数*/
            g_stUnitParamInfo = null;
            // Searches linearly for the first entry matching command, sub id and channel. If none
            // matches, g_stUnitParamInfo stays null, and Load, UpdateParam and EnumParamInit
            // return early, leaving only the designer labels.
            for (int i = 0; null != g_astParamInfo[i]; i++) 
            {
                if ((stUnitParamInfo.szCmd == g_astParamInfo[i].szCmd) &&
                    (stUnitParamInfo.ucSubId == g_astParamInfo[i].ucSubId) &&
                    (stUnitParamInfo.ucChn == g_astParamInfo[i].ucChn))
                {
                    g_stUnitParamInfo = g_astParamInfo[i];
                    break;
                }
            }
        }

        private void UnitParam_Load(object sender, EventArgs e)
        {
            int width=0;
            int height=0;
            int unit = 48;
            int pos = 0;

            if (null == g_stUnitParamInfo)
            {
                return;
            }

            /*获取视图类型*/
            if (null == g_stUnitParamInfo.szShowType)
            {
                g_ucViewType = (byte)Param_View_Type.VIEW_TEXT;
            }
            else
            {
                // An empty type and the plain formats map to a text box, while BIT, BUTTON and
                // TIMEPICKER get their own views. Any other string is treated as an enum template
                // name, which EnumParamInit resolves later.
                switch (g_stUnitParamInfo.szShowType)
                {
                    case "":
                        g_ucViewType = (byte)Param_View_Type.VIEW_TEXT;
                        break;
                    case "BIT":
                        g_ucViewType = (byte)Param_View_Type.VIEW_BIT;
                        break;
                    case "DEC":
                        g_ucViewType = (byte)Param_View_Type.VIEW_TEXT;
                        break;
                    case "HEX":
                        g_ucViewType = (byte)Param_View_Type.VIEW_TEXT;
                        break;
                    case "STRING":
                        g_ucViewType = (byte)Param_View_Type.VIEW_TEXT;
                        break;
                    case "NULL":
                        g_ucViewType = (byte)Param_View_Type.VIEW_TEXT;
                        break;
                    case "BUTTON":
                        g_ucViewType = (byte)Param_View_Type.VIEW_BUTTON;
                        break;
                    case "TIMEPICKER":
                        g_ucViewType = (byte)Param_View_Type.VIEW_TIMEPICKER;
                        break;
                    default:
                        g_ucViewType = (byte)Param_View_Type.VIEW_ENUM;
                        break;
                }
            }

            /*根据类型进行控件创建*/
            if (((byte)Param_View_Type.VIEW_TEXT == g_ucViewType) ||
                ((byte)Param_View_Type.VIEW_ENUM == g_ucViewType) ||
                ((byte)Param_View_Type.VIEW_TIMEPICKER == g_ucViewType))
            {
                // An empty info string hides the name label and sets its width to zero, so the
                // input starts at the left edge.
                if ("" == g_stUnitParamInfo.szInfo)
                {
                    lbName.Visible = false;
                    lbName.Top = 0;
                    lbName.Left = 0;
                    lbName.Width = 0;
                }
                else
                {
                    lbName.Visible = true;
                    lbName.Text = g_stUnitParamInfo.szInfo;
                    lbName.Top = 0;
                    lbName.Left = 0;
                }
                
                // The input starts at the next multiple of 48 after the label. A 35-pixel label
                // gives 35+48=83, then 83/48=1, then 1*48=48. A position already on a multiple,
                // including 0, is kept.
                pos = lbName.Left + lbName.Width;
                if (0 != (pos % (unit)))
                {
                    pos += unit;
                    pos /= unit;
                    pos *= unit;
                }
                // Width 0 in UnitParamInfo selects the 128-pixel default, and the height is fixed
                // at 21.
                if (0 != g_stUnitInfo.Width)
                {
                    width = g_stUnitInfo.Width;
                }
                else
                {
                    width = 128;
                }
                height = 21;
            }
            else if ((byte)Param_View_Type.VIEW_BUTTON == g_ucViewType)
            {
                // Buttons ignore the name label and start at the left edge.
                pos = 0;
                if (0 != g_stUnitInfo.Width)
                {
                    width = g_stUnitInfo.Width;
                }
                else
                {
                    width = 128;
                }
                height = 21;
            }

            if ((byte)Param_View_Type.VIEW_TEXT == g_ucViewType)/*输入类型*/
            {
                g_tbInput = new TextBox();
                g_tbInput.Location = new System.Drawing.Point(pos, 0);
                g_tbInput.Name = "tbInput";
                g_tbInput.Size = new System.Drawing.Size(width, height);
                g_tbInput.TabIndex = 0;
                this.Controls.Add(g_tbInput);

                // A nonzero ucReadOnly makes the text box read-only; the combo and bit views are
                // disabled instead.
                if (0 != g_stUnitParamInfo.ucReadOnly)
                {
                    g_tbInput.ReadOnly = true;
                }
            }
            else if ((byte)Param_View_Type.VIEW_ENUM == g_ucViewType)/*选择类型*/
            {
                g_cbInput = new System.Windows.Forms.ComboBox();
                // This call runs after g_cbInput exists, because EnumParamInit fills its items or
                // writes the error text into it.
                EnumParamInit();
                g_cbInput.Location = new System.Drawing.Point(pos, 0);
                g_cbInput.Name = "cbInput";
                g_cbInput.Size = new System.Drawing.Size(width, height);
                g_cbInput.TabIndex = 0;
                // Picking an item writes the value back at once, through the same handler the
                // designer binds to Leave.
                g_cbInput.SelectedIndexChanged += new EventHandler(tbInput_Leave);
                this.Controls.Add(g_cbInput);

                if (0 != g_stUnitParamInfo.ucReadOnly)
                {
                    g_cbInput.Enabled = false;
                }
            }
            else if ((byte)Param_View_Type.VIEW_BIT == g_ucViewType)/*BIT方式*/
            {
                // The bit view builds itself from the info text, the current value, the bit count
                // and the per-bit labels. The row then takes the bit view's size and hides both of
                // its own labels.
                g_bitView = new BitView(g_stUnitParamInfo.szInfo, g_stUnitParamInfo.szDefault, g_stUnitParamInfo.ucBitCnt, g_stUnitParamInfo.aszBitInfo);
                g_bitView.Location = new System.Drawing.Point(0, 0);
                g_bitView.Name = "bitView";
                this.Width = g_bitView.Width;
                this.Height = g_bitView.Height;
                g_bitView.TabIndex = 0;
                this.Controls.Add(g_bitView);

                lbName.Visible = false;
                lbHelp.Visible = false;

                if (0 != g_stUnitParamInfo.ucReadOnly)
                {
                    g_bitView.Enabled = false;
                }
            }
            else if ((byte)Param_View_Type.VIEW_BUTTON == g_ucViewType)/*按钮方式*/
            {
                g_btRun = new Button();
                g_btRun.Location = new System.Drawing.Point(0, 0);
                g_btRun.Name = "tbRun";
                g_btRun.Size = new System.Drawing.Size(width, height);
                g_btRun.TabIndex = 0;
                g_btRun.Text = g_stUnitParamInfo.szInfo;
                g_btRun.UseVisualStyleBackColor = true;
                g_btRun.Click += new EventHandler(this.btRun_Click);
                this.Width = g_btRun.Width;
                this.Height = g_btRun.Height;
                this.Controls.Add(g_btRun);

                lbName.Visible = false;
                lbHelp.Visible = false;
            }
            else if ((byte)Param_View_Type.VIEW_TIMEPICKER == g_ucViewType)
            {
                g_dtpStart = new DateTimePicker();
                g_dtpStart.CustomFormat = "yyyy年MM月dd日 HH:mm";
                g_dtpStart.Format = DateTimePickerFormat.Custom;       
                g_dtpStart.Location = new System.Drawing.Point(pos, 0);
                g_dtpStart.MaxDate = new System.DateTime(2099, 12, 31, 0, 0, 0, 0);
                g_dtpStart.MinDate = new System.DateTime(2018, 1, 1, 0, 0, 0, 0);
                g_dtpStart.Name = "dtpStart";
                g_dtpStart.Size = new System.Drawing.Size(width-24, height);//24
                g_dtpStart.TabIndex = 0;
                this.Controls.Add(g_dtpStart);

                // Pushes the picker's starting value into the parameter right away, because
                // UpdateParam has no branch for the picker.
                tbInput_Leave(null, null);

                lbName.Visible = true;
                lbHelp.Visible = false;
            }

            /*刷新数值*/
            UpdateParam();

            if (((byte)Param_View_Type.VIEW_TEXT == g_ucViewType) ||
                ((byte)Param_View_Type.VIEW_ENUM == g_ucViewType) ||
                ((byte)Param_View_Type.VIEW_TIMEPICKER == g_ucViewType))
            {
                // A missing help text hides the help label and sets its width to zero. Either way,
                // the label sits right after the input, at pos + width.
                if ((null == g_stUnitParamInfo.szHelp) || ("" == g_stUnitParamInfo.szHelp))
                {
                    lbHelp.Visible = false;
                    lbHelp.Top = lbName.Top;
                    lbHelp.Left = pos + width;
                    lbHelp.Width = 0;
                }
                else
                {
                    lbHelp.Text = g_stUnitParamInfo.szHelp;
                    lbHelp.Top = lbName.Top;
                    lbHelp.Left = pos + width;
                }

                // The row spans from the left edge to the end of the help label.
                this.Width = lbHelp.Left + lbHelp.Width;
                
                // The height is the largest of the name label, the input and the help label. With
                // 12-pixel labels and a 21-pixel input it is 21, and each label is then centred at
                // top (21-12)/2=4.
                this.Height = 0;
                if (this.Height < lbName.Height) { this.Height = lbName.Height; }
                if (this.Height < height) { this.Height = height; }
                if (this.Height < lbHelp.Height) { this.Height = lbHelp.Height; }

                lbName.Top = (this.Height-lbName.Height)/2;
                lbHelp.Top = (this.Height-lbHelp.Height)/2;
            }
        }

        public void EnumParamInit()
        {
            int i;
            

            if (null == g_stUnitParamInfo)
            {
                return;
            }

            // Finds the template whose name equals the show type. The template array must end with
            // a null entry, which also marks no match.
            for (i = 0; null != g_astEnumTemplate[i]; i++)
            {
                if (g_stUnitParamInfo.szShowType == g_astEnumTemplate[i].szInfo)
                {
                    break;
                }
            }
            // When no template matched, the error text goes to whichever input control exists.
            if (null == g_astEnumTemplate[i])
            {
                if (null != g_tbInput)
                {
                    g_tbInput.Visible = true;
                    g_tbInput.Text = "枚举类型错误";
                }
                else if (null != g_cbInput)
                {
                    g_cbInput.Text = "枚举类型错误";
                }
                return;
            }

            g_cbInput.Visible = true;
            g_cbInput.Items.Clear();
            // The items come from the first ucCnt names of the template.
            for (int j = 0; j < g_astEnumTemplate[i].ucCnt; j++)
            {
                g_cbInput.Items.Add(g_astEnumTemplate[i].aszName[j]);
            }
            g_cbInput.FlatStyle = FlatStyle.Popup;
            // Type 0 makes the list pick-only; other types keep the default editable drop-down,
            // which accepts free text.
            if (0 == g_astEnumTemplate[i].ucType)
            {
                g_cbInput.DropDownStyle = ComboBoxStyle.DropDownList;
            }
        }

        public void UpdateParam()
        {
            if (null == g_stUnitParamInfo)
            {
                return;
            }

            // Only text and enum views are refreshed here. The text box shows szDefault, and the
            // combo box shows the text that ParamInfo.ToString gives for the enum templates.
            if ((byte)Param_View_Type.VIEW_TEXT == g_ucViewType)
            {
                g_tbInput.Text = g_stUnitParamInfo.szDefault;
            }
            else if ((byte)Param_View_Type.VIEW_ENUM == g_ucViewType)
            {
                g_cbInput.Text = g_stUnitParamInfo.ToString(g_astEnumTemplate);
            }
        }

        private void btRun_Click(object sender, EventArgs e)
        {
            // Sends the parameter's command through the AT processor when one was supplied.
            if ((byte)Param_View_Type.VIEW_BUTTON == g_ucViewType)
            {
                if (null != g_stATProc)
                {
                    g_stATProc.AT_RunCmd(g_stUnitParamInfo.szCmd);
                }
            }
        }

        /// <summary>
        /// Reads the current view into a string and passes it to UpdateValue along with the enum
        /// templates. The button view returns before reaching UpdateValue.
        /// </summary>
        private void tbInput_Leave(object sender, EventArgs e)
        {
            string szValue = "";

            if ((byte)Param_View_Type.VIEW_TEXT == g_ucViewType)
            {
                szValue = g_tbInput.Text;
            }
            else if ((byte)Param_View_Type.VIEW_ENUM == g_ucViewType)
            {
                szValue = g_cbInput.Text;
            }
            else if ((byte)Param_View_Type.VIEW_BIT == g_ucViewType)
            {
                // The bit view supplies its own text form of the selected bits.
                szValue = g_bitView.szText;
            }
            else if ((byte)Param_View_Type.VIEW_BUTTON == g_ucViewType)
            {
                /*更新现场*/
                if (null == g_stATProc)
                {
                    g_stATProc.AT_RunCmd(g_stUnitParamInfo.szCmd);
                }
                return;
            }
            else if ((byte)Param_View_Type.VIEW_TIMEPICKER == g_ucViewType)
            {
                // Rebuilds the picker value as text from a two-digit year, month, day, hour,
                // minute and a fixed zero second. The picker's range keeps every year in the
                // 2000s, so the literal 20 prefix restores the century. A year with Year % 100 = 7
                // is printed as 07 after the 20.
                UInt16 i;
                byte[] aucTmp=new byte[64];

                i=0;
                aucTmp[i++] = (byte)(g_dtpStart.Value.Year % 100);
                aucTmp[i++] = (byte)(g_dtpStart.Value.Month & 0xff);
                aucTmp[i++] = (byte)(g_dtpStart.Value.Day & 0xff);
                aucTmp[i++] = (byte)(g_dtpStart.Value.Hour & 0xff);
                aucTmp[i++] = (byte)(g_dtpStart.Value.Minute & 0xff);
                aucTmp[i++] = 0x00;
                szValue = string.Format("20{0:D2}-{1:D2}-{2:D2} {3:D2}:{4:D2}:{5:D2}", 
                        aucTmp[0], aucTmp[1], aucTmp[2],
                        aucTmp[3], aucTmp[4], aucTmp[5]);
            }

            // When no parameter matched, the value that was read is discarded.
            if (null != g_stUnitParamInfo)
            {
                g_stUnitParamInfo.UpdateValue(szValue, g_astEnumTemplate);
            }
        }       

    }
}
