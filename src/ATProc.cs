/*
 * Drives an AT-command link. It builds "AT+..." request lines and hands them to the send delegate,
 * and it feeds each received byte to an ATProcFind. The finder is given two handlers:
 * AT_ChkCmdStrOk parses a command line into the parameter table, and AT_ChkRetStr runs the pending
 * result callback. Time20msDeal is the clock: it paces the pass that AT_UpdateAllCmd starts over
 * modified parameters, one set command per five calls, and it counts down that callback. There is
 * only one callback slot, shared by every sender, so registering a new callback replaces the old
 * one.
 */
using System;

namespace DranoLor
{
    public partial class ATProc
    {
        #region PUB

        private const UInt32 ATPROC_RECV_LEN_MAX = 4096;
        /// <summary>
        /// Output path for every built command; when it is null, AT_Send drops the bytes without
        /// error.
        /// </summary>
        private SendBufdelegate g_fSendDeal = null;
        /// <summary>
        /// The caller's table array itself, not a copy. Scans stop at the first null slot or at
        /// ATPS_CHK_CNT, so the table must be at least that long or end with a null slot.
        /// </summary>
        private ParamInfo[] g_astParamInfo;
        private ATProcFind g_stAtpsFindDeal = null;
        private ParamDeal g_stParamDeal = null;

        private DebugMsgOut g_OutMsg;

        /// <summary>
        /// Counts Time20msDeal calls since the last update send; the next send happens when it
        /// reaches 5.
        /// </summary>
        private UInt32 g_ucAtCmdSendDly=0;

        /// <summary>
        /// The single pending result callback. AT_ChkRetStr runs it once, and it is dropped when
        /// g_lCallBackRetTimeOutCnt runs out; a counter of 0 means no countdown is running.
        /// </summary>
        private ATPS_Deal g_stCallBackRetDeal = null;
        private Int32 g_lCallBackRetTimeOutCnt=0;

        //一个命令获取主动更新
        private Byte[] g_aucModFlag = null;
        /// <summary>
        /// Upper bound for every scan of g_astParamInfo and the size of the g_aucModFlag snapshot.
        /// </summary>
        private const UInt32 ATPS_CHK_CNT = 2048;
        /// <summary>
        /// Table index of the entry whose set command was sent last; CB_UpdateOneCmdRet clears that
        /// entry's flag.
        /// </summary>
        private UInt32 g_ulUpdateOneIndex = 0;
        /// <summary>
        /// 1 while an update pass runs; a 0 returned by AT_UpdateOneCmd ends it.
        /// </summary>
        private Byte g_ucUpdateCmdFlag = 0;
        /// <summary>
        /// Index where the next AT_UpdateOneCmd search starts.
        /// </summary>
        private UInt32 g_ulUpdateOneCmdIndex=0;

        #endregion

        /// <summary>
        /// Wires the receive side: the finder gets AT_ChkCmdStrOk and AT_ChkRetStr as its handlers,
        /// then line endings, result words and stParamDeal's command names are registered with it.
        /// OutMsg and stParamDeal are kept for every later log and table update.
        /// </summary>
        public ATProc(SendBufdelegate fSend, ref ParamInfo[] astParamInfo, 
            ref DebugMsgOut OutMsg, ref ParamDeal stParamDeal)
        {
            g_fSendDeal = fSend;


            g_stAtpsFindDeal = new ATProcFind(AT_ChkCmdStrOk, AT_ChkRetStr);
            g_OutMsg = OutMsg;
            g_stParamDeal = stParamDeal;

            g_stAtpsFindDeal.AddChkSeqStr("\r"); 
            g_stAtpsFindDeal.AddChkSeqStr("\r\n");
            // When a result word is matched, CB_UpdateOneCmdRet reads it back through
            // GetLastChkStr and treats only "OK" as success.
            g_stAtpsFindDeal.AddChkRetStr("OK");
            g_stAtpsFindDeal.AddChkRetStr("ERR");
            g_stAtpsFindDeal.AddChkRetStr("ERROR");
            g_stAtpsFindDeal.AddChkStrAndType("+ERR", ATProcFind.ATPS_CHKTYPE_RET);

            g_astParamInfo = astParamInfo;

            stParamDeal.GetAllCmd(g_stAtpsFindDeal.AddChkCmdStr);

            stParamDeal.GetAllOtherCmd(g_stAtpsFindDeal.AddChkOtherStr);
        }

