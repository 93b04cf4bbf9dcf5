/*
 * Sends debug text to one shared output delegate, filtered by a numeric severity level and by an
 * on/off flag for command dumps. All state is static, so the delegate, level and flag set through
 * any instance apply to every instance. Nothing is written until some instance is built with a
 * non-null delegate. The buffer methods print bytes as hex lines through DebugOut, and
 * ByteArrToString turns GB2312 bytes into a string.
 */
using System;
using System.Text;

namespace DranoLor
{
    public class DebugMsgOut
    {
        /// <summary>
        /// Smaller numbers are more severe; a message is written when its level is at or below
        /// g_ulDbgLevel.
        /// </summary>
        public const int DBG_LEVEL_ERR = 1;
        public const int DBG_LEVEL_WAR = 2;
        public const int DBG_LEVEL_INFO = 3;
        public const int DBG_LEVEL_DEBUG = 4;

        private static OutDebugMsg g_fOutDebugMsg = null;
        private static byte g_ucOutCmdflag = 0;
        /// <summary>
        /// Starts at 0, so all four defined levels are suppressed until DbgSetLevel raises it; with
        /// 2, only ERR and WAR messages pass.
        /// </summary>
        private static uint g_ulDbgLevel = 0;

        public DebugMsgOut()
        { 

        }

        /// <summary>
        /// Replaces the shared sink for every instance, including ones built earlier.
        /// </summary>
        public DebugMsgOut(OutDebugMsg fOut)
        {
            g_fOutDebugMsg = fOut;
        }

        public void SetOutCmd(byte ucFlag)
        {
            g_ucOutCmdflag = ucFlag;
        }

        public void DbgSetLevel(uint ulDbgLevel)
        {
            g_ulDbgLevel = ulDbgLevel;
        }

        public void DebugOut(String format, params Object[] args)
        {
            if (null == g_fOutDebugMsg)
            {
                return;
            }
            int offset = 0;
            int nLen = format.Length;
            String str = "";
            // Each NUL character becomes the two visible characters backslash and zero, so it
            // shows in the output as text.
            for (offset = 0; offset < nLen; offset++)
            {
                if ('\0' == format[offset])
                {
                    str = str + "\\0";
                }
                else
                {
                    str = str + format[offset];
                }
            }
            // Without arguments the text is passed unformatted, so braces in it are written as
            // they stand instead of making String.Format throw.
            if (0 == args.Length)
            {
                g_fOutDebugMsg(str);            
            }
            else
            {
                g_fOutDebugMsg(String.Format(str, args));
            }
        }

        public void DebugOutBuf(String format, byte[] aucBuf, uint ulLen)
        {
            // Writes the format text, then ulLen bytes as two-digit hex, 16 per line; 20 bytes
            // give one line of 16 and one of 4. ulLen must not exceed the array length. No level
            // check is made here.
            DebugOut(format);
            DebugOut("\r\n");
            for (int i = 0; i < ulLen; i++)
            {
                if ((0 != i) && (0 == i % 16))
                {
                    DebugOut("\r\n");
                }
                DebugOut("{0:X2} ", aucBuf[i]);
            }
            DebugOut("\r\n");
        }

        public void DbgLevel(Int32 level, String format, params Object[] args)
        {
            // The int level is compared with the uint setting after both widen to long; level 4
            // with the setting at 3 returns here, while a level of 0 or below is always written.
            if (level > g_ulDbgLevel)
            {
                return;
            }
            if (null == g_fOutDebugMsg)
            {
                return;
            }
            int offset = 0;
            int nLen = format.Length;
            String str = "";
            for (offset = 0; offset < nLen; offset++)
            {
                if ('\0' == format[offset])
                {
                    str = str + "\\0";
                }
                else
                {
                    str = str + format[offset];
                }
            }
            if (0 == args.Length)
            {
                g_fOutDebugMsg(str);            
            }
            else
            {
                g_fOutDebugMsg(String.Format(str, args));
            }
        }

        public void DbgBufLevel(Int32 level, String format, byte[] aucBuf, uint ulLen)
        {
            if (level > g_ulDbgLevel)
            {
                return;
            }
            DebugOutBuf(format, aucBuf, ulLen);
        }

        public void DebugOutCmd(String format, byte[] aucBuf, uint ulLen)
        {
            // Command dumps are off while the flag is 0; any other value turns them on.
            if (0 == g_ucOutCmdflag)
            {
                return;
            }
            DebugOutBuf(format, aucBuf, ulLen);
        }

        public void DebugOutCmd(String format, String szBuf)
        {
            if (0 == g_ucOutCmdflag)
            {
                return;
            }
            DebugOut(format);
            DebugOut(szBuf);
        }

        public String ByteArrToString(byte[] aucData, Int32 offset, Int32 len)
        {
            // A range that runs past the end of the array yields an empty string.
            if (offset + len > aucData.Length)
            {
                return "";
            }
            byte[] newBuff = new byte[len];
            for (int i = 0; i < len; i++)
            {
                // Each zero byte becomes a space, so the result holds no NUL characters.
                if (0 == aucData[offset + i])
                {
                    newBuff[i] = (byte)' ';
                    continue;
                }
                newBuff[i] = aucData[offset + i];
            }

            System.Text.Encoding gb = System.Text.Encoding.GetEncoding("gb2312");
            System.Text.Encoding utf8 = System.Text.Encoding.UTF8;

            // The bytes are read as GB2312 and re-encoded as UTF-8, then decoded to give the .NET
            // string.
            byte[] bytes_utf8 = System.Text.Encoding.Convert(gb, utf8, newBuff);

            string str_utf8 = utf8.GetString(bytes_utf8);

            return str_utf8;
        }
    }
}
