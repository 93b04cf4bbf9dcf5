/*
 * Splits a character stream, fed one char at a time to RecvByte, into AT-style responses. It does
 * this by matching registered marker strings against a sliding window of the most recent chars.
 * Markers sit in a fixed table of 1024 slots, each with a type. A command marker starts capturing
 * text into a 2048-char buffer, a sequence marker ends the capture and hands it to the command
 * callback, and a return marker drops any capture and fires the return callback. A window that
 * begins with "Uz" switches to a framed binary mode whose checked packets are written piecewise
 * into a photo file, with a callback once the file ends. The class takes no locks around this
 * shared state.
 */
using System;

namespace DranoLor
{
    class ATProcFind
    {

        /// <summary>
        /// Slot count of the marker table; the lookup and add methods also return it to mean "not
        /// found" or "no room".
        /// </summary>
        private const UInt32 ATPS_CHK_CNT       = 1024;
        /// <summary>
        /// Window size: markers must be shorter than this, so at most 31 chars, which also fits the
        /// Byte lengths in aucChkLen.
        /// </summary>
        private const UInt32 ATPS_CHK_LEN       = 32;
        /// <summary>
        /// Size of the capture buffer, used both for command text and for file frames; it also
        /// bounds a frame's payload length.
        /// </summary>
        private const UInt32 ATPS_BUF_LEN       = 2048;
        /// <summary>
        /// Marker types kept in aucChkType and switched on in RecvByte: CMD starts a capture, RET
        /// drops it and fires the return callback, SEQ delivers it.
        /// </summary>
        public const Byte ATPS_CHKTYPE_CMD      = 0;
        public const Byte ATPS_CHKTYPE_RET      = 1;
        public const Byte ATPS_CHKTYPE_SEQ      = 2;

        /// <summary>
        /// Per-slot tables, all indexed by slot: the string as the caller gave it, the chars
        /// actually matched (with any added framing), their length (0 marks a free slot) and the
        /// type.
        /// </summary>
        private String[] aszChkStr;
        private Char[][] aacChkStr;
        private Byte[] aucChkLen;
        private Byte[] aucChkType;

        /// <summary>
        /// acRecvBuf holds captured command text or a file frame; acSubRecvBuf is the match window
        /// holding the last ulSubRecvLen chars, at most ulSubRecvLenMax of them.
        /// </summary>
        private Char[] acRecvBuf;
        private Char[] acSubRecvBuf;
        private UInt32 ulRecvLen;
        private UInt32 ulSubRecvLen;
        /// <summary>
        /// Length of the longest marker ever added; deleting a marker does not lower it.
        /// </summary>
        private UInt32 ulSubRecvLenMax;
        /// <summary>
        /// Slot of the last matched marker, read back by GetLastChkStr.
        /// </summary>
        private UInt32 ulSubRecvIndex = 0;
        /// <summary>
        /// Receive mode: 0 only matches, 1 captures after a command marker, 2 reads a "Uz" file
        /// frame.
        /// </summary>
        private Byte ucRecvFlag = 0;
        /// <summary>
        /// While 1, chars are not put in the window or matched, so marker text inside a quoted
        /// string neither starts nor ends a capture.
        /// </summary>
        private Byte ucChkSubStrClose = 0;

        /// <summary>
        /// One past the highest slot ever filled; ChkAllSubStr scans only below it.
        /// </summary>
        private UInt32 ulChkStrCnt;

        /// <summary>
        /// Called with the capture buffer and its length when a sequence marker closes a capture.
        /// </summary>
        private ATPS_ChkCmdStrOk g_funChkCmdStrOk;

        /// <summary>
        /// Called with no arguments when a return marker matches.
        /// </summary>
        private ATPS_Deal g_funChkRetStr;



        // 目前正在接收的大文件图片
        private System.IO.FileStream fs = null;
        // 分片大小
        private UInt16 usPackSize = 0;
        // 特殊内容长度跳过
        private UInt32 ulSpecialLen;
        // 特殊标识,
        private Byte ucSpecialFlag = 0;
        // 长文件分包长度
        private UInt16 usProcFilePackLen;

