/*
 * Holds the parameter table and layout records. Each ParamInfo carries one parameter's address
 * (command, channel, sub id), display type and current value text in szDefault. ParamDeal wraps a
 * null-terminated ParamInfo array and finds entries by address to read or write that value, attach
 * change callbacks or list command names. There are two write paths. ParamInfo.UpdateValue
 * converts enum labels, marks the entry modified and fires its callback. ParamDeal.UpdateValue
 * stores the text as given, clears the modified flag and fires nothing. ButtonParamInfo,
 * UnitParamInfo and LayerInfo are plain records.
 */
using System;


namespace DranoLor
{
    //参数结构
    public class ParamInfo_s
    {
        /// <summary>
        /// An extra address under which ParamDeal.UpdateValue also accepts writes for the owning
        /// ParamInfo.
        /// </summary>
        public string szCmd;
        public byte ucChn;
        public byte ucChnType;
        public byte ucSubId;
    }

    public class ParamInfo
    {
        /// <summary>
        /// Set to 1 when ParamInfo.UpdateValue or XmlDocParam.LoadAllParam changes szDefault; reset
        /// to 0 when ParamDeal.UpdateValue writes it.
        /// </summary>
        public byte ucModFlag;
        public string szInfo;
        public byte ucManual;
        public byte ucReadOnly;
        /// <summary>
        /// Non-zero marks a per-channel command; GetAllCmd appends this number to szCmd when
        /// ucChnType is 0.
        /// </summary>
        public byte ucChn;
        public byte ucChnType;
        public string szCmd;
        public byte ucSubId;
        /// <summary>
        /// Holds the current value text: reads, writes, saving and loading all go through this
        /// field.
        /// </summary>
        public string szDefault;
        public byte ucSpecial;
        /// <summary>
        /// Either a built-in type ("", BIT, DEC, HEX, STRING, TIMEPICKER), whose values are kept as
        /// typed, or the szInfo key of the enum template used to convert labels.
        /// </summary>
        public string szShowType;
        public string szHelp;
        public byte ucBitCnt;
        public String[] aszBitInfo;
        /// <summary>
        /// Number of astOtherCmd slots that ParamDeal's loops visit.
        /// </summary>
        public byte ucOtherCmdCnt;
        public ParamInfo_s []astOtherCmd;   //atSetting 各通道参数传递范式指令集
        CALLBACK_MODPARAM cbModParam;      //参数修改时通知接口
        public ParamInfo()
        {
            // Always one slot, but that slot is null until filled, so loops over it check for
            // null.
            ucOtherCmdCnt = 1;
            astOtherCmd = new ParamInfo_s[ucOtherCmdCnt];
            cbModParam = null;

        }
        public void SetModParamCallBack(CALLBACK_MODPARAM cbEventDeal)
        {
            //参数修改时处理回调
            cbModParam = cbEventDeal;
        }
        /// <summary>
        /// Gives the text to show: built-in show types return szDefault as is, and any other type
        /// maps the stored value text back to its label through the template named by szShowType.
        /// </summary>
        public String ToString(EnumTemplate[] aeEnumTemplate)
        {
            String szRetVal = "";

            switch (szShowType)
            {
                case "":
                case "BIT":
                case "DEC":
                case "HEX":
                case "STRING":
                case "TIMEPICKER":
                    szRetVal = szDefault;
                    break;
                default:
                    szRetVal = ParamConvert.GetEnumNameFromStr(aeEnumTemplate, szShowType, szDefault);
                    break;
            }
            return szRetVal;
        }

        /// <summary>
        /// Stores a value entered in display form; for an enum show type the label is first turned
        /// into value text, so an unknown label becomes "" and that is what gets compared and
        /// stored. Returns 1 in every case.
        /// </summary>
        public byte UpdateValue(String szValue, EnumTemplate[] aeEnumTemplate)
        {

            String szChk;
            switch (szShowType)
            {
                case "":
                    szChk = szValue;
                    break;
                case "BIT":
                    szChk = szValue;
                    break;
                case "DEC":
                    szChk = szValue;
                    break;
                case "HEX":
                    szChk = szValue;
                    break;
                case "STRING":
                    szChk = szValue;
                    break;
                case "TIMEPICKER":
                    szChk = szValue;
                    break;
                default:
                    szChk = ParamConvert.GetEnumStrFromName(aeEnumTemplate, szShowType, szValue);
                    break;
            }

            // Only a real change marks the entry and calls the callback, so writing the same text
            // twice notifies once.
            if (szDefault != szChk)
            {
                ucModFlag = 1;
                szDefault = szChk;
                // The callback receives no arguments, so it must find out for itself which
                // parameter changed.
                if (null != cbModParam)
                {
                    cbModParam();
                }
            }
            return 1;
        }

    }
    
	
	
	
	
