/*
 * Converts parameter text between stored and shown forms. Enum lookups translate between labels,
 * value text and numeric codes using a null-terminated array of EnumTemplate tables. Byte helpers
 * turn escaped text or hex-digit text into raw bytes, and GB2312 bytes back into strings. Each
 * enum lookup first finds the template whose szInfo equals the requested type, then searches that
 * template's first ucCnt entries of its parallel arrays. GetByteBufFromStr and GetHexBufFromStr
 * encode a string as GB2312 before handing the bytes to GetCharBuf or GetHexBuf.
 */
using System;
using System.Text;

namespace DranoLor
{
    //枚举转换
    public class EnumTemplate
    {
        /// <summary>
        /// Type key, compared exactly against the szEnumType argument of every lookup below.
        /// </summary>
        public String szInfo;       //枚举类型
        /// <summary>
        /// Only GetEnumStrFromName and GetEnumNameFromStr read this: any non-zero value makes them
        /// return their input text unchanged, and the code-based lookups ignore it.
        /// </summary>
        public byte ucType;         //类型 0：表示 name->value   其他:表示value->name
        /// <summary>
        /// Number of used entries; lookups index the parallel arrays at 0..ucCnt-1 without checking
        /// their lengths, so each array a lookup reads must hold at least ucCnt items.
        /// </summary>
        public byte ucCnt;
        /// <summary>
        /// Parallel arrays: entry j of aszName, aszValue and ausValue describe the same enum
        /// member.
        /// </summary>
        public String[] aszName;
        public String[] aszValue;
        public UInt16[] ausValue;
    }
    public static class ParamConvert
    {
        /// <summary>
        /// Returns the numeric code for label szValue in template szEnumType; a null array, an
        /// unknown type and an unknown label all return 0, so a caller can't tell these apart from
        /// a label whose code is 0.
        /// </summary>
        public static UInt16 GetEnumIndexFromName(EnumTemplate [] aeEnumTemplate,String szEnumType,String szValue)
        {
            if (null == aeEnumTemplate)
                return 0;

            int i = 0;
            // The scan stops at the first null entry, so the array must end with a null slot; when
            // no template matches, i lands on that slot and the check below catches it.
            for (i = 0; null != aeEnumTemplate[i]; i++)
            {
                if (szEnumType == aeEnumTemplate[i].szInfo)
                    break;
            }

            if (null == aeEnumTemplate[i])
            {
                return 0;
            }

            for (int j = 0; j < aeEnumTemplate[i].ucCnt; j++)
            {
                if (szValue == aeEnumTemplate[i].aszName[j])
                    return aeEnumTemplate[i].ausValue[j];
            }
            return 0;
        }

        /// <summary>
        /// Returns the value text stored for label szName: "" for a null array or an unknown label,
        /// the fixed unknown-enum text when no template has this type, and szName itself for a
        /// template with non-zero ucType.
        /// </summary>
        public static String GetEnumStrFromName(EnumTemplate[] aeEnumTemplate, String szEnumType, String szName)
        {
            if (null == aeEnumTemplate)
                return "";

            int i = 0;
            for (i = 0; null != aeEnumTemplate[i]; i++)
            {
                if (szEnumType == aeEnumTemplate[i].szInfo)
                    break;
            }

            if (null == aeEnumTemplate[i])
                return "未知枚举";
            if (0 != aeEnumTemplate[i].ucType)
            {
                return szName;
            }

            // Labels are compared in order, so if a label repeats, the first entry's value text is
            // returned.
            for (int j = 0; j < aeEnumTemplate[i].ucCnt; j++)
            {
                if (szName == aeEnumTemplate[i].aszName[j])
                    return aeEnumTemplate[i].aszValue[j];
            }
            return "";
        }

        /// <summary>
        /// Reverse of GetEnumIndexFromName; when codes repeat, the first label wins.
        /// </summary>
        public static String GetEnumNameFromIndex(EnumTemplate[] aeEnumTemplate, String szEnumType, UInt16 index)
        {
            if (null == aeEnumTemplate)
                return "";

            int i = 0;
            for (i = 0; null != aeEnumTemplate[i]; i++)
            {
                if (szEnumType == aeEnumTemplate[i].szInfo)
                    break;
            }

            // This not-found text differs from the "" returned for a null array or for a code no
            // entry holds.
            if (null == aeEnumTemplate[i])
                return "未知枚举";

            for (int j = 0; j < aeEnumTemplate[i].ucCnt; j++)
            {
                if (index == aeEnumTemplate[i].ausValue[j])
                    return aeEnumTemplate[i].aszName[j];
            }
            return "";
        }