        /// <summary>
        /// Called with the saved file path once the closing file pack arrives.
        /// </summary>
        callbackPlayPhoto g_cbPlayPhoto = null;

        // 目前保存图片的路径
        private String g_szNowPhotoPath = null;


        // 初始化
        public ATProcFind(ATPS_ChkCmdStrOk funChkCmdStrOk, ATPS_Deal funChkRetStr)
        {
            // Every length starts at 0, so every slot is free, and the window has no room until a
            // marker is added.
            this.aszChkStr = new String[ATPS_CHK_CNT];
            this.aacChkStr = new Char[ATPS_CHK_CNT][];
            this.aucChkLen = new Byte[ATPS_CHK_CNT];
            this.aucChkType = new Byte[ATPS_CHK_CNT];
            Array.Clear(this.aucChkLen, 0, (Int32)ATPS_CHK_CNT);

            this.acRecvBuf = new Char[ATPS_BUF_LEN];
            this.acSubRecvBuf = new Char[ATPS_CHK_LEN];
            this.ulRecvLen = 0;
            this.ulSubRecvLen = 0;
            this.ulSubRecvLenMax = 0;

            this.ulChkStrCnt = 0;
            this.g_funChkCmdStrOk = funChkCmdStrOk;
            this.g_funChkRetStr = funChkRetStr;
        }

        // sourceStr是源字符串，
        // tagStr是目标字符串，
        // 是找到了字符串，两者相等，
        // 注意区分大小写。
        private Byte ChkStr(Char[] acSourceStr, Char[] acTagStr, Int32 len)
        {
            // Returns 0 when the first len chars are equal and 1 otherwise; either array being
            // shorter than len counts as no match, so the loop never reads past an end.
            if (acSourceStr.Length < len)
            {
                return 1;
            }

            if (acTagStr.Length < len)
            {
                return 1;
            }

            Int32 i;
            for (i = 0; i < len; i++)
            {
                if (acSourceStr[i] != acTagStr[i])
                {
                    break;
                }
            }

            // i reaches len only when no char differed, so len 0 counts as a match.
            if (len == i)
            {
                return 0;
            }

            return 1;
        }

        private Byte ChkStrEx(Char[] acSourceStr, Char[] acTagStr, Int32 start, Int32 len)
        {
            // Same test as ChkStr but reading acSourceStr from start; ChkAllSubStr passes window
            // length minus marker length, so only the window's tail is compared.
            if (acSourceStr.Length < start + len)
            {
                return 1;
            }

            if (acTagStr.Length < len)
            {
                return 1;
            }

            Int32 i;
            for (i = 0; i < len; i++)
            {
                if (acSourceStr[start + i] != acTagStr[i])
                {
                    break;
                }
            }

            if (len == i)
            {
                return 0;
            }

            return 1;
        }

        /// <summary>
        /// Finds the first in-use slot at or after ulStartIndex whose marker is a suffix of the
        /// first len chars of acStr, and moves ulStartIndex past it so the next call goes on from
        /// there; returns 1024 when none is left. Example: window "AT+CSQ:" (len 7) and slot 3
        /// holding "+CSQ:" (length 5): chars 2..6 are compared, 3 is returned and ulStartIndex
        /// becomes 4.
        /// </summary>
        private UInt32 ChkAllSubStr(Char[] acStr, Int32 len, ref UInt32 ulStartIndex)
        {
            UInt32 ulSourceStrIndex;
            // The scan stops at ulChkStrCnt, one past the highest slot in use. A slot freed by
            // DelChkStr has length 0 and is passed over.
            for (ulSourceStrIndex = ulStartIndex; ulSourceStrIndex < ulChkStrCnt; ulSourceStrIndex++)
            {
                // A marker longer than the filled part of the window cannot be its suffix yet.
                if ((0 == aucChkLen[ulSourceStrIndex]) || (aucChkLen[ulSourceStrIndex] > len))
                {
                    continue;
                }

                if (0 == ChkStrEx(acStr, aacChkStr[ulSourceStrIndex], len - aucChkLen[ulSourceStrIndex], aucChkLen[ulSourceStrIndex]))
                {
                    ulStartIndex = ulSourceStrIndex + 1;
                    return ulSourceStrIndex;
                }
            }

            // Reached only without a hit; the start index is left past the scanned range, so a
            // repeated call also finds nothing.
            ulStartIndex = ulSourceStrIndex + 1;
            return ATPS_CHK_CNT;
        }