        #region PROC
        /// <summary>
        /// Passes the photo callback on to the finder, or does nothing if there is no finder.
        /// </summary>
        public void RegCallBackPlayPhoto(callbackPlayPhoto cbPlayPhoto)
        {
            if (null != g_stAtpsFindDeal)
            {
                g_stAtpsFindDeal.RegCallBackPhoto(cbPlayPhoto);
            }
        }

        //当接收到数据时，查找对应命令
        public void RecvDeal(Byte ch)
        {
            // Each byte is widened to a Char one to one, so values 0 to 255 reach the finder
            // unchanged.
            g_stAtpsFindDeal.RecvByte((Char)ch);
        }

        /// <summary>
        /// Each call is one 20 ms tick, since AT_SetRetCallBackDeal divides milliseconds by 20. The
        /// update step runs before the countdown, so a callback set here loses a tick at once. A
        /// send on tick T sets the count to 5 and this call drops it to 4; the callback is cleared
        /// on tick T+4, and the next update send comes on tick T+5. A reply must arrive within four
        /// ticks for its flag to be cleared.
        /// </summary>
        public void Time20msDeal()
        {
            //UpdateInfo
            if (0 != g_ucUpdateCmdFlag)
            {
                g_ucAtCmdSendDly++;
                if (5 <= g_ucAtCmdSendDly)
                {
                    g_ucAtCmdSendDly = 0;
                    g_ucUpdateCmdFlag = AT_UpdateOneCmd();

                }
            }

            if (0 != g_lCallBackRetTimeOutCnt)
            {
                g_lCallBackRetTimeOutCnt--;
                if (0 == g_lCallBackRetTimeOutCnt)
                {
                    g_stCallBackRetDeal = null;
                }
            }


        }
        /// <summary>
        /// Clearing the callback after the call means a later result string, with no new callback
        /// set, does nothing.
        /// </summary>
        private void AT_ChkRetStr()
        {
            if (null != g_stCallBackRetDeal)
            {
                g_stCallBackRetDeal();
                g_stCallBackRetDeal = null;
            }

        }

