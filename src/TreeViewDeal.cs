/*
 * Builds the controls for the selected tree node from the LayerInfo in that node's Tag, and
 * rebuilds them when device values change. AfterSelect disposes what the previous selection built.
 * It then turns layout entries of known types into UnitParam, Button, TabControl, TabPage or
 * GroupBox controls, placing each in pnMain or in an earlier-built container whose name matches
 * the entry's parent. An entry whose value condition fails is built but never placed, and its
 * condition parameter gets CB_RunCmdRet as a change callback. That callback and AT command replies
 * only set a flag, which Time20msDeal polls to rebuild the current selection. BeforeExpand
 * relabels child nodes from parameter values.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace DranoLor
{
    class TreeViewDeal
    {
/// <summary>
/// Slot i holds the control built for layout entry i; an entry of an unknown type leaves its slot
/// null, so the teardown walks every slot.
/// </summary>
private object[] g_astTreeViewUnitParam = null;
/// <summary>
/// AT command channel used by button actions, and handed to each UnitParam built.
/// </summary>
private ATProc g_stATProc;
private TreeView tvDriver;
/// <summary>
/// Nonzero means a rebuild of the current selection is pending. CB_RunCmdRet sets it and
/// Time20msDeal consumes it.
/// </summary>
private byte g_ucUpdateTreeViewFlag = 0;
/// <summary>
/// Debug sink; here it only reports an unknown button action.
/// </summary>
private DebugMsgOut g_OutMsg;
/// <summary>
/// Host for controls whose layout entry names no parent. Teardown removes controls from this panel
/// before disposing them.
/// </summary>
private Panel pnMain;
/// <summary>
/// Shown only while the selected node is a root node, that is, one with no parent.
/// </summary>
private Panel plSysParam;
/// <summary>
/// Source of parameter values for conditions and node names, and the registry of their change
/// callbacks.
/// </summary>
private ParamDeal g_stParamDeal;
/// <summary>
/// This field and g_astParamInfo stay null until SetRefParamInfo is called; every UnitParam built
/// receives both.
/// </summary>
private EnumTemplate[] g_astEnumTemplateInfo;
private ParamInfo[] g_astParamInfo;
/// <summary>
/// Action table for generated buttons, indexed by ButtonParamInfo.lIndexCnt. It is created on the
/// first button and kept across rebuilds, because teardown does not touch it.
/// </summary>
private ButtonParamInfo[] g_astButtonParam = null;
/// <summary>
/// Runs parallel to g_astTreeViewUnitParam. Each entry is the type label that tells DisposeControl
/// which cast to use for the same slot.
/// </summary>
private string[] g_aszUnitParamControlType;


        /// <summary>
        /// Stores the caller's objects. The ref parameters are only read, so the caller's variables
        /// are never reassigned. Call SetRefParamInfo before the first selection so that UnitParam
        /// controls receive real tables.
        /// </summary>
        public TreeViewDeal(
            ref TreeView stTreeView, ref ATProc stATProc, ref DebugMsgOut stOutMsg, ref Panel stSysParam, ref Panel stMain, ref ParamDeal stParamDeal)
        {
            tvDriver        = stTreeView;
            g_stATProc      = stATProc;
            g_OutMsg        = stOutMsg;
            plSysParam = stSysParam;
            pnMain = stMain;
            g_stParamDeal = stParamDeal;
        }


        /// <summary>
        /// Keeps references to the caller's arrays, not copies, so later element changes made by
        /// the caller are seen by controls built afterwards.
        /// </summary>
        public void SetRefParamInfo(ref ParamInfo[] astParamInfo, ref EnumTemplate[] astEnumTemplateInfo)
        {
            g_astParamInfo = astParamInfo;
            g_astEnumTemplateInfo = astEnumTemplateInfo;
        }

        /// <summary>
        /// Only records that a rebuild is needed. The rebuild runs later in Time20msDeal instead of
        /// inside the reply or value-change notification that calls this.
        /// </summary>
        private void CB_RunCmdRet()
        {
            g_ucUpdateTreeViewFlag = 1;
        }

        /// <summary>
        /// Polled by the owner. When a callback has fired since the last poll, it clears the flag
        /// first, so a callback arriving during the rebuild schedules another one.
        /// </summary>
        public void Time20msDeal()
        {
            if (0 != g_ucUpdateTreeViewFlag)
            {
                g_ucUpdateTreeViewFlag = 0;
                // Synthetic event for the current selection, with a null sender. AfterSelect reads
                // e.Node, so a node must be selected; otherwise its catch shows the error.
                TreeViewEventArgs stE = new TreeViewEventArgs(tvDriver.SelectedNode);
                this.AfterSelect(null, stE);
            }
        }

        /// <summary>
        /// Adds objSub to objParent when objParent is a TabControl, TabPage or GroupBox, as
        /// labelled by szParentType, and its Name equals szParentName. Returns 1 when added.
        /// Returns 0 on a name mismatch or a non-container label such as "NODE" or "BUTTON", so the
        /// caller keeps searching.
        /// </summary>
        private byte ControlsAddUnitParam(
            string szParentType, string szParentName, object objParent, UnitParam objSub
            )
        {
            // The cast follows the label. objParent must therefore be the control AfterSelect
            // built for an entry of that type.
            if ("TABCONTROL" == szParentType)
            {
                if (szParentName == ((TabControl)objParent).Name)
                {
                    ((TabControl)objParent).Controls.Add(objSub);
                    return 1;
                }
            }
            else if ("TABPAGE" == szParentType)
            {
                if (szParentName == ((TabPage)objParent).Name)
                {
                    ((TabPage)objParent).Controls.Add(objSub);
                    return 1;
                }
            }
            else if ("GROUP" == szParentType)
            {
                if (szParentName == ((GroupBox)objParent).Name)
                {
                    ((GroupBox)objParent).Controls.Add(objSub);
                    return 1;
                }
            }

            return 0;
        }

        /// <summary>
        /// Same matching and return rule as ControlsAddUnitParam, for a TabControl child.
        /// </summary>
        private byte ControlsAddTabControl(
            string szParentType, string szParentName, object objParent, TabControl objSub
            )
        {
            if ("TABCONTROL" == szParentType)
            {
                if (szParentName == ((TabControl)objParent).Name)
                {
                    ((TabControl)objParent).Controls.Add(objSub);
                    return 1;
                }
            }
            else if ("TABPAGE" == szParentType)
            {
                if (szParentName == ((TabPage)objParent).Name)
                {
                    ((TabPage)objParent).Controls.Add(objSub);
                    return 1;
                }
            }
            else if ("GROUP" == szParentType)
            {
                if (szParentName == ((GroupBox)objParent).Name)
                {
                    ((GroupBox)objParent).Controls.Add(objSub);
                    return 1;
                }
            }

            return 0;
        }

        /// <summary>
        /// Same matching and return rule as ControlsAddUnitParam, for a TabPage child.
        /// </summary>
        private byte ControlsAddTabPage(
            string szParentType, string szParentName, object objParent, TabPage objSub
            )
        {
            if ("TABCONTROL" == szParentType)
            {
                if (szParentName == ((TabControl)objParent).Name)
                {
                    ((TabControl)objParent).Controls.Add(objSub);
                    return 1;
                }
            }
            else if ("TABPAGE" == szParentType)
            {
                if (szParentName == ((TabPage)objParent).Name)
                {
                    ((TabPage)objParent).Controls.Add(objSub);
                    return 1;
                }
            }
            else if ("GROUP" == szParentType)
            {
                if (szParentName == ((GroupBox)objParent).Name)
                {
                    ((GroupBox)objParent).Controls.Add(objSub);
                    return 1;
                }
            }

            return 0;
        }

        /// <summary>
        /// Same matching and return rule as ControlsAddUnitParam, for a GroupBox child.
        /// </summary>
        private byte ControlsAddGroupBox(
            string szParentType, string szParentName, object objParent, GroupBox objSub
            )
        {
            if ("TABCONTROL" == szParentType)
            {
                if (szParentName == ((TabControl)objParent).Name)
                {
                    ((TabControl)objParent).Controls.Add(objSub);
                    return 1;
                }
            }
            else if ("TABPAGE" == szParentType)
            {
                if (szParentName == ((TabPage)objParent).Name)
                {
                    ((TabPage)objParent).Controls.Add(objSub);
                    return 1;
                }
            }
            else if ("GROUP" == szParentType)
            {
                if (szParentName == ((GroupBox)objParent).Name)
                {
                    ((GroupBox)objParent).Controls.Add(objSub);
                    return 1;
                }
            }

            return 0;
        }

        /// <summary>
        /// Same matching and return rule as ControlsAddUnitParam, for a Button child.
        /// </summary>
        private byte ControlsAddButton(
            string szParentType, string szParentName, object objParent, Button objSub
            )
        {
            if ("TABCONTROL" == szParentType)
            {
                if (szParentName == ((TabControl)objParent).Name)
                {
                    ((TabControl)objParent).Controls.Add(objSub);
                    return 1;
                }
            }
            else if ("TABPAGE" == szParentType)
            {
                if (szParentName == ((TabPage)objParent).Name)
                {
                    ((TabPage)objParent).Controls.Add(objSub);
                    return 1;
                }
            }
            else if ("GROUP" == szParentType)
            {
                if (szParentName == ((GroupBox)objParent).Name)
                {
                    ((GroupBox)objParent).Controls.Add(objSub);
                    return 1;
                }
            }

            return 0;
        }

        /// <summary>
        /// Sends a button's command according to its action word. RUN and GET send the command with
        /// the channel appended and register for a rebuild when the reply arrives. SET hands the
        /// command and channel to AT_MakeSetCmd. Any other word is only logged.
        /// </summary>
        public void SendActiveCmd(string szCmd, byte ucChn, string szActive)
        {
            switch (szActive)
            {
                case "RUN":
                    {
                        // Channel 0 means the command is sent exactly as written.
                        if (0 == ucChn)
                        {
                            g_stATProc.AT_RunCmd(szCmd);
                        }
                        else
                        {
                            // The channel is appended as decimal text, so command "CMD" on channel
                            // 2 becomes "CMD2".
                            string szNewCmd = szCmd + ucChn.ToString();
                            g_stATProc.AT_RunCmd(szNewCmd);
                        }
                        // Registered after sending, so the reply raises CB_RunCmdRet and the panel
                        // is rebuilt with fresh values.
                        g_stATProc.AT_SetRetCallBackDeal(CB_RunCmdRet, 1000);
                        return;
                    }
                case "GET":
                    {
                        if (0 == ucChn)
                        {
                            g_stATProc.AT_ReadCmd(szCmd);
                        }
                        else
                        {
                            string szNewCmd = szCmd + ucChn.ToString();
                            g_stATProc.AT_ReadCmd(szNewCmd);
                        }
                        g_stATProc.AT_SetRetCallBackDeal(CB_RunCmdRet, 1000);
                        return;
                    }
                case "SET":
                    // The channel is passed separately here rather than appended. No reply
                    // callback is registered, so a SET does not schedule a rebuild.
                    g_stATProc.AT_MakeSetCmd(szCmd, ucChn);
                    return;
                default:
                    g_OutMsg.DbgLevel(DebugMsgOut.DBG_LEVEL_INFO, "Not Find Active:{0}\r\n", szActive);
                    break;
            }
        }


        /// <summary>
        /// Finds the action entry for the clicked button by matching its TabIndex, which
        /// AfterSelect set from ButtonParamInfo.lIndexCnt, against each entry's g_lindex, then
        /// sends that entry's command.
        /// </summary>
        private void btActive_Click(object sender, EventArgs e)
        {
            // Stops at the first null slot, so entries must fill the table from slot 0 without
            // gaps. A click with no matching entry does nothing.
            for (int i = 0; null != g_astButtonParam[i]; i ++)
            {
                if (((Button)sender).TabIndex == g_astButtonParam[i].g_lindex)
                {
                    SendActiveCmd(
                                g_astButtonParam[i].szCmd, g_astButtonParam[i].ucChn, g_astButtonParam[i].szActive
                       );
                    break;
                }
            }
        }

        /// <summary>
        /// Detaches a built control from pnMain and disposes it, casting by its type label. Returns
        /// 1 for a known label and 0 otherwise, in which case nothing is done.
        /// </summary>
        private byte DisposeControl(string szParentType, object objParent)
        {
            if ("NODE" == szParentType)
            {
                // Controls placed inside a container are not children of pnMain. For those only
                // the Dispose has effect.
                pnMain.Controls.Remove((UnitParam)objParent);
                ((UnitParam)objParent).Dispose();
                return 1;
            }
            else if ("TABCONTROL" == szParentType)
            {
                pnMain.Controls.Remove((TabControl)objParent);
                ((TabControl)objParent).Dispose();
                return 1;
            }
            else if ("TABPAGE" == szParentType)
            {
                pnMain.Controls.Remove((TabPage)objParent);
                ((TabPage)objParent).Dispose();
                return 1;
            }
            else if ("GROUP" == szParentType)
            {
                pnMain.Controls.Remove((GroupBox)objParent);
                ((GroupBox)objParent).Dispose();
                return 1;
            }
            else if ("BUTTON" == szParentType)
            {
                pnMain.Controls.Remove((Button)objParent);
                ((Button)objParent).Dispose();
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Returns 1 when the entry should be placed and 0 when it should be hidden. A null or
        /// empty condition always passes. Any other condition also registers CB_RunCmdRet on the
        /// tested parameter, so a later change of that value rebuilds the panel and re-evaluates
        /// it.
        /// </summary>
        private byte ConditionCheck(byte ucChn, string szCondition)
        {
            byte ucRet = 0;
            int i = 0;

            if (null == szCondition)
            {
                return 1;
            }

            if ("" == szCondition)
            {
                return 1;
            }

            // Format is operator;name,subId;value1,value2,... For example, "==;Mode,0;1,2" passes
            // when parameter Mode, sub-id 0, on this channel reads "1" or "2". Fewer than three
            // parts fails.
            string[] aszCondition = szCondition.Split(';');
            if (3 > aszCondition.Length)
            {
                return ucRet;
            }

            string[] aszGetInfo = aszCondition[1].Split(',');
            if (2 > aszGetInfo.Length)
            {
                return ucRet;
            }
            string szParamName = aszGetInfo[0];
            // byte.Parse throws on text that is not a number from 0 to 255. Inside AfterSelect
            // this lands in its catch and stops the build for the remaining entries.
            byte ucSubId = byte.Parse(aszGetInfo[1]);
            String szValue = g_stParamDeal.GetValue(szParamName, ucSubId, ucChn);
            // Registered before the operator is checked, so the rebuild trigger is in place even
            // when the result is 0.
            g_stParamDeal.SetModParamCallBack(szParamName, ucSubId, ucChn, CB_RunCmdRet);

            String[] aszFactValue = aszCondition[2].Split(',');

            // Values are compared as exact strings. An unknown operator hides the control but
            // leaves the callback registered.
            switch (aszCondition[0])
            {
                case "==":
                    // The loop leaves i at the first matching position, or at Length when nothing
                    // matched. The test after it uses that.
                    for (i = 0; i < aszFactValue.Length; i ++)
                    {
                        if (szValue == aszFactValue[i])
                        {
                            break;
                        }
                    }

                    if (i < aszFactValue.Length)
                    {
                        ucRet =  1;
                    }
                    break;
                case "!=":
                    for (i = 0; i < aszFactValue.Length; i++)
                    {
                        if (szValue == aszFactValue[i])
                        {
                            break;
                        }
                    }

                    // For "!=", passing means no listed value matched. With "!=;Mode,0;1,2", value
                    // "3" passes and "2" fails.
                    if (i == aszFactValue.Length)
                    {
                        ucRet = 1;
                    }
                    break;
                default:
                    return 0;
            }

            return ucRet;
        }


        /// <summary>
        /// Hides a built control by its type label without detaching or disposing it. Returns 1 for
        /// a known label and 0 otherwise.
        /// </summary>
        private byte DisVisibleControl(string szParentType, object objParent)
        {
            if ("NODE" == szParentType)
            {
                ((UnitParam)objParent).Visible = false;
                return 1;
            }
            else if ("TABCONTROL" == szParentType)
            {
                ((TabControl)objParent).Visible = false;
                return 1;
            }
            else if ("TABPAGE" == szParentType)
            {
                ((TabPage)objParent).Visible = false;
                return 1;
            }
            else if ("GROUP" == szParentType)
            {
                ((GroupBox)objParent).Visible = false;
                return 1;
            }
            else if ("BUTTON" == szParentType)
            {
                ((Button)objParent).Visible = false;
                return 1;
            }

            return 0;
        }


        /// <summary>
        /// Rebuilds the controls for e.Node: shows or hides the root-only panel, tears down the
        /// previous controls, then builds, checks and places each layout entry in order. Any
        /// exception is shown in a message box. Controls built before the failure stay in place.
        /// </summary>
        public void AfterSelect(object sender, TreeViewEventArgs e)
        {
            LayerInfo stLayerInfo;
            UnitParamInfo[] astUnitParam;

            try
            {
                // A null Tag returns here before teardown, so the previous node's controls stay
                // visible. A Tag of another type throws and is reported by the catch.
                stLayerInfo = (LayerInfo)e.Node.Tag;
                if (null == stLayerInfo)
                {
                    return;
                }

                astUnitParam = stLayerInfo.astUnitParam;

                // Root nodes have no parent. Only they show the system parameter panel.
                if (null == e.Node.Parent)
                {
                    plSysParam.Visible = true;
                }
                else
                {
                    plSysParam.Visible = false;
                }

                int index;
                // Old controls are disposed before new ones are built, and their slots are nulled.
                // Every slot is visited, as a null one may lie between built controls.
                if (null != g_astTreeViewUnitParam)
                {
                    for (index = 0; index < g_astTreeViewUnitParam.Length; index++)
                    {
                        if ((null != g_aszUnitParamControlType) && (null != g_astTreeViewUnitParam[index]))
                        {
                            if (null != g_aszUnitParamControlType[index])
                            {
                                DisposeControl(g_aszUnitParamControlType[index], g_astTreeViewUnitParam[index]);
                            }
                        }
                        g_astTreeViewUnitParam[index] = null;
                    }
                    // Clears the value callbacks registered by the old layout's conditions. Only
                    // conditions of the layout about to be built will trigger rebuilds.
                    g_stParamDeal.ClrAllModParamCallBack();
                }

                if (null != astUnitParam)
                {
                    // Both tables are allocated once at 256 slots and reused. Layouts are read
                    // only up to 256 entries.
                    if (null == g_astTreeViewUnitParam)
                    {
                        g_astTreeViewUnitParam = new object[256];
                    }
                    if (null == g_aszUnitParamControlType)
                    {
                        g_aszUnitParamControlType = new string[256];
                    }
                    // Reading stops at the first null entry or after 256. An array shorter than
                    // 256 with no null entry ends in an index exception, caught below.
                    for (index = 0; index < 256; index ++)
                    {
                        if (null == astUnitParam[index])
                        {
                            break;
                        }
                        // Default label. An unknown type keeps it with a null slot, which teardown
                        // skips.
                        g_aszUnitParamControlType[index] = "NODE";
                        if (null == astUnitParam[index].szTypeName || "" == astUnitParam[index].szTypeName || "NODE" == astUnitParam[index].szTypeName)
                        {
                            // The slot is filled before the condition check, so a control that
                            // ends up unplaced is still disposed by the next teardown.
                            g_astTreeViewUnitParam[index] = new UnitParam(ref g_astParamInfo, g_astEnumTemplateInfo, astUnitParam[index], g_stATProc);
                            ((UnitParam)g_astTreeViewUnitParam[index]).Location = new System.Drawing.Point(astUnitParam[index].x, astUnitParam[index].y);
                            ((UnitParam)g_astTreeViewUnitParam[index]).Name = "UnitParam" + index.ToString();
                            // A failing condition leaves the control built but unattached. Its
                            // slot can still be matched as a parent by later entries.
                            if (0 == ConditionCheck(astUnitParam[index].ucChn, astUnitParam[index].szCondition))
                            {
                                continue;
                            }

                            if (null != astUnitParam[index].szParent && "" != astUnitParam[index].szParent)
                            {
                                int i;
                                // Only earlier entries are searched, so a container must appear in
                                // the layout before its children. The first earlier control whose
                                // Name equals szParent takes the child. With no match the control
                                // is never shown. Entries lacking text or a type are skipped.
                                for (i = 0; i < index; i++)
                                {
                                    if (null == astUnitParam[i].szText)
                                    {
                                        continue;
                                    }
                                    if (null == astUnitParam[i].szTypeName)
                                    {
                                        continue;
                                    }
                                    if (0 == ControlsAddUnitParam(
                                               astUnitParam[i].szTypeName,
                                               astUnitParam[index].szParent,
                                               g_astTreeViewUnitParam[i],
                                               (UnitParam)g_astTreeViewUnitParam[index]))
                                    {
                                        continue;
                                    }

                                    break;
                                }
                            }
                            else
                            {
                                // No parent named: the control sits directly on pnMain at the
                                // entry's x and y.
                                pnMain.Controls.Add((UnitParam)g_astTreeViewUnitParam[index]);
                            }
                        }
                        else if ("BUTTON" == astUnitParam[index].szTypeName)
                        {
                            g_aszUnitParamControlType[index] = "BUTTON";
                            if (null == g_astButtonParam)
                            {
                                // 128 slots indexed by the shared counter. A counter value of 128
                                // or more throws an index exception, which the catch reports.
                                g_astButtonParam = new ButtonParamInfo[128];
                            }
                            Button bt = new Button();
                            bt.Location = new Point(astUnitParam[index].x, astUnitParam[index].y);
                            bt.Name = astUnitParam[index].szText;
                            bt.Size = new Size(astUnitParam[index].Width, astUnitParam[index].Height);
                            // TabIndex carries the table index, so btActive_Click can find this
                            // button's entry.
                            bt.TabIndex = ButtonParamInfo.lIndexCnt;
                            bt.Text = astUnitParam[index].szText;
                            bt.UseVisualStyleBackColor = true;
                            bt.Click += new EventHandler(btActive_Click);

                            // The entry's sub-id is stored too, though SendActiveCmd is given only
                            // the channel, command and action word.
                            g_astButtonParam[ButtonParamInfo.lIndexCnt] =
                                new ButtonParamInfo(
                                        astUnitParam[index].ucChn,
                                        astUnitParam[index].szCmd,
                                        astUnitParam[index].ucSubId,
                                        astUnitParam[index].szActive
                                    );
                            g_astTreeViewUnitParam[index] = bt;
                            if (0 == ConditionCheck(astUnitParam[index].ucChn, astUnitParam[index].szCondition))
                            {
                                continue;
                            }

                            // Same parent search as for UnitParam entries, using the button as the
                            // child.
                            if (null != astUnitParam[index].szParent && "" != astUnitParam[index].szParent)
                            {
                                int i;
                                for (i = 0; i < index; i++)
                                {
                                    if (null == astUnitParam[i].szText)
                                    {
                                        continue;
                                    }
                                    if (null == astUnitParam[i].szTypeName)
                                    {
                                        continue;
                                    }
                                    if (0 == ControlsAddButton(
                                               astUnitParam[i].szTypeName,
                                               astUnitParam[index].szParent,
                                               g_astTreeViewUnitParam[i],
                                               (Button)g_astTreeViewUnitParam[index]))
                                    {
                                        continue;
                                    }

                                    break;
                                }
                            }
                            else
                            {
                                pnMain.Controls.Add((Button)g_astTreeViewUnitParam[index]);
                            }
                        }
                        else
                        {
                            if ("TABCONTROL" == astUnitParam[index].szTypeName)
                            {
                                g_aszUnitParamControlType[index] = "TABCONTROL";
                                TabControl tc = new TabControl();
                                tc.Location = new Point(astUnitParam[index].x, astUnitParam[index].y);
                                // Container names come from szText. That is the name later entries
                                // must give as their parent.
                                tc.Name = astUnitParam[index].szText;
                                // Set while the control has no pages yet. Pages are added later by
                                // TABPAGE entries that name this control.
                                tc.SelectedIndex = 0;
                                tc.Size = new Size(astUnitParam[index].Width, astUnitParam[index].Height);
                                tc.TabIndex = 1;
                                tc.BackColor = SystemColors.Control;


                                g_astTreeViewUnitParam[index] = tc;

                                if (0 == ConditionCheck(astUnitParam[index].ucChn, astUnitParam[index].szCondition))
                                {
                                    continue;
                                }

                                // Same parent search as above, using the TabControl as the child.
                                if (null != astUnitParam[index].szParent && "" != astUnitParam[index].szParent)
                                {
                                    int i;
                                    for (i = 0; i < index; i++)
                                    {
                                        if (null == astUnitParam[i].szText)
                                        {
                                            continue;
                                        }
                                        if (null == astUnitParam[i].szTypeName)
                                        {
                                            continue;
                                        }
                                        if (0 == ControlsAddTabControl(
                                                   astUnitParam[i].szTypeName,
                                                   astUnitParam[index].szParent,
                                                   g_astTreeViewUnitParam[i],
                                                   (TabControl)g_astTreeViewUnitParam[index]))
                                        {
                                            continue;
                                        }

                                        break;
                                    }
                                }
                                else
                                {
                                    pnMain.Controls.Add((TabControl)g_astTreeViewUnitParam[index]);
                                }
                            }
                            else if ("TABPAGE" == astUnitParam[index].szTypeName)
                            {
                                g_aszUnitParamControlType[index] = "TABPAGE";
                                TabPage tp = new TabPage();
                                tp.Location = new Point(astUnitParam[index].x, astUnitParam[index].y);
                                tp.Name = astUnitParam[index].szText;
                                // 3-pixel padding on every side of the page.
                                tp.Padding = new Padding(3);
                                tp.Size = new Size(astUnitParam[index].Width, astUnitParam[index].Height);
                                tp.TabIndex = 0;
                                tp.Text = astUnitParam[index].szText;
                                tp.UseVisualStyleBackColor = true;
                                tp.BackColor = SystemColors.Control;

                                g_astTreeViewUnitParam[index] = tp;

                                if (0 == ConditionCheck(astUnitParam[index].ucChn, astUnitParam[index].szCondition))
                                {
                                    continue;
                                }

                                // Same parent search as above, using the TabPage as the child.
                                if (null != astUnitParam[index].szParent && "" != astUnitParam[index].szParent)
                                {
                                    int i;
                                    for (i = 0; i < index; i++)
                                    {
                                        if (null == astUnitParam[i].szText)
                                        {
                                            continue;
                                        }
                                        if (null == astUnitParam[i].szTypeName)
                                        {
                                            continue;
                                        }
                                        if (0 == ControlsAddTabPage(
                                                   astUnitParam[i].szTypeName,
                                                   astUnitParam[index].szParent,
                                                   g_astTreeViewUnitParam[i],
                                                   (TabPage)g_astTreeViewUnitParam[index]))
                                        {
                                            continue;
                                        }

                                        break;
                                    }
                                }
                                else
                                {
                                    pnMain.Controls.Add((TabPage)g_astTreeViewUnitParam[index]);
                                }
                            }
                            else if ("GROUP" == astUnitParam[index].szTypeName)
                            {
                                g_aszUnitParamControlType[index] = "GROUP";
                                GroupBox gb = new GroupBox();
                                gb.Location = new Point(astUnitParam[index].x, astUnitParam[index].y);
                                gb.Name = astUnitParam[index].szText;
                                gb.Size = new Size(astUnitParam[index].Width, astUnitParam[index].Height);
                                gb.TabIndex = 11;
                                gb.TabStop = false;
                                gb.Text = astUnitParam[index].szText;
                                gb.BackColor = SystemColors.Control;

                                g_astTreeViewUnitParam[index] = gb;

                                if (0 == ConditionCheck(astUnitParam[index].ucChn, astUnitParam[index].szCondition))
                                {
                                    continue;
                                }

                                // Same parent search as above, using the GroupBox as the child.
                                if (null != astUnitParam[index].szParent && "" != astUnitParam[index].szParent)
                                {
                                    int i;
                                    for (i = 0; i < index; i++)
                                    {
                                        if (null == astUnitParam[i].szText)
                                        {
                                            continue;
                                        }

                                        if (null == astUnitParam[i].szTypeName)
                                        {
                                            continue;
                                        }

                                        if (0 == ControlsAddGroupBox(
                                                   astUnitParam[i].szTypeName,
                                                   astUnitParam[index].szParent,
                                                   g_astTreeViewUnitParam[i],
                                                   (GroupBox)g_astTreeViewUnitParam[index]))
                                        {
                                            continue;
                                        }
                                        break;
                                    }
                                }
                                else
                                {
                                    pnMain.Controls.Add((GroupBox)g_astTreeViewUnitParam[index]);
                                }
                            }
                        }
                    }
                }

                // Skips the catch. A null astUnitParam only tears down and shows nothing.
                return;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }//end procedure AfterSelect

        /// <summary>
        /// Sets the text of child node index from the parameter values named in its LayerInfo. The
        /// child's position gives the channel: child 0 reads channel 1. A null or empty spec leaves
        /// the text unchanged. Every child's Tag must be a LayerInfo.
        /// </summary>
        private void UpdateNodeName(TreeViewCancelEventArgs e, int index)
        {
	        int i;

            String szGetNameFun = ((LayerInfo)e.Node.Nodes[index].Tag).szGetNameFun;
            if (null == szGetNameFun)
            {
                return;
            }

            if ("" == szGetNameFun)
            {
                return;
            }

            String szValue = "";

            String[] asCondition;
            String[] asGetInfo;
            string szParamName;
            byte ucSubId;

            // Format is name,subId;name,subId;... and the values read are joined with no
            // separator. For example, "Name,0;Id,1" on child 0 gives GetValue("Name",0,1) +
            // GetValue("Id",1,1).
            asCondition = szGetNameFun.Split(';');
            for (i = 0; i < asCondition.Length; i ++)
            {

                String szGetInfo = asCondition[i];

                asGetInfo = szGetInfo.Split(',');
                // Segments with fewer than two comma parts are ignored. If all are ignored, the
                // node text becomes empty.
                if (2 > asGetInfo.Length)
                {
                    continue;
                }

                szParamName = asGetInfo[0];
                // byte.Parse throws on a sub-id that is not a number from 0 to 255. Nothing here
                // catches it.
                ucSubId = byte.Parse(asGetInfo[1]);

                szValue = szValue + g_stParamDeal.GetValue(szParamName, ucSubId, (byte)(index + 1));
            }

            // Assigned once after all segments are read, so the node shows the full joined text in
            // a single change.
            e.Node.Nodes[index].Text = szValue;
        }

        /// <summary>
        /// Refreshes every child's label before the node opens, so names show current parameter
        /// values rather than those from the last expansion.
        /// </summary>
        public void BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            int nodeindex;

            for(nodeindex = 0; nodeindex < e.Node.Nodes.Count; nodeindex++)
            {
                UpdateNodeName(e, nodeindex);
            }
        }

    }

}
