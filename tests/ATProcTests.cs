/*
 * Tests drive ATProc through its public calls and RecvDeal. Record captures each send in a list in
 * place of a port, and Feed passes replies in one byte at a time. Each test builds its own
 * null-ended table with P and MakeATProc, so the tests share no state except the Photo folder
 * under the test output directory. The checks cover how set commands are formed, how reply lines
 * reach table entries, the one-key send run paced by Time20msDeal, the marker finder, SubString's
 * limits, the final-result callback and framed photo data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;
using static DranoLor.Tests.TestUtil;

namespace DranoLor.Tests
{
    /// <summary>
    /// ATProc as MainForm builds it: the send goes to a list, replies come in byte by byte.
    /// </summary>
    public class ATProcTests
    {
        [Fact]
        public void SetButtonBuildsTheCommandOfEachChannelForm()
        {
            ParamInfo ch1 = P("CH", 1, 2, "e");
            ParamInfo ch2 = P("CH", 2, 2, "f");
            ch1.ucChnType = 1;
            ch2.ucChnType = 1;
            // Channel 0 sends the bare name and channel 2 appends it, giving CMD and CMD2, with
            // values joined by commas in sub-id order; for CH, whose ucChnType is 1, the channel
            // goes first among the values instead, as in AT+CH=2,e,f.
            ATProc at = MakeATProc(P("CMD", 0, 0, "a"), P("CMD", 1, 0, "b"), P("CMD", 0, 2, "c"), P("CMD", 1, 2, "d"), ch1, ch2);
            List<string> sent = Record(at);

            at.AT_MakeSetCmd("CMD", 0);
            at.AT_MakeSetCmd("CMD", 2);
            at.AT_MakeSetCmd("CH", 2);

            Assert.Equal(new[] { "AT+CMD=a,b\r", "AT+CMD2=c,d\r", "AT+CH=2,e,f\r" }, sent);
        }

        [Fact]
        public void ClockSyncLeavesAnUnselectedValueEmpty()
        {
            ATProc at = MakeATProc(P("EXCCLK", 0, 0, ""));
            List<string> sent = Record(at);

            // The flag array picks which values go out: the middle flag is 0, so that field is
            // left empty between two commas.
            at.AT_SetCmdEx("EXCCLK", new[] { "2026/12/13", "09:30:00", "0" }, new byte[] { 1, 0, 1 }, 3);

            Assert.Equal(new[] { "AT+EXCCLK=2026/12/13,,0\r" }, sent);
        }

        [Fact]
        public void OneKeySetSendsEachModifiedEntryOnceThenStops()
        {
            ParamInfo a = P("A", 0, 0, "1");
            ParamInfo ro = P("RO", 0, 0, "2");
            ParamInfo man = P("MAN", 0, 0, "3");
            ParamInfo same = P("SAME", 0, 0, "4");
            ParamInfo b = P("B", 0, 3, "5");
            // Four entries are marked modified, but ro is read-only and man is manual, so only a
            // and b may be sent; same is never marked.
            a.ucModFlag = ro.ucModFlag = man.ucModFlag = b.ucModFlag = 1;
            ro.ucReadOnly = 1;
            man.ucManual = 1;
            ATProc at = MakeATProc(a, ro, man, same, b);
            List<string> sent = Record(at);

            at.AT_UpdateAllCmd();
            // Each tick may send the next entry: the OK at tick 5 answers A, and the ERROR at tick
            // 10 ends the run with B unconfirmed, so nothing more goes out through tick 29.
            for (int i = 0; i < 30; i++)
            {
                at.Time20msDeal();
                if (5 == i)
                {
                    Feed(at, "\r\nOK\r\n");
                }
                if (10 == i)
                {
                    Feed(at, "\r\nERROR\r\n");
                }
            }

            Assert.Equal(new[] { "AT+A=1\r", "AT+B3=5\r" }, sent);
            // OK clears the sent entry's flag, while ERROR leaves b's flag set, and the skipped
            // read-only entry keeps its flag.
            Assert.Equal(0, a.ucModFlag);
            Assert.Equal(1, b.ucModFlag);
            Assert.Equal(1, ro.ucModFlag);
            Assert.Equal((byte)0, (byte)Get(at, "g_ucUpdateCmdFlag"));
        }

        [Fact]
        public void RepliesLandInTheTable()
        {
            ParamInfo port = P("CH", 1, 3, "");
            port.ucChnType = 1;
            ParamInfo[] rows = { P("CMD", 0, 2, ""), P("CMD", 1, 2, ""), port };
            rows[0].ucModFlag = 1;
            // A null first alternate command must not stop the reply from being stored.
            rows[0].astOtherCmd[0] = null;
            ATProc at = MakeATProc(rows);

            // CMD2 maps to channel 2, sub-ids 0 and 1; the quoted second value keeps its comma and
            // loses its quotes.
            Feed(at, "+CMD2:5,\"a,b\"\r\n");
            // For the channel-type entry the first value, 3, picks the channel and the next value
            // fills sub-id 1.
            Feed(at, "+CH:3,\"12:30\"\r\n");
            // Without the leading plus the line is ignored, so rows[0] still reads 5.
            Feed(at, "CMD2:9\r\n");

            Assert.Equal("5", rows[0].szDefault);
            Assert.Equal(0, rows[0].ucModFlag);
            Assert.Equal("a,b", rows[1].szDefault);
            Assert.Equal("12:30", port.szDefault);

            // The 1100-character value is cut to 1024, and the 200 trailing commas do not cause a
            // failure.
            Feed(at, "+CMD2:" + new string('7', 1100) + new string(',', 200) + "\r\n");
            Assert.Equal(new string('7', 1024), rows[0].szDefault);
        }

        [Fact]
        public void FinderDropsRemovedMarkersAndKeepsMatching()
        {
            ParamInfo cmd = P("CMD", 0, 0, "");
            ParamInfo x = P("X", 0, 0, "");
            ATProc at = MakeATProc(cmd, x);
            ATProcFind find = (ATProcFind)Get(at, "g_stAtpsFindDeal");

            // 1100 rounds of remove and add must not fail; after the final removal only X is still
            // matched.
            for (int i = 0; i < 1100; i++)
            {
                find.DelChkCmdStr("CMD");
                find.AddChkCmdStr("CMD");
            }
            find.DelChkCmdStr("CMD");
            Feed(at, "+CMD:5\r\n+X:6\r\n");
            Assert.Equal("", cmd.szDefault);
            Assert.Equal("6", x.szDefault);

            // An overlong line with an unclosed quote must not swallow the next line, whose 7
            // still lands.
            Feed(at, "+X:" + new string('y', 2000) + "\"" + new string('y', 100) + "\r\n+X:7\r\n");
            Assert.Equal("7", x.szDefault);

            new ATProcFind(null, null).RecvByte('a');
        }

        [Fact]
        public void SubStringKeepsEveryPieceUpToItsLimits()
        {
            // g_ulSubCnt is the highest piece index, so three pieces give 2; the long middle piece
            // is cut to 1024 characters.
            SubString sub = new SubString("A," + new string('b', 1100) + ",C", ",");
            Assert.Equal(2u, sub.g_ulSubCnt);
            Assert.Equal(new string('b', 1024), sub.g_astSubStringUnit[1].szSub);
            Assert.Equal("C", sub.g_astSubStringUnit[2].szSub);

            // Pieces stop at index 127: the first 127 separators make empty pieces, and the last
            // piece keeps the rest, commas included, ending in ,x.
            sub = new SubString(new string(',', 200) + "x", ",");
            Assert.Equal(127u, sub.g_ulSubCnt);
            Assert.EndsWith(",x", sub.g_astSubStringUnit[127].szSub);
        }

        [Fact]
        public void FinalResultFiresThePendingCallbackOnce()
        {
            ATProc at = MakeATProc(P("CMD", 0, 0, ""));
            int lCalls = 0;

            // A registration fires once, on the next final result; the second OK finds nothing
            // pending, and ERROR fires a new registration too.
            at.AT_SetRetCallBackDeal(() => lCalls++, 1000);
            Feed(at, "\r\nOK\r\n");
            Feed(at, "\r\nOK\r\n");
            Assert.Equal(1, lCalls);

            at.AT_SetRetCallBackDeal(() => lCalls++, 1000);
            Feed(at, "\r\nERROR\r\n");
            Assert.Equal(2, lCalls);
        }

        /// <summary>
        /// Frame layout: U, z, zero, payload length (high byte first), zero, the payload, then the
        /// XOR of every earlier byte. The payload is a 32-bit field and two 16-bit fields, all
        /// big-endian, followed by the data. For Frame(0, 0, 4) the payload is 8 bytes, so the
        /// length bytes are 0 and 8.
        /// </summary>
        static byte[] Frame(uint ulField, ushort usNum, ushort usField, params byte[] aucData)
        {
            List<byte> payload = new List<byte> { (byte)(ulField >> 24), (byte)(ulField >> 16), (byte)(ulField >> 8), (byte)ulField,
                (byte)(usNum >> 8), (byte)usNum, (byte)(usField >> 8), (byte)usField };
            payload.AddRange(aucData);
            List<byte> frame = new List<byte> { (byte)'U', (byte)'z', 0, (byte)(payload.Count >> 8), (byte)payload.Count, 0 };
            frame.AddRange(payload);
            byte ucXor = 0;
            foreach (byte b in frame)
            {
                ucXor ^= b;
            }
            frame.Add(ucXor);
            return frame.ToArray();
        }

        /// <summary>
        /// Returns the path passed to the photo callback, or null if the callback never runs.
        /// </summary>
        static string TakePhoto(ATProc at, byte[] aucSecond)
        {
            string szPath = null;
            at.RegCallBackPlayPhoto(sz => szPath = sz);
            foreach (byte[] frame in new[] { Frame(0, 0, 4), Frame(6, 1, 4, 1, 2, 3, 4), aucSecond, Frame(0, 3, 0) })
            {
                foreach (byte b in frame)
                {
                    at.RecvDeal(b);
                }
            }
            return szPath;
        }

        [Fact]
        public void PhotoFramesAreSavedAndShown()
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Directory.CreateDirectory("Photo");
            ATProc at = MakeATProc(P("CMD", 0, 0, ""));

            string szPath = TakePhoto(at, Frame(6, 2, 2, 5, 6));
            Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6 }, File.ReadAllBytes(szPath));

            byte[] bad = Frame(6, 2, 2, 5, 6);
            // With a bad checksum the second frame is dropped, so the file holds only the first
            // frame's four bytes.
            bad[bad.Length - 1] ^= 0xFF;
            szPath = TakePhoto(at, bad);
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, File.ReadAllBytes(szPath));
        }
    }
}