    public class ParamDeal
    {
        /// <summary>
        /// The same array object the caller passed, so entry changes made here are seen through the
        /// caller's array and the other way round.
        /// </summary>
        ParamInfo[] g_astParamInfo;
        public ParamDeal(ref ParamInfo[] astParamInfo)
        {
            g_astParamInfo = astParamInfo;
        }

        /// <summary>
        /// Matches on szCmd alone and returns the first such entry, ignoring channel and sub id;
        /// returns null when none matches before the terminating null slot.
        /// </summary>
        public ParamInfo GetParamInfo(String szCmd)
        {
            for (int i = 0; null != g_astParamInfo[i]; i++)
            {
                if (szCmd == g_astParamInfo[i].szCmd)
                {
                    return g_astParamInfo[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Writes value text to the entry whose primary address, or any non-null extra address,
        /// equals (szCmd, ucSubId, ucChn); returns 1 at the first hit and 0 if none. It does no
        /// enum conversion and calls no callback.
        /// </summary>
        public byte UpdateValue(String szCmd, byte ucSubId, byte ucChn, String szValue)
        {
            for (int i = 0; null != g_astParamInfo[i]; i++)
            {
                if (szCmd == g_astParamInfo[i].szCmd &&
                    (ucSubId == g_astParamInfo[i].ucSubId) &&
                    (ucChn == g_astParamInfo[i].ucChn))
                {
                    g_astParamInfo[i].szDefault = szValue;
                    g_astParamInfo[i].ucModFlag = 0;    //主动触发的改变命令设置为0
                    return 1;
                }
                // The extra addresses of entry i are checked before entry i+1, so an earlier
                // entry's extra address wins over a later entry's primary one.
                for (int j = 0; j < g_astParamInfo[i].ucOtherCmdCnt; j++)
                {
                    if (null != g_astParamInfo[i].astOtherCmd[j] &&
                        szCmd == g_astParamInfo[i].astOtherCmd[j].szCmd &&
                        (ucSubId == g_astParamInfo[i].astOtherCmd[j].ucSubId) &&
                        (ucChn == g_astParamInfo[i].astOtherCmd[j].ucChn))
                    {
                        g_astParamInfo[i].szDefault = szValue;
                        g_astParamInfo[i].ucModFlag = 0;    //主动触发的改变命令设置为0
                        return 1;
                    }
                }
            }
            return 0;
        }
        /// <summary>
        /// Reads only primary addresses; extra addresses accepted by UpdateValue are not searched
        /// here, and a miss returns "".
        /// </summary>
        public String GetValue(String szCmd, byte ucSubId, byte ucChn)
        {
            for (int i = 0; null != g_astParamInfo[i]; i++)
            {
                if (szCmd == g_astParamInfo[i].szCmd &&
                    (ucSubId == g_astParamInfo[i].ucSubId) &&
                    (ucChn == g_astParamInfo[i].ucChn))
                {
                    return g_astParamInfo[i].szDefault;
                }
            }
            return "";
        }
        public void ClrAllModParamCallBack()
        {
            //清除所有的回调函数
            for (int i = 0; null != g_astParamInfo[i]; i++)
            {
                g_astParamInfo[i].SetModParamCallBack(null);
            }
        }
        /// <summary>
        /// Attaches the callback to the first entry at this primary address only; nothing happens
        /// when none matches.
        /// </summary>
        public void SetModParamCallBack(String szCmd, byte ucSubId, byte ucChn, CALLBACK_MODPARAM cbModParamDeal)
        {
            for (int i = 0; null != g_astParamInfo[i]; i++)
            {
                if (szCmd == g_astParamInfo[i].szCmd &&
                    (ucSubId == g_astParamInfo[i].ucSubId) &&
                    (ucChn == g_astParamInfo[i].ucChn))
                {
                    g_astParamInfo[i].SetModParamCallBack(cbModParamDeal);
                    return;
                }
            }
        }
        /// <summary>
        /// Reports each primary command name through cbPrintCmd in table order, skipping null or
        /// empty names. With ucChn 3 and ucChnType 0, a command SET is reported as SET3; with any
        /// other ucChnType, or with ucChn 0, it is reported as SET.
        /// </summary>
        public void GetAllCmd(CALLBACK_PRINTCMD cbPrintCmd)
        {
            int i;
            if (null == cbPrintCmd)
                return;

            for (i = 0; ; i++)
            {
                if (null == g_astParamInfo[i])
                    return;
                if (null != g_astParamInfo[i].szCmd && "" != g_astParamInfo[i].szCmd)
                {
                    if (0 != g_astParamInfo[i].ucChn)
                    {
                        if (0 == g_astParamInfo[i].ucChnType)
                            cbPrintCmd(g_astParamInfo[i].szCmd + g_astParamInfo[i].ucChn.ToString());
                        else
                            cbPrintCmd(g_astParamInfo[i].szCmd);

                    }
                    else
                        cbPrintCmd(g_astParamInfo[i].szCmd);
                }
            }
        }
        /// <summary>
        /// Applies the same naming rule as GetAllCmd to the extra addresses, but only for entries
        /// whose primary command is non-empty.
        /// </summary>
        public void GetAllOtherCmd(CALLBACK_PRINTCMD cbPrintCmd)
        {
            int i;
            if (null == cbPrintCmd)
                return;

            for (i = 0; ; i++)
            {
                if (null == g_astParamInfo[i])
                    return;
                if (null != g_astParamInfo[i].szCmd && "" != g_astParamInfo[i].szCmd)
                {
                    for (int j = 0; j < g_astParamInfo[i].ucOtherCmdCnt; j++)
                    {
                        // Null slots are skipped here, as in UpdateValue.
                        if (null != g_astParamInfo[i].astOtherCmd[j] && "" != g_astParamInfo[i].astOtherCmd[j].szCmd)
                        {
                            if (0 != g_astParamInfo[i].astOtherCmd[j].ucChn)
                            {
                                if (0 == g_astParamInfo[i].astOtherCmd[j].ucChnType)
                                    cbPrintCmd(g_astParamInfo[i].astOtherCmd[j].szCmd + g_astParamInfo[i].astOtherCmd[j].ucChn.ToString());
                                else
                                    cbPrintCmd(g_astParamInfo[i].astOtherCmd[j].szCmd);

                            }
                            else
                                cbPrintCmd(g_astParamInfo[i].astOtherCmd[j].szCmd);
                        }
                    }
                }
            }
        }
    }

    //按钮命令集合
    public class ButtonParamInfo
    {
        /// <summary>
        /// Taken from the shared counter at construction, so values run 0..127 and the 129th button
        /// created reuses 0.
        /// </summary>
        public int g_lindex;//int 型参数防止操作过程中被前端窗口刷新
        public static int lIndexCnt = 0;
        public byte ucChn;
        public string szCmd;
        public byte ucSubId;
        public string szActive;          //按钮值

        public ButtonParamInfo(byte chn, string cmd, byte subid, string active)
        {
            ucChn = chn;
            szCmd = cmd;
            ucSubId = subid;
            szActive = active; 
            g_lindex = lIndexCnt;
            lIndexCnt++;
            lIndexCnt %= 128;
        }
    }
    //单元数
    public class UnitParamInfo
    {
        public int x;
        public int y;
        public int Width;
        public int Height;
        public string szCondition;    //显示条件

        public string szTypeName;     //单元类型
        public string szParent;       //对应UI控件
        public string szText;         //单元显示
        public string szActive;       //当单元为按钮时，存储激活按钮对应的参数
        //上述参数由配置文件确定
        
        public byte ucChn;
        public string szCmd;
        public byte ucSubId;

        public UnitParamInfo()
        {
    
        }
    }
    //区域
    public class LayerInfo
    {
        public UnitParamInfo []astUnitParam;
        public string szName;
        public string szGetNameFun;
        public LayerInfo()
        {
        }

    }

    class Param
    {
        public Param()
        {

        }
    }

	
    
}