        public UInt32 FindChkStr(String szChkStr)
        {
            UInt32 ulChkStrIndex;
            Int32 len = szChkStr.Length;
            // Same 1..31 length rule as AddChkStr, so a string that could never be added is never
            // found.
            if ((0 == len) || (ATPS_CHK_LEN <= len))
            {
                return ATPS_CHK_CNT;
            }

            Char[] acChkStr = szChkStr.ToCharArray();

            // All 1024 slots are scanned; free slots fail the length test because len is at least
            // 1.
            for (ulChkStrIndex = 0; ulChkStrIndex < ATPS_CHK_CNT; ulChkStrIndex++)
            {
                if (aucChkLen[ulChkStrIndex] != len)
                {
                    continue;
                }

                if (0 == ChkStr(acChkStr, aacChkStr[ulChkStrIndex], len))
                {
                    // 匹配发现
                    return ulChkStrIndex;
                }
            }

            return ATPS_CHK_CNT;
        }

        public UInt32 DelChkStr(String szChkStr)
        {
            // Returns the freed slot, or 1024 if the string was not registered.
            UInt32 ulChkStrIndex = FindChkStr(szChkStr);

            if (ATPS_CHK_CNT > ulChkStrIndex)
            {
                // Setting the length to 0 frees the slot, and AddChkStr fills it again first.
                // ulChkStrCnt and ulSubRecvLenMax stay unchanged.
                aucChkLen[ulChkStrIndex] = 0;
            }

            return ulChkStrIndex;
        }

        public UInt32 AddChkStr(String szChkStr)
        {
            UInt32 ulChkStrIndex;
            Int32 len = szChkStr.Length;
            if ((0 == len) || (ATPS_CHK_LEN <= len))
            {
                return ATPS_CHK_CNT;
            }

            Char[] acChkStr = szChkStr.ToCharArray();

            // An already registered string is not stored twice: its slot comes back, and the
            // calling Add method then overwrites that slot's stored name and type.
            for (ulChkStrIndex = 0; ulChkStrIndex < ATPS_CHK_CNT; ulChkStrIndex++)
            {
                if (aucChkLen[ulChkStrIndex] != len)
                {
                    continue;
                }

                if (0 == ChkStr(acChkStr, aacChkStr[ulChkStrIndex], len))
                {
                    // 匹配发现
                    return ulChkStrIndex;
                }
            }

            // The first free slot wins, so slots freed by DelChkStr are reused before slots past
            // ulChkStrCnt.
            for (ulChkStrIndex = 0; ulChkStrIndex < ATPS_CHK_CNT; ulChkStrIndex++)
            {
                if (0 == aucChkLen[ulChkStrIndex])
                {
                    break;
                }
            }

            if (ATPS_CHK_CNT <= ulChkStrIndex)
            {
                return ATPS_CHK_CNT;
            }

            aacChkStr[ulChkStrIndex] = new Char[len];
            Array.Copy(acChkStr, aacChkStr[ulChkStrIndex], len);
            aucChkLen[ulChkStrIndex] = (Byte)len;
            // The count is one past the highest slot in use, so a reused slot does not raise it.
            if (ulChkStrCnt <= ulChkStrIndex)
            {
                ulChkStrCnt = ulChkStrIndex + 1;
            }

            // A larger maximum widens the window for later chars; chars already in it stay.
            if (ulSubRecvLenMax < len)
            {
                ulSubRecvLenMax = (UInt32)len;
            }

            return ulChkStrIndex;
        }

