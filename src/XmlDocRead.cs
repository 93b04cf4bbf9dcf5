/*
 * Loads one XML file at construction and reads its sections into configuration arrays and a
 * WinForms tree. The PARAM, UNITPARAM, ENUM and TREEVIEW roots are each read by their own method;
 * elements carrying a File attribute open another XmlDocRead on that path and merge its results,
 * so configuration can be split over many files. Tree building recurses through layerN elements,
 * storing a LayerInfo in each TreeNode.Tag and collecting Node entries into that LayerInfo's unit
 * array. Arrays have fixed sizes and the first null slot marks the end of the data. Read methods
 * catch exceptions and show them in a message box instead of throwing.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.IO.Ports;

namespace DranoLor
{
    class XmlDocRead
    {
        /// <summary>
        /// Capacity of every unit array, both those loaded from a Node File and those built from
        /// inline Node elements.
        /// </summary>
        private const Int32 NODE_CNT_MAX = 256;

        /// <summary>
        /// Loaded once in the constructor; every read method queries this document.
        /// </summary>
        XmlDocument g_XmlDoc;
        /// <summary>
        /// InsertNode writes the document back to this path.
        /// </summary>
        String g_szFilePath;

        public XmlDocRead(String szFilepath)
        {
            g_XmlDoc = new XmlDocument();
            XmlReaderSettings readerSettings = new XmlReaderSettings();
            readerSettings.IgnoreComments = true; //忽略XML注释 
            g_szFilePath = szFilepath;
            // A relative path resolves against the process working directory, which also applies
            // to every File attribute followed below.
            // The reader is closed even when loading throws, so the file is not held open.
            using (XmlReader read = XmlReader.Create(szFilepath, readerSettings))//ReadXml
            {
                g_XmlDoc.Load(read);
            }
        }
        // 保存文件        
        public void InsertNode()
        {
            // Appends a fixed book element with title, author and price children under the PARAM
            // root, then overwrites the file; with no PARAM root the append throws.
            XmlNode MainSectionNode = g_XmlDoc.SelectSingleNode("PARAM");  //找到文件节点
            //插入新节点
            XmlElement books = g_XmlDoc.CreateElement("book");
            books.SetAttribute("genre", "Demo_User");
            books.SetAttribute("ISBN", "2-3631-4");

            XmlElement title = g_XmlDoc.CreateElement("title");
            title.InnerText = "CSS禅意花园";
            books.AppendChild(title);

            XmlElement author = g_XmlDoc.CreateElement("author");
            author.InnerText = "Sam";
            books.AppendChild(author);

            XmlElement price = g_XmlDoc.CreateElement("price");
            price.InnerText = "58.3";
            books.AppendChild(price);

            MainSectionNode.AppendChild(books);
            g_XmlDoc.Save(g_szFilePath);
        }

        /// <summary>
        /// Matches checkstr against head alone or head followed by a number from 0 to 31. With head
        /// "bit": "bit" gives 100, "bit5" gives 5, and "bit32" or "bits" give -1.
        /// </summary>
        public Int32 GetNameCnt(String head, String checkstr)
        {
            if (head == checkstr)
            {
                return 100;
            }
            Int32 i = 0;
            for (i = 0; i < 32; i++)
            {
                String str = String.Format("{0}{1}", head, i);
                if (str == checkstr)
                {
                    break;
                }
            }
            // Reaching 32 means no numbered form matched.
            if (32 == i)
            {
                return -1;
            }
            return i;
        }

        void ReadTVNodeParam(XmlElement layerxe, ref UnitParamInfo stInfo)
        {
            // Sets one field of stInfo from a child element chosen by its name; unknown names are
            // ignored. Int32.Parse and Byte.Parse throw on text that is not a number in range,
            // which ends the caller's read.
            if ("x" == layerxe.Name)
            {
                stInfo.x = Int32.Parse(layerxe.InnerText);
            }
            else if ("y" == layerxe.Name)
            {
                stInfo.y = Int32.Parse(layerxe.InnerText);
            }
            else if ("chn" == layerxe.Name)
            {
                stInfo.ucChn = Byte.Parse(layerxe.InnerText);
            }
            else if ("cmd" == layerxe.Name)
            {
                stInfo.szCmd = layerxe.InnerText;
            }
            else if ("subid" == layerxe.Name)
            {
                stInfo.ucSubId = Byte.Parse(layerxe.InnerText);
            }
            else if ("type" == layerxe.Name)
            {
                stInfo.szTypeName = layerxe.InnerText;
            }
            else if ("parent" == layerxe.Name)
            {
                stInfo.szParent = layerxe.InnerText;
            }
            else if ("subname" == layerxe.Name)
            {
                stInfo.szText = layerxe.InnerText;
            }
            else if ("active" == layerxe.Name)
            {
                stInfo.szActive = layerxe.InnerText;
            }
            else if ("width" == layerxe.Name)
            {
                stInfo.Width = Int32.Parse(layerxe.InnerText);
            }
            else if ("height" == layerxe.Name)
            {
                stInfo.Height = Int32.Parse(layerxe.InnerText);
            }
        }

        public void ReadTVUnitParamInfo(XmlElement xe, ref UnitParamInfo stInfo)
        {
            // Channel, subid and the string fields are cleared first, but x, y, cmd, active, width
            // and height keep whatever stInfo already held.
            stInfo.ucChn = 0;
            stInfo.ucSubId = 0;
            stInfo.szCondition = null;
            stInfo.szTypeName = null;
            stInfo.szText = null;
            stInfo.szParent = null;
            // GetAttribute returns an empty string for a missing attribute, so szCondition stays
            // null unless Condition is present and non-empty.
            if ("" != xe.GetAttribute("Condition"))
            {
                stInfo.szCondition = xe.GetAttribute("Condition");
            }
            foreach (XmlNode xn2 in xe.ChildNodes)
            {
                // Each child must be an element; any other node kind makes this cast throw.
                XmlElement layerxe = (XmlElement)xn2;
                ReadTVNodeParam(layerxe, ref stInfo);
            }
        }

        public void ReadTVUnitCfg(ref UnitParamInfo[] astInfo, Int32 MaxCnt)
        {
            // Reads up to MaxCnt UNITPARAM children into a new array, leaving the rest null as the
            // end marker. If the root is missing or a child fails to parse, the exception is shown
            // and the entries read so far stay in astInfo.
            UInt32 ulInfoCnt = 0;
            XmlNode MainSectionNode = g_XmlDoc.SelectSingleNode("UNITPARAM");  //找到文件节点

            //提示：由于XmlDocument类型是由XmlNode派生得来的，因此节点之间可以互相赋值 
            astInfo = new UnitParamInfo[MaxCnt];
            try
            {
                //此处遍历所有节点，并显示其相关信息。
                foreach (XmlNode xn2 in MainSectionNode.ChildNodes)
                {
                    XmlElement xe2 = (XmlElement)xn2;

                    astInfo[ulInfoCnt] = new UnitParamInfo();
                    ReadTVUnitParamInfo(xe2, ref astInfo[ulInfoCnt]);

                    ulInfoCnt++;
                    // Stopping here lets exactly MaxCnt entries fill the array without indexing
                    // past its end.
                    if (MaxCnt <= ulInfoCnt)
                    {
                        break;
                    }
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        private void AddNewTVChildNode(Int32 layer, TreeNode stTreeNode, XmlElement layerxe)
        {
            // j is the next slot in astUnitParam for an inline Node entry; slots already taken by
            // entries merged from a file are passed over.
            Int32 j = 0;
            // Walks the children of layerxe at tree level layer. For layer 2 only elements named
            // layer2 become child nodes; a layer3 element directly here is skipped, as is any name
            // other than Node.
            String szLayer = "layer" + layer.ToString();
            Int32 nCnt = 0;
            //此处遍历所有节点，并显示其相关信息。
            foreach (XmlNode xn in layerxe.ChildNodes)
            {
                XmlElement xe = (XmlElement)xn;
                if (szLayer == xe.Name)
                {                    
                    // The included file's TREEVIEW root becomes one child of stTreeNode, and its
                    // children are read at this same layer, not layer+1.
                    if ("" != xe.GetAttribute("File"))
                    {
                        // A missing or unreadable included file throws from the constructor, which
                        // ends this walk at the nearest enclosing catch, in ReadTreeViewCfg or
                        // ReadTVChildCfg.
                        XmlDocRead doc = new XmlDocRead(xe.GetAttribute("File"));
                        doc.ReadTVChildCfg(layer, stTreeNode);
                    }
                    else
                    {
                        TreeNode tn2 = new TreeNode();

                        LayerInfo stLayerInfo = new LayerInfo();

                        tn2.Tag = stLayerInfo;           // 使用TAG为每个节点关联个性化的信息（color、名称、类型、处理指令、数据包）

                        {
                            tn2.Text = xe.GetAttribute("Text");                            
                            stLayerInfo.szName = tn2.Text;
                        }

                        {
                            stLayerInfo.szGetNameFun = xe.GetAttribute("GetNameFun");
                        }

                        // The new node's own children are read at the next level before the node
                        // is attached.
                        AddNewTVChildNode(layer + 1, tn2, xe);
                        stTreeNode.Nodes.Add(tn2);
                        nCnt++;
                    }
                }
                else if ("Node" == xe.Name)
                {
                    if ("" != xe.GetAttribute("File"))
                    {
                        UnitParamInfo[] astInfo = null;
                        XmlDocRead doc = new XmlDocRead(xe.GetAttribute("File"));                        
                        // The included UNITPARAM list is read with capacity 256, so its array ends
                        // at its first null unless all 256 slots are used.
                        doc.ReadTVUnitCfg(ref astInfo, NODE_CNT_MAX);
                        LayerInfo stLayerInfo = (LayerInfo)stTreeNode.Tag;
                        // The first include supplies the unit array itself; later includes and
                        // inline Node elements append after its first null.
                        if (null == stLayerInfo.astUnitParam)
                        {
                            stLayerInfo.astUnitParam = astInfo;
                        }
                        else
                        {
                            Int32 i = 0;
                            // i ends at the first free slot, which equals the current entry count.
                            for (i = 0; i < NODE_CNT_MAX; i++)
                            {
                                if (null == stLayerInfo.astUnitParam[i])
                                {
                                    break;
                                }
                            }
                            Int32 j1 = 0;
                            // Appends until either array ends or the first null in astInfo; with
                            // fewer than NODE_CNT_MAX free slots the remaining loaded entries are
                            // dropped.
                            for (; i < NODE_CNT_MAX; i++)
                            {
                                if (null == astInfo[j1])
                                {
                                    break;
                                }
                                stLayerInfo.astUnitParam[i] = astInfo[j1];
                                j1++;
                            }

                        }
                        // Chn and parent attributes overwrite the channel and parent of every
                        // loaded entry up to the first null, after the merge.
                        if ("" != xe.GetAttribute("Chn"))
                        {
                            for (Int32 k = 0; k < NODE_CNT_MAX; k++)
                            {
                                if (null == astInfo[k])
                                {
                                    break;
                                }
                                astInfo[k].ucChn = Byte.Parse(xe.GetAttribute("Chn"));
                            }
                        }
                        if ("" != xe.GetAttribute("parent"))
                        {
                            for (Int32 k = 0; k < NODE_CNT_MAX; k++)
                            {
                                if (null == astInfo[k])
                                {
                                    break;
                                }
                                astInfo[k].szParent = xe.GetAttribute("parent");
                            }
                        }
                    }
                    else
                    {
                        LayerInfo stLayerInfo = (LayerInfo)stTreeNode.Tag;
                        // Inline Node elements create the 256-slot array on first use; this needs
                        // stTreeNode.Tag to hold a LayerInfo.
                        if (null == stLayerInfo.astUnitParam)
                        {
                            stLayerInfo.astUnitParam = new UnitParamInfo[NODE_CNT_MAX];
                        }

                        // j carries over between Node elements; after an include of 3 entries the
                        // first inline Node goes to slot 3 and the next to slot 4.
                        while ((NODE_CNT_MAX > j) && (null != stLayerInfo.astUnitParam[j]))
                        {
                            j++;
                        }

                        // Once all slots are taken, further Node elements are skipped without
                        // notice.
                        if (NODE_CNT_MAX <= j)
                        {
                            continue;
                        }

                        UnitParamInfo stInfo = new UnitParamInfo();

                        ReadTVUnitParamInfo(xe, ref stInfo);
                        // The Width attribute is applied after the children, so it overrides a
                        // width child element.
                        if ("Node" == xe.Name)
                        {
                            if ("" != xe.GetAttribute("Width"))
                            {
                                stInfo.Width = Int32.Parse(xe.GetAttribute("Width"));
                            }
                        }
                        stLayerInfo.astUnitParam[j] = stInfo;
                        j++;
                    }
                }
            }
        }

        private void ReadTVChildCfg(Int32 layer, TreeNode stTreeNode)
        {
            // Builds one node from this file's TREEVIEW root, reads its children at the given
            // layer and attaches it under stTreeNode. On an exception the message is shown and the
            // node is not attached.
            XmlNode MainSectionNode = g_XmlDoc.SelectSingleNode("TREEVIEW");  //找到文件节点

            try
            {
                XmlElement xn1 = (XmlElement)MainSectionNode;

                TreeNode tn1 = new TreeNode();

                LayerInfo stLayerInfo = new LayerInfo();

                tn1.Tag = stLayerInfo;           // 使用TAG为每个节点关联个性化的信息（color、名称、类型、处理指令、数据包）

                {
                    tn1.Text = xn1.GetAttribute("Text");
                    stLayerInfo.szName = tn1.Text;
                }

                {
                    stLayerInfo.szGetNameFun = xn1.GetAttribute("GetNameFun");
                }

                AddNewTVChildNode(layer, tn1, xn1);

                stTreeNode.Nodes.Add(tn1);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        public void ReadTreeViewCfg(TreeView tvDriver)
        {
            // Rebuilds tvDriver from the TREEVIEW root: the root element becomes the single top
            // node and its children are read starting at layer1.
            XmlNode MainSectionNode = g_XmlDoc.SelectSingleNode("TREEVIEW");  //找到文件节点
            // The view is cleared before the try, so any failure while building leaves it empty.
            tvDriver.Nodes.Clear();
            try
            {
                XmlElement xn1 = (XmlElement)MainSectionNode;

                TreeNode tn1 = new TreeNode();

                LayerInfo stLayerInfo = new LayerInfo();

                tn1.Tag = stLayerInfo;           // 使用TAG为每个节点关联个性化的信息（color、名称、类型、处理指令、数据包）

                {
                    tn1.Text = xn1.GetAttribute("Text");
                    stLayerInfo.szName = tn1.Text;
                }

                {
                    stLayerInfo.szGetNameFun = xn1.GetAttribute("GetNameFun");
                }

                AddNewTVChildNode(1, tn1, xn1);

                tvDriver.Nodes.Add(tn1);
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        public void ReadEnumTemplate(ref EnumTemplate[] astInfo)
        {
            UInt32 ulInfoCnt = 0;
            // Reads ENUM children into a new 255-slot array; each template holds up to 100 names
            // whose values are assigned in sequence. Example: name A, name B, value 10, name C
            // gives A=0, B=10 and C=11.
            XmlNode MainSectionNode = g_XmlDoc.SelectSingleNode("ENUM");  //找到文件节点

            astInfo = new EnumTemplate[255];
            try
            {
                //此处遍历所有节点，并显示其相关信息。
                foreach (XmlNode xn2 in MainSectionNode.ChildNodes)
                {
                    XmlElement xe2 = (XmlElement)xn2;
                    astInfo[ulInfoCnt] = new EnumTemplate();
                    astInfo[ulInfoCnt].aszName = new String[100];
                    astInfo[ulInfoCnt].ausValue = new UInt16[100];
                    astInfo[ulInfoCnt].aszValue = new String[100];
                    astInfo[ulInfoCnt].ucCnt = 0;
                    // usCnt is the value the next name receives; each template starts from 0.
                    UInt16 usCnt = 0;
                    foreach (XmlNode xn3 in xe2.ChildNodes)
                    {
                        if ("title" == xn3.Name)
                        {
                            astInfo[ulInfoCnt].szInfo = xn3.InnerText;
                        }
                        else if ("name" == xn3.Name)
                        {
                            astInfo[ulInfoCnt].aszName[astInfo[ulInfoCnt].ucCnt] = xn3.InnerText;
                            // The numeric value and its text form are stored side by side at the
                            // same index.
                            astInfo[ulInfoCnt].ausValue[astInfo[ulInfoCnt].ucCnt] = usCnt;
                            astInfo[ulInfoCnt].aszValue[astInfo[ulInfoCnt].ucCnt] = usCnt.ToString();
                            astInfo[ulInfoCnt].ucCnt++;
                            usCnt++;
                        }
                        else if ("value" == xn3.Name)
                        {
                            usCnt = UInt16.Parse(xn3.InnerText);
                            // A value element before any name only resets the counter for the next
                            // name; after a name it sets that name's value and its text form.
                            if (0 < astInfo[ulInfoCnt].ucCnt)
                            {
                                astInfo[ulInfoCnt].ausValue[astInfo[ulInfoCnt].ucCnt-1] = usCnt;
                                astInfo[ulInfoCnt].aszValue[astInfo[ulInfoCnt].ucCnt-1] = usCnt.ToString();
                                usCnt++;
                            }
                        }
                        else if ("szvalue" == xn3.Name)
                        {
                            // Replaces only the text form of the latest name and keeps its number.
                            // It needs a preceding name element; without one the index is -1 and
                            // the resulting exception is shown, ending the read.
                            astInfo[ulInfoCnt].aszValue[astInfo[ulInfoCnt].ucCnt - 1] = xn3.InnerText;
                        }
                        else if ("type" == xn3.Name)
                        {
                            astInfo[ulInfoCnt].ucType = Byte.Parse(xn3.InnerText);
                        }
                    }

                    ulInfoCnt++;
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        void ReadNodeParam(XmlNode xn2, ref ParamInfo stInfo)
        {
            // Sets one ParamInfo field from a child node, matched through GetNameCnt, so a name
            // such as cmd2 counts as cmd. chntype and otherchntype reach their own branches
            // because chn and otherchn accept only number suffixes.
            if ("info" == xn2.Name)
            {
                stInfo.szInfo = xn2.InnerText;
            }
            else if (-1 != GetNameCnt("bit", xn2.Name))
            {
                // A plain bit element takes the next free slot and a numbered bitN goes to slot N;
                // either way ucBitCnt grows by one. For example bit, bit, bit3 fill slots 0, 1 and
                // 3 and leave ucBitCnt at 3.
                Int32 ucBitCnt = GetNameCnt("bit", xn2.Name);
                if (100 == ucBitCnt)
                {
                    ucBitCnt = stInfo.ucBitCnt;
                }
                stInfo.aszBitInfo[ucBitCnt] = xn2.InnerText;
                stInfo.ucBitCnt++;
            }
            else if (-1 != GetNameCnt("readonly", xn2.Name))
            {
                stInfo.ucReadOnly = Byte.Parse(xn2.InnerText);
            }
            else if (-1 != GetNameCnt("manual", xn2.Name))
            {
                stInfo.ucManual = Byte.Parse(xn2.InnerText);
            }
            else if (-1 != GetNameCnt("chn", xn2.Name))
            {
                stInfo.ucChn = Byte.Parse(xn2.InnerText);
            }
            else if (-1 != GetNameCnt("chntype", xn2.Name))
            {
                stInfo.ucChnType = Byte.Parse(xn2.InnerText);
            }
            else if (-1 != GetNameCnt("cmd", xn2.Name))
            {
                stInfo.szCmd = xn2.InnerText;
            }
            else if (-1 != GetNameCnt("subid", xn2.Name))
            {
                stInfo.ucSubId = Byte.Parse(xn2.InnerText);
            }
            else if (-1 != GetNameCnt("otherchn", xn2.Name))
            {
                // Every other* element fills the first entry of astOtherCmd, which ReadParamCfg
                // creates for inline entries.
                stInfo.astOtherCmd[0].ucChn = Byte.Parse(xn2.InnerText);
            }
            else if (-1 != GetNameCnt("otherchntype", xn2.Name))
            {
                stInfo.astOtherCmd[0].ucChnType = Byte.Parse(xn2.InnerText);
            }
            else if (-1 != GetNameCnt("othercmd", xn2.Name))
            {
                stInfo.astOtherCmd[0].szCmd = xn2.InnerText;
            }
            else if (-1 != GetNameCnt("othersubid", xn2.Name))
            {
                stInfo.astOtherCmd[0].ucSubId = Byte.Parse(xn2.InnerText);
            }
            else if (-1 != GetNameCnt("spec", xn2.Name))
            {
                stInfo.ucSpecial = Byte.Parse(xn2.InnerText);
            }
            else if (-1 != GetNameCnt("show", xn2.Name))
            {
                stInfo.szShowType = xn2.InnerText;
            }
            else if (-1 != GetNameCnt("default", xn2.Name))
            {
                stInfo.szDefault = xn2.InnerText;
            }
            else if ("help" == xn2.Name)
            {
                stInfo.szHelp = xn2.InnerText;
            }
        }
        public void ReadParamCfg(ref ParamInfo[] astInfo, Int32 MaxCnt)
        {
            Int32 ulInfoCnt = 0;
            // Reads PARAM children into a new array of MaxCnt slots, in document order. An element
            // with a File attribute brings in that file's whole parameter list after the last
            // filled slot; any other element becomes one entry built from its children. On an
            // exception the message is shown and the entries read so far remain in astInfo.
            XmlNode MainSectionNode = g_XmlDoc.SelectSingleNode("PARAM");  //找到文件节点

            //提示：由于XmlDocument类型是由XmlNode派生得来的，因此节点之间可以互相赋值 
            astInfo = new ParamInfo[MaxCnt];
            try
            {
                //此处遍历所有节点，并显示其相关信息。
                foreach (XmlNode xn2 in MainSectionNode.ChildNodes)
                {
                    XmlElement xe2 = (XmlElement)xn2;
                    if ("" != xe2.GetAttribute("File"))
                    {
                        ParamInfo[] astFileInfo = null;
                        XmlDocRead doc = new XmlDocRead(xe2.GetAttribute("File"));
                        // The included file is read recursively with the same capacity, so
                        // includes may nest.
                        doc.ReadParamCfg(ref astFileInfo, MaxCnt);
                        Int32 i = 0;
                        for (i = 0; i < MaxCnt; i++)
                        {
                            if (null == astInfo[i])
                            {
                                break;
                            }
                        }
                        Int32 j = 0;
                        // Included entries that do not fit in the free slots are dropped.
                        for (; i < MaxCnt; i++)
                        {
                            if (null == astFileInfo[j])
                            {
                                break;
                            }
                            astInfo[i] = astFileInfo[j];
                            j++;
                        }
                        // Later inline elements continue after the merged entries.
                        ulInfoCnt = i;

                        // The override is applied to the objects in astFileInfo, which are the same
                        // objects just merged into astInfo.
                        if ("" != xe2.GetAttribute("Chn"))
                        {
                            for (j = 0; j < MaxCnt; j++)
                            {
                                if (null == astFileInfo[j])
                                {
                                    break;
                                }
                                astFileInfo[j].ucChn = Byte.Parse(xe2.GetAttribute("Chn"));
                            }
                        }
                        if ("" != xe2.GetAttribute("OtherChn"))
                        {
                            for (j = 0; j < MaxCnt; j++)
                            {
                                if (null == astFileInfo[j])
                                {
                                    break;
                                }
                                astFileInfo[j].astOtherCmd[0].ucChn = Byte.Parse(xe2.GetAttribute("OtherChn"));
                            }
                        }
                    }
                    else
                    {
                        // Each inline entry starts with 32 bit-description slots, channel 0, show
                        // type STRING and an empty first other-command, which its children may
                        // then override. An entry beyond MaxCnt makes this index throw, ending the
                        // read through the catch.
                        astInfo[ulInfoCnt] = new ParamInfo();
                        astInfo[ulInfoCnt].aszBitInfo = new String[32];
                        astInfo[ulInfoCnt].ucBitCnt = 0;
                        astInfo[ulInfoCnt].ucChn = 0;
                        astInfo[ulInfoCnt].szShowType = "STRING";
                        astInfo[ulInfoCnt].astOtherCmd[0] = new ParamInfo_s();
                        astInfo[ulInfoCnt].astOtherCmd[0].szCmd = "";
                        astInfo[ulInfoCnt].astOtherCmd[0].ucChn = 0;
                        foreach (XmlNode xn3 in xe2.ChildNodes)
                        {
                            ReadNodeParam(xn3, ref astInfo[ulInfoCnt]);
                        }
                        ulInfoCnt++;
                    }
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        public void ReadAllParam(ref ParamInfo[] astParamInfo)
        {
            // All parameters are read with capacity 2046, and nested includes get the same
            // capacity.
            ReadParamCfg(ref astParamInfo, 2046);
        }
    }
}
