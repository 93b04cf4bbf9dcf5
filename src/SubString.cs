using System.Windows.Forms;

namespace DranoLor
{
    /*=====================================================================
        根据关键字风格字符串
    =====================================================================*/
    public class SubStringUnit
    {
        public char cSplit;         //当前关键字
        public string szSub;        //当前值
    }
    /// <summary>
    /// Splits a string at any byte found in the delimiter list. Each unit after the first holds the
    /// delimiter that opened it. Unit 0 keeps the default '\0'.
    /// </summary>
    class SubString
    {
        private const uint SUBSTRING_CNT_MAX = 128;      //风格的次数 
        public SubStringUnit[] g_astSubStringUnit;//分割的子串信息
        public uint g_ulSubCnt;          //分割子串信息

        /*======================================================================
            功能：构造函数，分割串
            参数：szString -- 需要分割的串，szSplit -- 关键字列表
            返回：无
            备注：
        ======================================================================*/
        public SubString(string szString, string szSplit)
        {
            g_astSubStringUnit = new SubStringUnit[SUBSTRING_CNT_MAX];
            for (uint n = 0; n < SUBSTRING_CNT_MAX; n++)
            {
                g_astSubStringUnit[n] = new SubStringUnit();
            }

            /*分割处理*/
            {
                uint i, j;
                uint ulIndex=0;
                byte[] aucTmp = new byte[1025];

                byte[] aucString=ParamConvert.GetByteBufFromStr(szString);
                byte[] aucSplit = ParamConvert.GetByteBufFromStr(szSplit);

                /*从前往后找子串*/
                g_ulSubCnt = 0;
                for (i = 0; i < aucString.Length; i++)
                {
                    // The buffer holds 1024 bytes and the delimiter after them. Bytes after the
                    // first 1024 of a piece are dropped.
                    if(1025>ulIndex)
                    {
                        aucTmp[ulIndex++] = aucString[i];
                    }

                    // Once the last unit is reached, delimiters stay in its text.
                    for (j = 0; (j < aucSplit.Length) && (SUBSTRING_CNT_MAX - 1 > g_ulSubCnt); j++)
                    {
                        if (aucString[i] == aucSplit[j])
                        {
                            /*是关键字*/
                            if (0 == ulIndex)
                            {
                                /*两关键字之间没有数据*/
                                g_astSubStringUnit[g_ulSubCnt].cSplit = (char)(0);
                            }
                            if (1 < ulIndex)
                            {
                                // ulIndex also counts the delimiter copied just above, so
                                // ulIndex-1 leaves it out. "AB," stores "AB".
                                g_astSubStringUnit[g_ulSubCnt].szSub = ParamConvert.ByteArrToString(aucTmp,(ulIndex-1));
                            }
                            else
                            {
                                g_astSubStringUnit[g_ulSubCnt].szSub = "";
                            }

                            g_ulSubCnt++;
                            // g_ulSubCnt counts the delimiters that split. The unit it now points
                            // to records that delimiter and starts with empty text.
                            g_astSubStringUnit[g_ulSubCnt].cSplit = (char)(aucString[i]);
                            g_astSubStringUnit[g_ulSubCnt].szSub = "";
                            ulIndex = 0;
                            break;
                        }
                    }
                }

                /*最后一个关键字之后的数据*/
                if (0 != ulIndex)
                {
                    g_astSubStringUnit[g_ulSubCnt].szSub =
                        ParamConvert.ByteArrToString(aucTmp, (1024 < ulIndex) ? 1024 : ulIndex);
                }
            }
        }
    }
}
