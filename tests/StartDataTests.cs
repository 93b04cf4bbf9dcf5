/*
 * Tests read the shipped XML files from the test output directory and check the tree, the
 * parameter table and the enum lookups they give. Then they open MainForm and check the panels
 * built from that data. Texts walks a tree depth first, each parent before its children, and the
 * expected node list relies on that order. The form tests close their window in finally, so a
 * failed assertion does not leave it open for later tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static DranoLor.Tests.TestUtil;

namespace DranoLor.Tests
{
    /// <summary>
    /// The shipped EnumTemplate.xml, BaseParam.xml and TreeView.xml, and the panels built from them.
    /// </summary>
    public class StartDataTests
    {
        /// <summary>
        /// Each node's text is added before its children's, so the list reads the tree top to
        /// bottom.
        /// </summary>
        static void Texts(TreeNodeCollection nodes, List<string> texts)
        {
            foreach (TreeNode node in nodes)
            {
                texts.Add(node.Text);
                Texts(node.Nodes, texts);
            }
        }

        [Fact]
        public void ShippedFilesGiveTheTreeTheTableAndTheEnums()
        {
            // XmlDocRead opens its file names relative to the current directory.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            EnumTemplate[] astEnum = null;
            ParamInfo[] astParam = null;
            TreeView tv = new TreeView();

            new XmlDocRead("EnumTemplate.xml").ReadEnumTemplate(ref astEnum);
            new XmlDocRead("BaseParam.xml").ReadAllParam(ref astParam);
            new XmlDocRead("TreeView.xml").ReadTreeViewCfg(tv);

            List<string> texts = new List<string>();
            Texts(tv.Nodes, texts);
            // The full node list in depth-first order, from the root down to the last alarm node.
            Assert.Equal(new[] { "F9164-A", "采集", "DI", "ADC", "UART", "存储", "雨量", "通道1", "通道2",
                "传输", "模块", "LAN", "GPRS", "COM", "链路", "主链路1", "备链路1", "协议", "水文协议",
                "中心1", "中心2", "中心3", "中心4", "报警", "报警1", "报警2", "报警3", "报警4" }, texts);

            ParamDeal stParamDeal = new ParamDeal(ref astParam);
            // GetValue finds an entry by command, sub-id and channel.
            Assert.Equal("5", stParamDeal.GetValue("STORE", 0, 2));
            Assert.Equal("5000", stParamDeal.GetValue("CENTER", 2, 4));
            Assert.Equal(1, stParamDeal.GetParamInfo("CENTER").ucChnType);
            Assert.Equal("0", stParamDeal.GetValue("ALARM", 2, 4));
            // Enum lookups map a label to the value sent for it.
            Assert.Equal("O", ParamConvert.GetEnumStrFromName(astEnum, "PARITY", "奇校验"));
            Assert.Equal("38400", ParamConvert.GetEnumStrFromName(astEnum, "BAUD", "38400"));
        }

        [Fact]
        public void InlineNodesFollowLinkedOnesAndEnumValuesKeepTheirText()
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            string szTree = Path.GetTempFileName();
            string szEnum = Path.GetTempFileName();
            // One node links to another file and one is inline with its own command.
            File.WriteAllText(szTree, "<TREEVIEW Text=\"T\"><Node File=\"StoreView.xml\"/><Node><cmd>RAIN</cmd></Node></TREEVIEW>");
            // The second enum name has no value of its own.
            File.WriteAllText(szEnum, "<ENUM><Enum><title>T</title><name>a</name><value>10</value><name>b</name></Enum></ENUM>");
            TreeView tv = new TreeView();
            EnumTemplate[] astEnum = null;

            new XmlDocRead(szTree).ReadTreeViewCfg(tv);
            new XmlDocRead(szEnum).ReadEnumTemplate(ref astEnum);

            UnitParamInfo[] astUnit = ((LayerInfo)tv.Nodes[0].Tag).astUnitParam;
            // The linked file's units come first and the inline node's follow.
            Assert.Equal("STORE", astUnit[0].szCmd);
            Assert.Equal("RAIN", astUnit[1].szCmd);
            Assert.Equal("10", ParamConvert.GetEnumStrFromName(astEnum, "T", "a"));
            // A name without a value takes one more than the previous value, so b gets 11.
            Assert.Equal("11", ParamConvert.GetEnumStrFromName(astEnum, "T", "b"));
            File.Delete(szTree);
            File.Delete(szEnum);
        }

        [Fact]
        public void BitAndTimeValuesShowAsStoredAndABitRefreshReportsNothing()
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            EnumTemplate[] astEnum = null;
            new XmlDocRead("EnumTemplate.xml").ReadEnumTemplate(ref astEnum);
            ParamInfo di = P("DI", 0, 0, "5");
            di.szShowType = "BIT";
            ParamInfo time = P("RAINTIME", 0, 0, "2018-12-04 11:18:00");
            time.szShowType = "TIMEPICKER";
            // BIT and TIMEPICKER values show exactly as stored, not through an enum.
            Assert.Equal("5", di.ToString(astEnum));
            Assert.Equal("2018-12-04 11:18:00", time.ToString(astEnum));

            List<string> reported = new List<string>();
            BitView bits = new BitView("DI", "2", 4, new string[32], (ucCnt, szValue) => reported.Add(szValue));
            // Setting the bits from a value stores that value without calling the change callback.
            bits.UpdateChecked(5);
            Assert.Empty(reported);
            Assert.Equal(5u, bits.g_ulValue);
        }

        [Fact]
        public void EveryNodeBuildsItsPanelWithoutAnErrorBox()
        {
            MainForm f = OpenMain();
            try
            {
                List<string> texts = new List<string>();
                Texts(((TreeView)Get(f, "tvDriver")).Nodes, texts);
                // Selecting every node and then the root must open no message box; the root
                // selection shows plSysParam.
                List<string> boxes = CloseBoxes(() =>
                {
                    foreach (string szText in texts)
                    {
                        Select(f, szText);
                    }
                    Select(f, "F9164-A");
                });
                Assert.Empty(boxes);
                Assert.True(((Panel)Get(f, "plSysParam")).Visible);
            }
            finally
            {
                f.Close();
            }
        }

        [Fact]
        public void AlarmPanelHidesThresholdsUntilTheDeviceSaysTheAlarmIsOn()
        {
            MainForm f = OpenMain();
            try
            {
                Panel pnMain = (Panel)Get(f, "pnMain");
                List<string> sent = Record((ATProc)Get(f, "g_stATProc"));
                // Before any reply the alarm group holds only one UnitParam, and the system panel
                // is hidden.
                Select(f, "报警2");
                GroupBox group = Find<GroupBox>(pnMain, g => "报警" == g.Name);
                Assert.Single(group.Controls.OfType<UnitParam>());
                Assert.False(((Panel)Get(f, "plSysParam")).Visible);

                // The group's read button queries only this alarm.
                Find<Button>(group, b => "读取" == b.Text).PerformClick();
                Assert.Equal(new[] { "AT+ALARM2?\r" }, sent);

                // A reply whose first value is 1 rebuilds the group with three UnitParams, so the
                // group is looked up again after the tick.
                Feed((ATProc)Get(f, "g_stATProc"), "+ALARM2:1,90,10\r\n\r\nOK\r\n");
                Tick(f, 1);
                group = Find<GroupBox>(pnMain, g => "报警" == g.Name);
                Assert.Equal(3, group.Controls.OfType<UnitParam>().Count());
                Assert.NotNull(Find<TextBox>(group, t => "90" == t.Text));
            }
            finally
            {
                f.Close();
            }
        }

        [Fact]
        public void ExpandingNamesTheLinksFromTheirValues()
        {
            MainForm f = OpenMain();
            try
            {
                // The LINK2 reply's first value names the second link node once its parent
                // expands.
                Feed((ATProc)Get(f, "g_stATProc"), "+LINK2:备用GPRS,1\r\n");
                TreeNode links = FindNode(((TreeView)Get(f, "tvDriver")).Nodes, "链路");
                links.Expand();
                // The first link got no reply and keeps its text.
                Assert.Equal("主链路1", links.Nodes[0].Text);
                Assert.Equal("备用GPRS", links.Nodes[1].Text);
            }
            finally
            {
                f.Close();
            }
        }

        [Fact]
        public void ChoosingAnEnumLabelStoresItsValue()
        {
            MainForm f = OpenMain();
            try
            {
                Select(f, "UART");
                TabControl tabs = Find<TabControl>((Panel)Get(f, "pnMain"), t => "UART设置" == t.Name);
                // Switching to the second tab and letting events run creates that page's controls
                // before the search.
                tabs.SelectedIndex = 1;
                Application.DoEvents();
                ComboBox cb = Find<ComboBox>(tabs.TabPages[1], c => "cbInput" == c.Name);

                // Picking a label stores its enum value in table entry 6 and marks that entry
                // modified.
                cb.SelectedItem = "奇校验";

                ParamInfo parity = ((ParamInfo[])Get(f, "g_astParamInfo"))[6];
                Assert.Equal("校验", parity.szInfo);
                Assert.Equal("O", parity.szDefault);
                Assert.Equal(1, parity.ucModFlag);
            }
            finally
            {
                f.Close();
            }
        }
    }
}
