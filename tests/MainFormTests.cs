/*
 * Tests drive a shown MainForm as a user would, reaching its private controls and fields by name
 * through TestUtil. xUnit builds a new instance for each test, so every test gets a fresh window
 * from OpenMain, and Dispose closes it. No serial port is open, so a send either lands in the
 * debug window followed by the closed-port line or, after Record, in a list. Replies are fed
 * straight into ATProc and appear after calls to the form's tick handler.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Xunit;
using static DranoLor.Tests.TestUtil;

namespace DranoLor.Tests
{
    /// <summary>
    /// What a user starts in MainForm, run on the window under Xvfb.
    /// </summary>
    public class MainFormTests : IDisposable
    {
        MainForm f = OpenMain();

        public void Dispose()
        {
            f.Close();
        }

        /// <summary>
        /// Read fresh on each use, so it always reflects the form's current field.
        /// </summary>
        ATProc At
        {
            get { return (ATProc)Get(f, "g_stATProc"); }
        }

        Control C(string szName)
        {
            return (Control)Get(f, szName);
        }

        [Fact]
        public void StartShowsTheTreeTheTitleTheDebugWindowAndTheClock()
        {
            Assert.Equal("F9164-A", ((TreeView)C("tvDriver")).Nodes[0].Text);
            Assert.Equal(Properties.Settings.Default.Name, f.Text);
            Assert.True(((Form)Get(f, "g_formDebugInfo")).Visible);

            Tick(f, 5);
            // Five ticks let the clock label update; its time must be within two seconds of the PC
            // clock.
            Assert.True(2 > Math.Abs((DateTime.Parse(C("lbNowTime").Text) - DateTime.Now).TotalSeconds));
        }

        [Fact]
        public void PortThatDoesNotExistDoesNotOpen()
        {
            C("ComPort").Text = "/dev/ttyNONE";
            // A missing device makes OpenComm return false rather than throw.
            Assert.False(f.OpenComm());
        }

        /// <summary>
        /// Picks the input type by index, types the text, presses send and returns the whole debug
        /// text.
        /// </summary>
        string Send(int lType, string szText)
        {
            ((ComboBox)C("cbUserInputType")).SelectedIndex = lType;
            C("tbUserInput").Text = szText;
            ((Button)C("btSendUserCmd")).PerformClick();
            return DebugText(f);
        }

        [Fact]
        public void ManualSendConvertsEachDataTypeAndNeedsAnOpenPort()
        {
            ((CheckBox)C("OutCmdFlag")).Checked = true;

            // Type 0 sends the text with a CR added. Type 1 turns the escapes for CR, LF, NUL and
            // backslash into bytes and adds nothing. Type 2 reads hex pairs in either case, skips
            // separators and drops the lone trailing digit. Each send ends with the closed-port
            // line.
            Assert.EndsWith("Send:\r\n41 54 0D \r\n串口未打开\r\n", Send(0, "AT"));
            Assert.EndsWith("Send:\r\n61 0D 0A 00 5C \r\n串口未打开\r\n", Send(1, "a\\r\\n\\0\\\\"));
            Assert.EndsWith("Send:\r\n1A 2B \r\n串口未打开\r\n", Send(2, "1A-2b,3"));
        }

        [Fact]
        public void CommandEchoFollowsItsBox()
        {
            CheckBox echo = (CheckBox)C("OutCmdFlag");
            echo.Checked = true;
            ((Button)C("btGetTime")).PerformClick();
            // With echo on, the query is shown as hex before the closed-port line.
            Assert.Contains("Send:\r\n41 54 2B 45 58 43 43 4C 4B 3F 0D \r\n", DebugText(f));

            echo.Checked = false;
            int lLen = DebugText(f).Length;
            ((Button)C("btGetTime")).PerformClick();
            // With echo off, the click adds only the closed-port line.
            Assert.Equal("串口未打开\r\n", DebugText(f).Substring(lLen));
        }

        void Show(string szText)
        {
            byte[] aucBuf = Encoding.ASCII.GetBytes(szText);
            // Puts the bytes straight into the debug output, as received data would go.
            Call(f, "OutDebugArrByte", aucBuf, aucBuf.Length);
        }

        [Fact]
        public void DebugWindowShowsTextOrHexAndCatchesCheckedKeywords()
        {
            DebugInfo dbg = (DebugInfo)Get(f, "g_formDebugInfo");
            ((Timer)Get(dbg, "timer1")).Enabled = false;
            Set(dbg, "g_lUpdateTickCnt", 0);
            Control rich = (Control)Get(dbg, "richtbDebug");
            Control side = (Control)Get(dbg, "tbSelectText");
            // Only the ERROR keyword is checked, so the OK must not change the window.
            dbg.g_barrCatch[0] = false;
            dbg.g_strarrCatchKeyWord[0] = "OK";
            dbg.g_barrCatch[1] = true;
            dbg.g_strarrCatchKeyWord[1] = "ERROR";
            Color back = dbg.BackColor;

            Show("AT\r\nOK\r\n");
            Tick(dbg, 5);
            // AT, CR, LF, OK, CR, LF make 8 bytes.
            Assert.Equal("8", ((Control)Get(dbg, "lbOutInfoLen")).Text);
            Assert.Contains("OK", rich.Text);
            Assert.Equal(back, dbg.BackColor);
            Assert.Equal("", side.Text);

            Show("ERROR");
            Tick(dbg, 5);
            // A checked keyword turns the background red and copies the keyword to the side box.
            Assert.Equal(Color.Red, dbg.BackColor);
            Assert.Equal("ERROR", side.Text);

            ((CheckBox)Get(dbg, "cbHEX")).Checked = true;
            Show("!");
            Tick(dbg, 5);
            // Hex mode shows every byte of the three shows, 8 + 5 + 1 = 14, each after a space.
            Assert.Equal(" 41 54 0D 0A 4F 4B 0D 0A 45 52 52 4F 52 21", rich.Text);

            ((CheckBox)Get(dbg, "cbHEX")).Checked = false;
            Tick(dbg, 5);
            Assert.EndsWith("ERROR!", rich.Text);
        }

        [Fact]
        public void LogIsSavedPastTheCapOnlyWhenAutoSaveIsOn()
        {
            // Starts with no Log folder, so the file count below comes only from this test.
            if (Directory.Exists("Log"))
            {
                Directory.Delete("Log", true);
            }
            string szChunk = new string('x', 101 * 1024);

            ((CheckBox)C("DebugMsgAutoSaveFlag")).Checked = true;
            // One show of a 101 KB chunk, with auto-save on, writes exactly that chunk to a single
            // file under Log.
            Show(szChunk);
            string[] files = Directory.GetFiles("Log");
            Assert.Single(files);
            Assert.Equal(szChunk, File.ReadAllText(files[0]));

            File.Delete(files[0]);
            ((CheckBox)C("DebugMsgAutoSaveFlag")).Checked = false;
            Show(szChunk);
            Assert.Empty(Directory.GetFiles("Log"));
        }

        [Fact]
        public void ClockReadShowsTheDeviceTimeAndSyncSendsThePcTime()
        {
            List<string> sent = Record(At);

            ((Button)C("btGetTime")).PerformClick();
            // Date and time arrive quoted; the label shows them without quotes, joined by a space.
            Feed(At, "+EXCCLK:\"2026/12/13\",\"09:30:00\"\r\n\r\nOK\r\n");
            Tick(f, 5);
            Assert.Equal("AT+EXCCLK?\r", sent[0]);
            Assert.Equal("2026/12/13 09:30:00", C("lbTNowTime").Text);

            ((Button)C("btSetTime")).PerformClick();
            // The sync sends today's date, the time as hh:mm:ss and a final digit from 0 to 6.
            Assert.Matches("^AT\\+EXCCLK=" + DateTime.Now.ToString("yyyy/MM/dd") + ",\\d\\d:\\d\\d:\\d\\d,[0-6]\r$", sent[1]);
        }

        [Fact]
        public void OneKeyReadFillsTheTableAndTheOpenPanel()
        {
            Select(f, "GPRS");
            List<string> sent = Record(At);

            ((Button)C("btOneKeyGetAll")).PerformClick();
            // One-key read sends only AT+SHOW; each reply line fills its entry, and one tick puts
            // the values in the open GPRS panel.
            Feed(At, "+APN:internet\r\n+CSQ:23\r\n\r\nOK\r\n");
            Tick(f, 1);

            Assert.Equal(new[] { "AT+SHOW\r" }, sent);
            Panel pnMain = (Panel)C("pnMain");
            Assert.NotNull(Find<TextBox>(pnMain, t => "internet" == t.Text));
            Assert.NotNull(Find<TextBox>(pnMain, t => "23" == t.Text));
        }

        [Fact]
        public void ImportRestoresAnExportAndMarksWhatDiffers()
        {
            ParamInfo[] astParam = (ParamInfo[])Get(f, "g_astParamInfo");
            string szFile = Path.GetTempFileName();
            XmlDocParam doc = new XmlDocParam(szFile);
            // Saving twice over the same file must still leave an export that loads.
            doc.SaveAllParam(ref astParam);
            doc.SaveAllParam(ref astParam);
            // Entries 3 and 29 change after the export and every flag is cleared, so the load must
            // restore both and mark only them.
            astParam[3].szDefault = "60000";
            astParam[29].szDefault = "1";
            for (int i = 0; null != astParam[i]; i++)
            {
                astParam[i].ucModFlag = 0;
            }

            new XmlDocParam(szFile).LoadAllParam(ref astParam);

            Assert.Equal("60", astParam[3].szDefault);
            Assert.Equal("0", astParam[29].szDefault);
            for (int i = 0; null != astParam[i]; i++)
            {
                Assert.Equal((3 == i || 29 == i) ? 1 : 0, astParam[i].ucModFlag);
            }

            string szOther = Path.GetTempFileName();
            // A file with another root element raises one message box and leaves the values as
            // they were.
            File.WriteAllText(szOther, "<OTHER><Node><cmd>ADC</cmd><default>1</default></Node></OTHER>");
            Assert.Single(CloseBoxes(() => new XmlDocParam(szOther).LoadAllParam(ref astParam)));
            Assert.Equal("60", astParam[3].szDefault);
            File.Delete(szFile);
            File.Delete(szOther);
        }
    }
}