        /// <summary>
        /// Splits one command line into tokens and stores its values. Separators are '+', ':', ','
        /// and CR outside double quotes, and each token records the separator before it. Example:
        /// +CMD2:1,"a,b" then CR gives the tokens "" (type '\0'), CMD2 ('+'), 1 (':') and "a,b"
        /// (','). The first '+' token is the name; its trailing digits give channel 2 and name CMD.
        /// Then UpdateValue(CMD,0,2,1) and UpdateValue(CMD,1,2,a,b) are called.
        /// </summary>
        private void AT_ChkCmdStrOk(char[] acSendBuf, UInt16 usLen)
        {
            Byte[] aucBuf = new Byte[usLen];
            for (UInt16 i = 0; i < usLen; i++)
            {
                aucBuf[i] = (Byte)acSendBuf[i];
            }

            String szCMDRecv = ParamConvert.ByteArrToString(aucBuf, usLen);
            g_OutMsg.DbgLevel(DebugMsgOut.DBG_LEVEL_INFO, "Recv Cmd:{0}\r\n", szCMDRecv);

            String[] aszRetStr = new String[128];
            Char[] cRetType = new Char[128];
            UInt32 ulRetCount = 0;

            Char[] acFlagType = new Char[]{'+',':',',','\r'};

            Byte[] aucOneStrBuf = new Byte[1025];
            UInt32 ulOneStrBufCount = 0;

            byte ucQuoteStart = 0;
            byte ucQuoteStartMod = 0;

            UInt32 ulQuoteCharCnt = 0;
            for (UInt16 i = 0; i < usLen; i++)
            {
                if ('\"' == acSendBuf[i])
                {
                    if (0 == ucQuoteStartMod )
                    {
                        ucQuoteStartMod = 1;
                        ulQuoteCharCnt = 0;
                        ucQuoteStart = 1;
                    }
                    else
                    {
                        ucQuoteStartMod = 0;
                        ulQuoteCharCnt = 0;
                        ucQuoteStart = 0;
                    }
                }
                else
                {
                    if (0 != ucQuoteStartMod)
                    {
                        ulQuoteCharCnt++;
                        // A quote left open for 128 characters is treated as closed, so an
                        // unmatched quote cannot hide the separators in the rest of the line.
                        if (128 <= ulQuoteCharCnt)
                        {
                            ulQuoteCharCnt = 0;
                            ucQuoteStartMod = 0;
                            ucQuoteStart = 0;
                        }
                    }
                }
           


                // The buffer holds 1024 characters and the separator after them. Characters beyond
                // 1024 in one token are dropped, and the token is truncated.
                if (ulOneStrBufCount < 1025)
                {
                    aucOneStrBuf[ulOneStrBufCount++] = (Byte)acSendBuf[i];
            
                }

                // Once the token table is full, separators no longer split, and the rest of the
                // line is dropped.
                if ((0 == ucQuoteStart) && (aszRetStr.Length - 1 > ulRetCount))
                {
                    for (UInt32 j = 0; j < acFlagType.Length; j++)
                    {
                        if (acSendBuf[i] == acFlagType[j])
                        {
                            if (0 == ulRetCount)
                            {
                                cRetType[ulRetCount] = '\0';
                            }

                            // The separator is already in the buffer, so a count of 1 means an
                            // empty token, and a larger count drops the last byte.
                            if (1 < ulOneStrBufCount)
                            {
                                //string
                                aszRetStr[ulRetCount] = ParamConvert.ByteArrToString(aucOneStrBuf, ulOneStrBufCount - 1);
                            }
                            else
                            {
                                aszRetStr[ulRetCount] = "";
                            }

                            // A token is stored only when a separator ends it, so text after the
                            // final separator is never counted in ulRetCount and never used.
                            ulRetCount++;
                            //Create New
                            cRetType[ulRetCount] = acSendBuf[i];
                            aszRetStr[ulRetCount] = "";
                            ulOneStrBufCount = 0;
                            break;
                        }
                    }

                }


            }

            // A line with no separator is logged but not parsed.
            if (0 != ulRetCount)
            {
                UInt32 ulChkIndex = 0;
                Int32 i;
                //Debug Out
                for (i = 0; i < ulRetCount; i++)
                {
                    g_OutMsg.DbgLevel(DebugMsgOut.DBG_LEVEL_INFO, "SUB{0}:({1}){2}\r\n", i, cRetType[i], aszRetStr[i]);
                }

                // The name is the first token that followed a '+'. If there is none, token 0, the
                // text before the first separator, is used.
                for (i = 0; i < ulRetCount; i++)
                {
                    if ('+' == cRetType[i])
                    {
                        break;
                    }
                }
                if (i != ulRetCount)
                {
                    ulChkIndex = (UInt32)i;
                }

                //执行该命令
                Byte ucChn=0;
                Byte ucSubId=0;

                Byte[] aucStrBuf;
                aucStrBuf = ParamConvert.GetByteBufFromStr(aszRetStr[ulChkIndex]);
                String szCmdMake;
                String szValue;

                // 48 to 57 are the ASCII digits. A name ending in digits carries its channel:
                // "CMD12" gives channel 12 and name "CMD".
                if ((0 != aucStrBuf.Length) && (48 <= aucStrBuf[aucStrBuf.Length - 1])
                    && (57 >= aucStrBuf[aucStrBuf.Length - 1]))
                {
                    Int32 lCntTmp = 0;
                    // The scan stops at index 1, so the first character always stays in the name,
                    // even if it is a digit.
                    for (i = aucStrBuf.Length - 1; 0 != i; i--)
                    {
                        if ((48 <= aucStrBuf[i]) && (57 >= aucStrBuf[i]))
                        {
                            lCntTmp++;
                        }
                        else
                        {
                            break;
                        }
                    }

                    ucChn = 0;
                    for (UInt32 ii = (UInt32)(i + 1); ii < aucStrBuf.Length; ii++)
                    {
                        ucChn *= 10;
                        ucChn += (Byte)(aucStrBuf[ii] - 48);
                    }

                    szCmdMake = ParamConvert.ByteArrToString(aucStrBuf, (UInt32)(i + 1));

                }
                else
                {
                    // Without trailing digits the table decides. With ucChnType 1 the next token
                    // is the channel, and values start at sub ID 1, matching AT_MakeSetCmd, which
                    // puts the channel at position 0. Byte.Parse throws if that token is not a
                    // number from 0 to 255.
                    szCmdMake = aszRetStr[ulChkIndex];

                    ParamInfo stParamInfo = g_stParamDeal.GetParamInfo(szCmdMake);
                    if (null != stParamInfo)
                    {
                        if (0 != stParamInfo.ucChnType)
                        {
                            if (1 == stParamInfo.ucChnType)
                            {
                                ulChkIndex++;
                                //have port
                                ucChn = Byte.Parse(aszRetStr[ulChkIndex]);

                                ucSubId++;
                            }
                        }
                    }

                    
                }

                // Every token after the command (and channel) is a value, numbered by ucSubId in
                // order of arrival.
                ulChkIndex++;
                //parse Param
                for (; ulChkIndex < ulRetCount; ulChkIndex++)
                {
                    if (0 != aszRetStr[ulChkIndex].Length)
                    {
                        // A value wrapped in double quotes is stored without them; a value with
                        // only a leading quote is kept as it is.
                        if ('\"' == aszRetStr[ulChkIndex][0])
                        {
                            if ('\"' == aszRetStr[ulChkIndex][aszRetStr[ulChkIndex].Length - 1])
                            {
                                aucStrBuf = ParamConvert.GetByteBufFromStr(aszRetStr[ulChkIndex]);

                                Byte[] aucStrBufNew = new Byte[aucStrBuf.Length - 2];
                                for (int ii=0; ii<aucStrBufNew.Length; ii++)
                                {
                                    aucStrBufNew[ii] = aucStrBuf[ii+1];
                                }
                               

                                szValue = ParamConvert.ByteArrToString(aucStrBufNew, (UInt32)aucStrBufNew.Length);
                            }
                            else
                            {
                                szValue = aszRetStr[ulChkIndex];
                            }
                        }
                        else
                        {
                            szValue = aszRetStr[ulChkIndex];
                        }
                    }
                    else
                    {
                        szValue = "";
                    }
                    
                    // Empty tokens still call UpdateValue with "", so sub IDs stay aligned with
                    // field positions.
                    g_stParamDeal.UpdateValue(szCmdMake, ucSubId, ucChn, szValue);
                    ucSubId++;
                }
                
           
            }
        }