        /// <summary>
        /// Maps value text back to a label; pass-through and not-found rules are the same as
        /// GetEnumStrFromName.
        /// </summary>
        public static String GetEnumNameFromStr(EnumTemplate[] aeEnumTemplate, String szEnumType, String szValue)
        {
            if (null == aeEnumTemplate)
                return "";

            int i = 0;
            for (i = 0; null != aeEnumTemplate[i]; i++)
            {
                if (szEnumType == aeEnumTemplate[i].szInfo)
                    break;
            }

            if (null == aeEnumTemplate[i])
                return "未知枚举";

            if (0 != aeEnumTemplate[i].ucType)
            {
                return szValue;
            }

            // Searches aszValue and returns the matching aszName, the reverse direction of
            // GetEnumStrFromName's search over aszName.
            for (int j = 0; j < aeEnumTemplate[i].ucCnt; j++)
            {
                if (szValue == aeEnumTemplate[i].aszValue[j])
                    return aeEnumTemplate[i].aszName[j];
            }
            return "";
        }
        /// <summary>
        /// Copies the first ulLen bytes of pSrcBuf into pSendBuf, turning backslash escapes into
        /// single bytes, and returns the count written; no input byte yields more than one output
        /// byte, so a pSendBuf as long as the input is enough. Example: the bytes a \ r \ \ give
        /// 'a', 0x0D, 0x5C and a return of 3.
        /// </summary>
        public static UInt32 GetCharBuf(byte [] pSrcBuf, UInt32 ulLen, byte [] pSendBuf)
        {
            // The index of the letter after a backslash picks the output byte: 0 gives 0x00, r
            // gives 0x0D (CR), n gives 0x0A (LF).
            string szEscape = "0rn\\";
            int i, j;
            byte ucStat = 0;
            UInt32 ulCnt = 0;
            for (i = 0; i < ulLen; i++)
            {
                // A backslash either opens an escape or, right after another backslash, emits one
                // literal backslash; a backslash that ends the input emits nothing.
                if ('\\' == pSrcBuf[i])
                {
                    if (1 == ucStat)
                    {
                        ucStat = 0;
                        pSendBuf[ulCnt++] = (byte)'\\';
                    }
                    else
                    {
                        ucStat = 1;
                    }
                    continue;
                }
               
                if (1 == ucStat)
                {
                    ucStat = 0;
                    // If no escape letter matches, j ends at szEscape.Length and the default case
                    // writes 0x00, so an unknown escape such as \x becomes a zero byte.
                    for (j = 0; j < szEscape.Length; j++)
                    {
                        if (szEscape[j] == pSrcBuf[i])
                            break;
                    }

                    switch (j)
                    {
                        case 0:
                            pSendBuf[ulCnt++] = 0x00;
                            break;
                        case 1:
                            pSendBuf[ulCnt++] = 0x0d;
                            break;
                        case 2:
                            pSendBuf[ulCnt++] = 0x0a;
                            break;
                        case 3:
                            pSendBuf[ulCnt++] = 0x5c;
                            break;
                        default:
                            pSendBuf[ulCnt++] = 0x00;
                            break;

                    }
                }
                else
                {
                    pSendBuf[ulCnt++] = pSrcBuf[i];
                }
            }
            return ulCnt;
        }
        /// <summary>
        /// Maps one hex digit of either case to 0..15, e.g. 'b' gives 11; any other character gives
        /// 0xFF, which GetHexBuf treats as a byte to skip.
        /// </summary>
        public static Byte ChkHexWord(char Word)
        {
            Byte ucVal = 0xFF;

            if ((Word >= '0') && (Word <= '9'))
            {
                ucVal = (Byte)(Word - '0');
            }
            else if ((Word >= 'a') && (Word <= 'f'))
            {
                ucVal = (Byte)(Word - 'a' + 10);
            }
            else if ((Word >= 'A') && (Word <= 'F'))
            {
                ucVal = (Byte)(Word - 'A' + 10);
            }

            return ucVal;

        }

