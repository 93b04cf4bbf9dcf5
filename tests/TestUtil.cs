using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DranoLor.Tests
{
    /// <summary>
    /// Reaches the program's private parts the way its own code joins them, records what ATProc
    /// sends, and closes the message boxes a call opens.
    /// </summary>
    static class TestUtil
    {
        const BindingFlags ANY = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static object Get(object o, string szName)
        {
            return o.GetType().GetField(szName, ANY).GetValue(o);
        }

        public static void Set(object o, string szName, object value)
        {
            o.GetType().GetField(szName, ANY).SetValue(o, value);
        }

        public static object Call(object o, string szName, params object[] args)
        {
            return o.GetType().GetMethod(szName, ANY).Invoke(o, args);
        }

        /// <summary>
        /// Opens MainForm in the test folder, where the build put the start data.
        /// </summary>
        public static MainForm OpenMain()
        {
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            new DebugMsgOut().SetOutCmd(0);
            ButtonParamInfo.lIndexCnt = 0;
            MainForm f = new MainForm();
            f.Show();
            Application.DoEvents();
            return f;
        }

        /// <summary>
        /// Selects the node with this text as a user clicking it in the tree would.
        /// </summary>
        public static void Select(MainForm f, string szText)
        {
            TreeView tv = (TreeView)Get(f, "tvDriver");
            tv.SelectedNode = FindNode(tv.Nodes, szText);
            Application.DoEvents();
        }

        public static TreeNode FindNode(TreeNodeCollection nodes, string szText)
        {
            foreach (TreeNode node in nodes)
            {
                TreeNode found = (szText == node.Text) ? node : FindNode(node.Nodes, szText);
                if (null != found)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Runs MainForm's 20 ms tick n times.
        /// </summary>
        public static void Tick(Form f, int n)
        {
            for (int i = 0; i < n; i++)
            {
                Call(f, "timer1_Tick", f, EventArgs.Empty);
            }
            Application.DoEvents();
        }

        /// <summary>
        /// All that the debug window holds, as text.
        /// </summary>
        public static string DebugText(MainForm f)
        {
            object dbg = Get(f, "g_formDebugInfo");
            return Encoding.GetEncoding("GB2312").GetString((byte[])Get(dbg, "g_aucBuf"), 0, (int)Get(dbg, "g_lOffset"));
        }

        /// <summary>
        /// Makes ATProc hand every send to the returned list instead of the port.
        /// </summary>
        public static List<string> Record(ATProc stATProc)
        {
            List<string> sent = new List<string>();
            Set(stATProc, "g_fSendDeal", new SendBufdelegate((aucBuf, usLen) => sent.Add(Encoding.ASCII.GetString(aucBuf, 0, usLen))));
            return sent;
        }

        public static void Feed(ATProc stATProc, string szRecv)
        {
            foreach (byte ch in Encoding.GetEncoding("GB2312").GetBytes(szRecv))
            {
                stATProc.RecvDeal(ch);
            }
        }

        /// <summary>
        /// One table entry as XmlDocRead.ReadParamCfg makes it.
        /// </summary>
        public static ParamInfo P(string szCmd, byte ucSubId, byte ucChn, string szDefault)
        {
            ParamInfo p = new ParamInfo();
            p.szCmd = szCmd;
            p.ucSubId = ucSubId;
            p.ucChn = ucChn;
            p.szDefault = szDefault;
            p.szShowType = "STRING";
            p.astOtherCmd[0] = new ParamInfo_s();
            p.astOtherCmd[0].szCmd = "";
            return p;
        }

        /// <summary>
        /// ATProc over a null-ended table, built as MainForm_Load builds it.
        /// </summary>
        public static ATProc MakeATProc(params ParamInfo[] astRows)
        {
            ParamInfo[] astParamInfo = new ParamInfo[astRows.Length + 1];
            Array.Copy(astRows, astParamInfo, astRows.Length);
            ParamDeal stParamDeal = new ParamDeal(ref astParamInfo);
            DebugMsgOut stOutMsg = new DebugMsgOut();
            return new ATProc(null, ref astParamInfo, ref stOutMsg, ref stParamDeal);
        }

        /// <summary>
        /// Runs the action and closes every modal box it opens; returns their texts.
        /// </summary>
        public static List<string> CloseBoxes(Action action)
        {
            List<string> boxes = new List<string>();
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (f.Modal)
                    {
                        boxes.Add(f.Text + ":" + AllText(f));
                        f.Close();
                    }
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Dispose();
            }
            return boxes;
        }

        static string AllText(Control c)
        {
            string sz = c.Text;
            foreach (Control sub in c.Controls)
            {
                sz += " " + AllText(sub);
            }
            return sz;
        }

        public static T Find<T>(Control parent, Func<T, bool> match) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                T t = c as T;
                if ((null != t) && match(t))
                {
                    return t;
                }
                T sub = Find(c, match);
                if (null != sub)
                {
                    return sub;
                }
            }
            return null;
        }
    }
}