        private void AT_Send(Byte[] aucBuf, UInt16 usLen)
        {
            if (null != g_fSendDeal)
            {
                 g_fSendDeal(aucBuf, usLen);
            }
        }

        /// <summary>
        /// Linear search from StartIndex for the first entry named szCmd. On a hit it moves
        /// StartIndex there and returns 1; otherwise it returns 0 at the first null slot or at the
        /// table end. ucChn is not compared, so callers filter by channel themselves.
        /// </summary>
        private Byte SearchCmdIndex(String szCmd, Byte ucChn, ref Int32 StartIndex)
        {
            for(Int32 i=StartIndex; i<ATPS_CHK_CNT; i++)
            {
                if (null == g_astParamInfo[i])
                {
                    break;
                }

                if (szCmd == g_astParamInfo[i].szCmd)
                {
                    StartIndex = i;
                    return 1;
                }
            }

            return 0;
        }

        /// <summary>
        /// Sends "AT+CMD=?" and CR, or only "AT" and CR when szCmd is null.
        /// </summary>
        public void AT_ReadCmdFormat(String szCmd)
        {
            String szSend = "";

            szSend += "AT";

            if (null != szCmd)
            {
                szSend += "+";
                szSend += szCmd;
                szSend += "=?";

            }


            szSend += "\r";

            Byte[] aucBufNew = ParamConvert.GetByteBufFromStr(szSend);

            g_OutMsg.DbgLevel(DebugMsgOut.DBG_LEVEL_INFO, szSend);

            AT_Send(aucBufNew, (UInt16)(aucBufNew.Length));

        }

        /// <summary>
        /// Sends "AT+CMD?" and CR, or only "AT" and CR when szCmd is null.
        /// </summary>
        public void AT_ReadCmd(String szCmd)
        {
            String szSend = "";

            szSend += "AT";

            if (null != szCmd)
            {
                szSend += "+";
                szSend += szCmd;
                szSend += "?";
            }



            szSend += "\r";

            Byte[] aucBufNew = ParamConvert.GetByteBufFromStr(szSend);

            g_OutMsg.DbgLevel(DebugMsgOut.DBG_LEVEL_INFO, szSend);

            AT_Send(aucBufNew, (UInt16)(aucBufNew.Length));

        }