        /// <summary>
        /// Registers the string as given with any type byte; a type other than the three constants
        /// makes a match just reset the receive state.
        /// </summary>
        public void AddChkStrAndType(String szChkStr, Byte ATPS_CHKTYPE)
        {
            UInt32 ulIndex = AddChkStr(szChkStr);

            if (ATPS_CHK_CNT > ulIndex)
            {
                aszChkStr[ulIndex] = szChkStr;
                aucChkType[ulIndex] = ATPS_CHKTYPE;
            }
        }

        /// <summary>
        /// Matches the name framed as "+NAME:", so "CSQ" is matched as the 5 chars "+CSQ:", while
        /// the slot keeps the bare "CSQ". The name may have at most 29 chars for the framed string
        /// to stay under 32.
        /// </summary>
        public void AddChkCmdStr(String szChkStr)
        {
            String szTemp;
            szTemp = "+";
            szTemp += szChkStr;
            szTemp += ":";

            UInt32 ulIndex = AddChkStr(szTemp);

            if (ATPS_CHK_CNT > ulIndex)
            {
                aszChkStr[ulIndex] = szChkStr;
                aucChkType[ulIndex] = ATPS_CHKTYPE_CMD;
            }
        }

        /// <summary>
        /// Like AddChkCmdStr but without framing: the string itself starts a capture.
        /// </summary>
        public void AddChkOtherStr(String szChkStr)
        {
            UInt32 ulIndex = AddChkStr(szChkStr);

            if (ATPS_CHK_CNT > ulIndex)
            {
                aszChkStr[ulIndex] = szChkStr;
                aucChkType[ulIndex] = ATPS_CHKTYPE_CMD;
            }
        }

        // 删除特定命令
        public void DelChkCmdStr(String szChkStr)
        {
            //生成字符串
            String szTemp;
            szTemp = "+";
            szTemp += szChkStr;
            szTemp += ":";

            // The same "+NAME:" string that AddChkCmdStr registered is freed.
            UInt32 ulIndex = DelChkStr(szTemp);

            if (ATPS_CHK_CNT > ulIndex)
            {
                aszChkStr[ulIndex] = szChkStr;
                aucChkType[ulIndex] = ATPS_CHKTYPE_CMD;
            }
        }

        /// <summary>
        /// Matches the string between CR LF pairs, so "OK" is matched as the 6 chars CR LF O K CR
        /// LF, and at most 27 chars fit.
        /// </summary>
        public void AddChkRetStr(String szChkStr)
        {
            String szTemp;
            szTemp = "\r\n";
            szTemp += szChkStr;
            szTemp += "\r\n";

            UInt32 ulIndex = AddChkStr(szTemp);

            if (ATPS_CHK_CNT > ulIndex)
            {
                aszChkStr[ulIndex] = szChkStr;
                aucChkType[ulIndex] = ATPS_CHKTYPE_RET;
            }
        }

        /// <summary>
        /// Matched as given; a match ends a running capture and delivers it.
        /// </summary>
        public void AddChkSeqStr(String szChkStr)
        {
            UInt32 ulIndex = AddChkStr(szChkStr);

            if (ATPS_CHK_CNT > ulIndex)
            {
                aszChkStr[ulIndex] = szChkStr;
                aucChkType[ulIndex] = ATPS_CHKTYPE_SEQ;
            }
        }

        // 简单的异或，求出校验
        private Byte GetXor(Char[] acSendData, UInt16 usLen)
        {
            // XOR of the low byte of each of the first usLen chars; for example 'U' (0x55) and 'z'
            // (0x7A) give 0x2F. RecvByte compares it with a frame's last char.
            UInt16 usIndex;
            Byte ucXor = 0;
            for (usIndex = 0; usIndex < usLen; usIndex++)
            {
                ucXor ^= (Byte)acSendData[usIndex];
            }

            return ucXor;
        }

        public void RegCallBackPhoto(callbackPlayPhoto cbPlayPhoto)
        {
            g_cbPlayPhoto = cbPlayPhoto;
        }

        /// <summary>
        /// The marker matched last, as it was registered: "OK" once the final result OK is in.
        /// </summary>
        public String GetLastChkStr()
        {
            // Before any match the index is 0, so slot 0's stored string comes back, or null if
            // nothing stored one there.
            return aszChkStr[ulSubRecvIndex];
        }