        /// <summary>
        /// Packs hex-digit characters two at a time into bytes, ignoring every non-hex byte, so "1A
        /// 2b" and "1a2B" both give 0x1A, 0x2B and a return of 2. A final unpaired digit is
        /// dropped, and output stops once ulMaxLen bytes are written.
        /// </summary>
        public static  UInt32 GetHexBuf(byte[] aucSendData, byte [] pSendBuf, int ulMaxLen)
        {
            int i = 0;
            int ulLen = 0;
            UInt32 ucStat = 0;
            UInt32 ulCnt = 0;
            Byte ucTempVal = 0;
            Byte ucCalVal = 0;
            ulLen = aucSendData.Length;
            for (i = 0; i < ulLen; i++)
            {
                ucTempVal = ChkHexWord((char)aucSendData[i]);
                if (0xFF == ucTempVal)
                    continue;

                // The first digit of a pair is held and later shifted up as the high nibble: '1'
                // then 'A' gives (1 << 4) | 10 = 0x1A.
                if (0 == ucStat)
                {
                    ucCalVal = ucTempVal;
                    ucStat = 1;
                }
                else
                {
                    ucStat = 0;
                    ucCalVal <<= 4;
                    ucCalVal |= (Byte)(ucTempVal & 0x0F);
                    pSendBuf[ulCnt++] = ucCalVal;
                    if (ulMaxLen <= ulCnt)
                        return ulCnt;
                }
            }
            return ulCnt;
        }

        public static  UInt32 GetHexBufFromStr(String szSendData, byte[] pSendBuf, int ulMaxLen)
        {
            // GB2312 bytes of non-ASCII characters are not hex digits, so only the ASCII hex
            // digits of the string survive GetHexBuf's filtering.
            Byte[] aucConvData = Encoding.GetEncoding("GB2312").GetBytes(szSendData);

            return GetHexBuf(aucConvData,pSendBuf,ulMaxLen);
        }


        public static Byte[] GetByteBufFromStr(String szSendData)
        {
            // SendBuf at the input length is enough because GetCharBuf never writes more bytes
            // than it reads; the result is then trimmed to the count it returns.
            Byte[] aucConvData = Encoding.GetEncoding("GB2312").GetBytes(szSendData);
            Byte[] SendBuf = new byte[aucConvData.Length];
            UInt32 uiLen = ParamConvert.GetCharBuf(aucConvData, (UInt32)aucConvData.Length, SendBuf);
            Byte[] FormatSendBuf = new byte[uiLen];
            Array.Copy(SendBuf, 0, FormatSendBuf, 0, uiLen);
            return FormatSendBuf;
        }


        /// <summary>
        /// Decodes the first ulLen bytes as GB2312 text, via a conversion to UTF-8; aucData must
        /// hold at least ulLen bytes.
        /// </summary>
        public static String ByteArrToString(byte[] aucData, UInt32 ulLen)
        {
            byte[] tempData = new byte[ulLen];
            int i;
            for (i = 0; i < ulLen; i++)
            {
                tempData[i] = aucData[i];
            }
            System.Text.Encoding gb2312 = System.Text.Encoding.GetEncoding("gb2312");
            System.Text.Encoding utf8 = System.Text.Encoding.UTF8;

            byte[] tempConvert = System.Text.Encoding.Convert(gb2312, utf8, tempData);

            string szVal = utf8.GetString(tempConvert);
            return szVal;
        }


        /// <summary>
        /// Decodes len GB2312 bytes starting at offset, and returns "" when that range passes the
        /// end of aucData. Zero bytes become spaces (0x20) first, so a zero-padded field 'A', 0, 0
        /// comes back as "A  " with no NUL characters.
        /// </summary>
        public static String ByteArrToStringEx(byte[] aucData, int offset,int len)
        {
            if ((offset + len) > aucData.Length)
                return "";
            byte[] tempData = new byte[len];
            for (int i = 0; i < len; i++)
            {
                if (0 == aucData[offset + i])
                {
                    tempData[i] = 0x20;
                }
                else
                    tempData[i] = aucData[offset + i];
            }
            System.Text.Encoding gb2312 = System.Text.Encoding.GetEncoding("gb2312");
            System.Text.Encoding utf8 = System.Text.Encoding.UTF8;

            byte[] tempConvert = System.Text.Encoding.Convert(gb2312, utf8, tempData);

            string szVal = utf8.GetString(tempConvert);
            return szVal;
        }
    }
}