        /// <summary>
        /// Sends "AT+CMD" and CR, or only "AT" and CR when szCmd is null.
        /// </summary>
        public void AT_RunCmd(String szCmd)
        {
            String szSend = "";

            szSend += "AT";

            if (null != szCmd)
            {
                szSend += "+";
                szSend += szCmd;
            }

            szSend += "\r";

            Byte[] aucBufNew = ParamConvert.GetByteBufFromStr(szSend);

            g_OutMsg.DbgLevel(DebugMsgOut.DBG_LEVEL_INFO, szSend);

            AT_Send(aucBufNew, (UInt16)(aucBufNew.Length));

        }

        /// <summary>
        /// A new callback replaces any pending one, and a null argument leaves the current one
        /// untouched. Timeouts under 100 ms become 5 ticks; others become TimeOutMs / 20 ticks,
        /// e.g. 1000 gives 50.
        /// </summary>
        public void AT_SetRetCallBackDeal(ATPS_Deal cbRetDeal, Int32 TimeOutMs)
        {
            if (null != cbRetDeal)
            {
                g_stCallBackRetDeal = cbRetDeal;
                if (TimeOutMs < 100)
                {
                    g_lCallBackRetTimeOutCnt = 5;
                }
                else
                {
                    g_lCallBackRetTimeOutCnt = TimeOutMs / 20;
                }
            }
        }

        /// <summary>
        /// The callback is registered after the send, with 100 ms, which is 5 ticks.
        /// </summary>
        public void AT_RunCmd(String szCmd, ATPS_Deal cbRetDeal)
        {
            AT_RunCmd(szCmd);
            AT_SetRetCallBackDeal(cbRetDeal, 100);
        }

        /// <summary>
        /// Builds "AT+CMD=p0,p1,..." and CR from the first ucCnt entries of aszParam, which must
        /// hold at least that many. A null entry adds nothing between its commas. With no
        /// parameters or ucCnt 0 the '=' is left out; with a null szCmd the parameters are dropped
        /// too.
        /// </summary>
        public void AT_SetCmd(String szCmd, String[] aszParam,  Byte ucCnt)
        {
            String szSend = "";

            szSend += "AT";

            if (null != szCmd)
            {
                szSend += "+";
                szSend += szCmd;
                if ((null != aszParam) && (0 != ucCnt))
                {
                    szSend += "=";

                    for (Byte i = 0; i < ucCnt; i++)
                    {
                        if (0 != i)
                        {
                            szSend += ",";
                        }

                        szSend += aszParam[i];

                    }
                }
            }


      
            szSend += "\r";

            Byte[] aucBufNew = ParamConvert.GetByteBufFromStr(szSend);

            g_OutMsg.DbgLevel(DebugMsgOut.DBG_LEVEL_INFO, szSend);

            AT_Send(aucBufNew, (UInt16)(aucBufNew.Length));

        }

        /// <summary>
        /// Like AT_SetCmd, with one update-select flag per value: a value whose flag is 0 is sent
        /// as an empty field, so the positions of the others stay.
        /// </summary>
        public void AT_SetCmdEx(String szCmd, String[] aszParam, Byte[] aucUpSel, Byte ucCnt)
        {
            // aucUpSel and aszParam must each hold at least ucCnt entries.
            String[] aszSend = new String[ucCnt];

            for (Byte i = 0; i < ucCnt; i++)
            {
                if (0 != aucUpSel[i])
                {
                    aszSend[i] = aszParam[i];
                }
                else
                {
                    aszSend[i] = "";
                }
            }

            AT_SetCmd(szCmd, aszSend, ucCnt);
        }