        // 处理长文件
        private void DealFilePack(Byte[] aucBuf, UInt16 usLen)
        {
            // Payload layout, all big-endian: 4 bytes that bound the pack numbers, 2 bytes pack
            // number, 2 bytes data length, then the data from offset 8; payloads shorter than 8
            // bytes are dropped.
            UInt32 ulFileSize = 0;
            UInt16 usPackLen = 0;
            UInt16 usNowPackNum = 0;

            int i = 0;

            if (null == aucBuf)
            {
                return;
            }

            if (8 > usLen)
            {
                return;
            }

            ulFileSize |= aucBuf[i++];
            ulFileSize <<= 8;
            ulFileSize |= aucBuf[i++];
            ulFileSize <<= 8;
            ulFileSize |= aucBuf[i++];
            ulFileSize <<= 8;
            ulFileSize |= aucBuf[i++];

            usNowPackNum |= aucBuf[i++];
            usNowPackNum <<= 8;
            usNowPackNum |= aucBuf[i++];
            usPackLen |= aucBuf[i++];
            usPackLen <<= 8;
            usPackLen |= aucBuf[i++];

            try
            {
                // Pack 0 closes any open file and starts one named from the local time as
                // yyyyMMddHHmmss.jpg in the Photo folder under the working directory; its length
                // field becomes the stride for all later packs, and two starts in one second share
                // a name.
                if (0 == usNowPackNum)
                {
                    String szFile = String.Format("{0:D4}{1:D2}{2:D2}{3:D2}{4:D2}{5:D2}.jpg",
                        DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day,
                        DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
                    String szWorkPath = Environment.CurrentDirectory;
                    String szFilePath = szWorkPath + "\\Photo\\" + szFile;

                    if (null != fs)
                    {
                        fs.Close();
                    }
                    fs = System.IO.File.Create(szFilePath);
                    g_szNowPhotoPath = szFilePath;
                    usPackSize = usPackLen;
                }
                else if (ulFileSize > usNowPackNum)
                {
                    // 写入文件的算法		
                    if (null != fs
                        && usPackSize <= ATPS_BUF_LEN - i
                        && usPackLen <= usPackSize
                        && usPackLen <= usLen - i)
                    {
                        // The guard keeps the stride at most 2040 and the data within both the
                        // stride and the payload, so the copy into this 2048-byte buffer stays in
                        // range; packs that fail it are dropped.
                        Byte[] aucSaveBuf = new Byte[ATPS_BUF_LEN];
                        // Pack n lands at (n - 1) times the stride, so pack 1 starts the file;
                        // with a stride of 1024, pack 3 is written at offset 2048. Because each
                        // pack seeks, packs may arrive in any order.
                        Int32 usOffset = (usNowPackNum - 1) * usPackSize;
                        Array.Copy(aucBuf, i, aucSaveBuf, 0, usPackLen);
                        fs.Seek(usOffset, System.IO.SeekOrigin.Begin);
                        fs.Write(aucSaveBuf, 0, usPackLen);
                    }

                }
                else
                {
                    // 释放这个文件
                    if (null != fs)
                    {
                        // A pack number at or above the first field ends the file: it is closed
                        // and the player callback gets its path.
                        fs.Close();
                        if (null != g_cbPlayPhoto)
                        {
                            g_cbPlayPhoto(g_szNowPhotoPath);	// 进行播放
                        }
                    }
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Runs one char through the receive modes. Mode 2 uses the char up entirely, while mode 1
        /// stores it in the capture and then falls through, so the same char also enters the match
        /// window unless a quote has suspended matching.
        /// </summary>
        public void RecvByte(Char ch)
        {
            // 接收到单字符
            Int32 i;
            UInt32 ulCheckOutIndex;

            /// special//
            if (1 == ucRecvFlag)
            {
                if (ATPS_BUF_LEN > ulRecvLen)
                {
                    acRecvBuf[ulRecvLen++] = ch;

                    // 判断有没有字符串，
                    if (ch == '"')
                    {
                        // The first quote empties the window and suspends matching, so marker text
                        // inside a quoted string stays plain data; the closing quote empties it
                        // again and resumes.
                        if (0 == ucSpecialFlag)
                        {
                            // 遇到第一个"
                            ucSpecialFlag = 1;
                            ulSpecialLen = 0;
                            // 遇到第一个"后直接强行结束。
                            ucChkSubStrClose = 1;
                            ulSubRecvLen = 0;
                        }
                        else
                        {
                            // 遇到第二个"
                            ucSpecialFlag = 0;
                            ulSpecialLen = 0;
                            ucChkSubStrClose = 0;
                            ulSubRecvLen = 0;
                        }
                    }
                    else if (0 != ucSpecialFlag)
                    {
                        // Counts chars inside an open quote; after 128 of them matching resumes
                        // even without a closing quote, so a missing quote cannot keep a capture
                        // from ever ending.
                        ulSpecialLen++;
                        if (128 <= ulSpecialLen)
                        {
                            ulSpecialLen = 0;
                            ucSpecialFlag = 0;
                            ucChkSubStrClose = 0;
                        }
                    }
                }
                else
                {
                    // A full buffer ends the capture, and an open quote with it, so matching goes
                    // on.
                    ucRecvFlag = 0;
                    ucSpecialFlag = 0;
                    ucChkSubStrClose = 0;
                }
            }
            else if (2 == ucRecvFlag)
            {
                // 长文件接收		
                if (ATPS_BUF_LEN > ulRecvLen)
                {
                    acRecvBuf[ulRecvLen++] = ch;
                }
                else
                {
                    ucRecvFlag = 0;
                    ulSubRecvLen = 0;
                    return;
                }

                // 长文件 头为 Uz[2字节长度][内容][校验]
                if (5 > ulRecvLen)
                {
                    return;
                }

                // Once chars 3 and 4 have arrived they give the payload length, big-endian; 2048
                // or more cannot fit, and the frame is dropped back to matching.
                if (5 == ulRecvLen)
                {
                    // 说明接收到包长了，先计算一下包长看看。
                    usProcFilePackLen = 0;
                    usProcFilePackLen |= acRecvBuf[3];
                    usProcFilePackLen <<= 8;
                    usProcFilePackLen |= acRecvBuf[4];

                    if (ATPS_BUF_LEN <= usProcFilePackLen)
                    {
                        ucRecvFlag = 0;
                        ulSubRecvLen = 0;
                        return;
                    }
                }
                else
                {
                    // 再计算一下包长是否相等。
                    if (ulRecvLen >= (usProcFilePackLen + 7))
                    {
                        // A frame is 'U', 'z', one char, the 2-char length, one char, the payload
                        // from offset 6 and a checksum char, so a payload of L chars completes at
                        // L + 7. For L = 10 the frame ends at char 17, and the XOR of the first 16
                        // must equal it.
                        Byte ucNewXor = GetXor(acRecvBuf, (UInt16)(ulRecvLen - 1));
                        if (ucNewXor == acRecvBuf[ulRecvLen - 1])
                        {
                            Byte[] aucBuf = new Byte[ATPS_BUF_LEN];
                            for (i = 0; i < usProcFilePackLen; i++)
                            {
                                // Each payload char is narrowed to a byte for DealFilePack.
                                aucBuf[i] = (Byte)acRecvBuf[i + 6];
                            }

                            DealFilePack(aucBuf, usProcFilePackLen);
                        }
                        else
                        {
                            // 接收后校验错误
                        }

                        // Success or checksum failure alike returns to matching with an empty
                        // window, so a new "Uz" can be seen.
                        ucRecvFlag = 0;
                        ulSubRecvLen = 0;
                        return;
                    }
                }

                return;
            }


            // With no marker registered the window has no room, and nothing can match.
            if ((0 == ucChkSubStrClose) && (0 != ulSubRecvLenMax))	// 不是特殊
            {
                // Window full: everything shifts left one place and the new char goes last, so the
                // window keeps the latest ulSubRecvLenMax chars; with a maximum of 3, "ABC" plus
                // 'D' becomes "BCD".
                if (ulSubRecvLenMax <= ulSubRecvLen)
                {
                    for (i = 1; i < ulSubRecvLenMax; i++)
                    {
                        acSubRecvBuf[i - 1] = acSubRecvBuf[i];
                    }
                    acSubRecvBuf[ulSubRecvLenMax - 1] = ch;
                }
                else
                {
                    acSubRecvBuf[ulSubRecvLen++] = ch;
                }

                // 找到第一个字节，确定是否为长文件
                if (2 == ulSubRecvLen)
                {
                    // The length is exactly 2 only on the second char after the window was emptied
                    // (at start, after a match, a quote or a frame), so only there does "Uz"
                    // switch to file mode, and only if the longest marker has at least 2 chars.
                    if (acSubRecvBuf[0] == 'U' && acSubRecvBuf[1] == 'z')	// 发现是长文件
                    {
                        ulRecvLen = 0;
                        acRecvBuf[ulRecvLen++] = 'U';
                        acRecvBuf[ulRecvLen++] = 'z';
                        ucRecvFlag = 2;
                        return;
                    }
                }


                // 不断添加和寻找子串
                ulCheckOutIndex = 0;
                // One char can complete several markers that are suffixes of each other, so the
                // scan goes on past each hit; after a match that empties the window, no later slot
                // can match.
                while (true)
                {
                    UInt32 ulIndex;
                    ulIndex = ChkAllSubStr(acSubRecvBuf, (Int32)ulSubRecvLen, ref ulCheckOutIndex);
                    if (ATPS_CHK_CNT > ulIndex)
                    {
                        // 匹配发现

                        ulSubRecvIndex = ulIndex;

                        // 匹配时特殊内容结束。
                        ucSpecialFlag = 0;

                        switch (aucChkType[ulSubRecvIndex])
                        {
                            // 解析出发送数据
                            case ATPS_CHKTYPE_CMD:
                                // A command marker restarts the capture, dropping any earlier one:
                                // the buffer begins with the marker chars, and mode 1 appends what
                                // follows; "+CSQ:" sets ulRecvLen to 5.
                                ucRecvFlag = 1;
                                Array.Copy(acSubRecvBuf, ulSubRecvLen - aucChkLen[ulSubRecvIndex], acRecvBuf, 0, aucChkLen[ulSubRecvIndex]);
                                ulRecvLen = aucChkLen[ulSubRecvIndex];
                                ulSubRecvLen = 0;

                                break;

                            // 直接回调用户函数
                            case ATPS_CHKTYPE_SEQ:

                                // Only a running capture is ended. Mode 1 has already appended
                                // this marker's chars, so the delivered text runs from the command
                                // marker through this one.
                                if (1 == ucRecvFlag)
                                {
                                    ucRecvFlag = 0;
                                    ulSubRecvLen = 0;	// 接收标记

                                    if (null != g_funChkCmdStrOk)
                                    {
                                        // The length passed excludes the terminator, and at 2047
                                        // or more chars no terminator is written.
                                        if (ATPS_BUF_LEN - 1 > ulRecvLen)
                                        {
                                            acRecvBuf[ulRecvLen] = '\0';	// 强制添加字符串末尾
                                        }
                                        g_funChkCmdStrOk(acRecvBuf, (UInt16)ulRecvLen);
                                    }
                                }
                                else
                                {
                                    // 存在数据错误
                                }
                                break;

                            // 直接回调用户函数
                            case ATPS_CHKTYPE_RET:

                                // A return marker ends any capture without delivering it, then
                                // fires the return callback.
                                ucRecvFlag = 0;

                                ulSubRecvLen = 0;	// 接收标记

                                if (null != g_funChkRetStr)
                                {
                                    g_funChkRetStr();
                                }

                                break;

                            default:
                                // 错误处理
                                ucRecvFlag = 0;
                                ulSubRecvLen = 0;
                                break;
                        }

                    }
                    else
                    {
                        break;
                    }
                }
            }
        }
    }
}