        /// <summary>
        /// Builds the set command of one parameter from the table: every entry of szCmd on ucChn
        /// puts its value at the position of its sub ID. The channel is written the way
        /// AT_ChkCmdStrOk reads it back: ucChnType 0 appends it to the name ("AT+CMD2=v0,v1\r"),
        /// ucChnType 1 sends it as the first value ("AT+CMD=2,v1,v2\r"), channel 0 leaves it out.
        /// </summary>
        public void AT_MakeSetCmd(String szCmd, Byte ucChn)
        {
            // 256 slots cover every Byte sub ID. Unfilled positions stay null and become empty
            // fields: sub IDs 0 and 2 give ucCnt 3 and "AT+CMD=v0,,v2". When no entry matches,
            // ucCnt stays 0 and only "AT+CMD" is sent.
            String[] aszParam = new String[256];
            Byte ucCnt = 0;
            String szSendCmd = szCmd;
            Int32 lIndex = 0;

            while (0 != SearchCmdIndex(szCmd, ucChn, ref lIndex))
            {
                ParamInfo stParamInfo = g_astParamInfo[lIndex];
                // Stepping past the hit is required; otherwise SearchCmdIndex returns the same
                // index again and the loop never ends.
                lIndex++;

                if (ucChn != stParamInfo.ucChn)
                {
                    continue;
                }

                aszParam[stParamInfo.ucSubId] = stParamInfo.szDefault;
                if (ucCnt <= stParamInfo.ucSubId)
                {
                    ucCnt = (Byte)(stParamInfo.ucSubId + 1);
                }

                if (0 != ucChn)
                {
                    if (0 == stParamInfo.ucChnType)
                    {
                        szSendCmd = szCmd + ucChn.ToString();
                    }
                    else
                    {
                        // This overwrites any value stored at sub ID 0, which is the channel slot
                        // for channel-type-1 commands.
                        aszParam[0] = ucChn.ToString();
                    }
                }
            }

            AT_SetCmd(szSendCmd, aszParam, ucCnt);
        }



        /// <summary>
        /// Copies each entry's ucModFlag into the snapshot, up to the first null slot. The array is
        /// allocated once; slots past that null may keep old values, but no scan reads past it.
        /// Flags set after this call wait for the next AT_UpdateAllCmd.
        /// </summary>
        private void AT_UpdateModFlag()
        {
            if (null == g_aucModFlag)
            {
                g_aucModFlag = new Byte[ATPS_CHK_CNT];
            }
            for (Int32 i = 0; i < ATPS_CHK_CNT; i++)
            {
                if (null == g_astParamInfo[i])
                {
                    break;
                }
                g_aucModFlag[i] = g_astParamInfo[i].ucModFlag;
            }

        }



        /// <summary>
        /// Clears the modified flag in the live table, not in the snapshot, for the parameter last
        /// sent, once the device answers OK. A change the device answers with an error stays
        /// modified.
        /// </summary>
        private void CB_UpdateOneCmdRet()
        {
            if ((g_ulUpdateOneIndex < ATPS_CHK_CNT) && ("OK" == g_stAtpsFindDeal.GetLastChkStr()))
            {
                g_astParamInfo[g_ulUpdateOneIndex].ucModFlag = 0;
                g_OutMsg.DebugOut("Set Ok\r\n");

            }
        }

        /// <summary>
        /// Sends the set command for the next parameter that is writable, not manual, and marked
        /// modified in the snapshot. The search starts after the entry last sent. Returns 1 when a
        /// command was sent, and 0 when the table end or an empty slot is reached, which stops the
        /// pass.
        /// </summary>
        private Byte AT_UpdateOneCmd()
        {
            // Starting after the entry last sent means each entry is sent at most once per pass.
            // Each modified entry triggers its own AT_MakeSetCmd, so a command with several
            // modified sub IDs on one channel is sent once per such entry.
            UInt32 ulIndex = g_ulUpdateOneCmdIndex;

            while (ulIndex < ATPS_CHK_CNT)
            {
                if (null == g_astParamInfo[ulIndex])
                {
                    return (0);
                }

                if (0 != g_astParamInfo[ulIndex].ucReadOnly)
                {
                    //readOnlu no
                }
                else
                {


                    // Manual and read-only entries are skipped even when they are modified.
                    if (0 == g_astParamInfo[ulIndex].ucManual)
                    {
                        //Need Active
                        if (0 != g_aucModFlag[ulIndex])
                        {
                            AT_MakeSetCmd(g_astParamInfo[ulIndex].szCmd, g_astParamInfo[ulIndex].ucChn);
                            g_ulUpdateOneIndex = ulIndex;
                            AT_SetRetCallBackDeal(CB_UpdateOneCmdRet, 100);
                            g_ulUpdateOneCmdIndex = ulIndex + 1;
                            return (1);
                        }
                    }

                }


                ulIndex++;
            }

            return (0);
        }


        /// <summary>
        /// The snapshot is taken before the pass starts, and the search restarts at index 0. The
        /// first send follows within five Time20msDeal calls, because g_ucAtCmdSendDly is not reset
        /// here.
        /// </summary>
        public void AT_UpdateAllCmd()
        {
            AT_UpdateModFlag();

            g_ulUpdateOneCmdIndex = 0;

            g_ucUpdateCmdFlag = 1;
        }



        #endregion

    }
}
