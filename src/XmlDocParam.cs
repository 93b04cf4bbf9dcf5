/*
 * Saves the parameter table to an XML file and reads stored values back into it. SaveAllParam
 * rebuilds the whole document from the array on each call and writes it to the path given at
 * construction. LoadAllParam parses that file and, for each Node element, copies its default text
 * into the first array entry with the same channel, command and sub id. Both stop at the first
 * null entry or after PARAM_CNT_MAX entries.
 */
using System;
using System.Xml;
using System.Windows.Forms;
namespace DranoLor
{
    class XmlDocParam
    {
        /// <summary>
        /// Upper bound on the entries visited, so the array must either hold a null entry before
        /// this index or have at least this many items.
        /// </summary>
        const int PARAM_CNT_MAX = 4096;
        const int NODE_CNT_MAX = 256;        //文件内单页数据数量
        XmlDocument g_XmlDoc;
        String g_szFilePath;
        public XmlDocParam(String szFilepath)
        {
            g_szFilePath = szFilepath;
            g_XmlDoc = new XmlDocument();
        }
        /// <summary>
        /// Builds the document anew on every call, so one instance can save again, also after a
        /// load.
        /// </summary>
        public void SaveAllParam(ref ParamInfo[] astParamInfo)
        {
            if (null == g_XmlDoc)
                return;
            g_XmlDoc.RemoveAll();
            // After RemoveAll the document has no root, so root is null and InsertBefore places
            // the declaration as the first node.
            XmlDeclaration xmldecl = g_XmlDoc.CreateXmlDeclaration("1.0", "gb2312", null);
            XmlElement root = g_XmlDoc.DocumentElement;
            g_XmlDoc.InsertBefore(xmldecl, root);
            XmlElement xeParam = g_XmlDoc.CreateElement("PARAM");
            g_XmlDoc.AppendChild(xeParam);
            for (int i = 0; i < PARAM_CNT_MAX; i++)
            {
                if (null == astParamInfo[i])
                    break;
                XmlElement xe2 = g_XmlDoc.CreateElement("Node");
                XmlElement info = g_XmlDoc.CreateElement("info");
                info.InnerText = astParamInfo[i].szInfo;
                xe2.AppendChild(info);
                // chn and chntype are written only for channel entries; LoadAllParam treats a
                // missing chn as channel 0.
                if (0 != astParamInfo[i].ucChn)
                {
                    XmlElement chn = g_XmlDoc.CreateElement("chn");
                    chn.InnerText = astParamInfo[i].ucChn.ToString();
                    xe2.AppendChild(chn);
                    XmlElement chntype = g_XmlDoc.CreateElement("chntype");
                    chntype.InnerText = astParamInfo[i].ucChnType.ToString();
                    xe2.AppendChild(chntype);

                }
                XmlElement cmd = g_XmlDoc.CreateElement("cmd");
                cmd.InnerText = astParamInfo[i].szCmd;
                xe2.AppendChild(cmd);
                XmlElement subid = g_XmlDoc.CreateElement("subid");
                subid.InnerText = astParamInfo[i].ucSubId.ToString();
                xe2.AppendChild(subid);
                // LoadAllParam reads neither info nor show back; only chn, chntype, cmd, subid and
                // default matter when loading.
                XmlElement show = g_XmlDoc.CreateElement("show");
                show.InnerText = astParamInfo[i].szShowType;
                xe2.AppendChild(show);

                XmlElement def = g_XmlDoc.CreateElement("default");
                def.InnerText = astParamInfo[i].szDefault;
                xe2.AppendChild(def);

                xeParam.AppendChild(xe2);

            }

            // Writes over any existing file at g_szFilePath.
            g_XmlDoc.Save(g_szFilePath);

        }

        public void LoadAllParam(ref ParamInfo[] astParamInfo)
        {
            if (null == g_XmlDoc)
                return;
            if (null == astParamInfo)
                return;
            XmlReaderSettings settings = new XmlReaderSettings();     //ignore the comment line  
            settings.IgnoreComments = true;
            // The reader is closed even when loading throws, so the file is not held open.
            using (XmlReader reader = XmlReader.Create(g_szFilePath, settings))
            {
                // Errors from opening or parsing the file occur before the try block, so they
                // reach the caller rather than the message box.
                g_XmlDoc.Load(reader);
            }
            UInt32 ulCnt = 0;
            byte ucChn = 0;
            byte ucChnType = 0;
            String szCmd = "";
            byte ucSubId = 0;
            String szParam = "";
            // If the file has no PARAM root, xnParam is null and the loop throws. The catch below
            // reports it in a message box instead.
            XmlNode xnParam = g_XmlDoc.SelectSingleNode("PARAM");
            try
            {

                foreach (XmlNode xnNode in xnParam.ChildNodes)
                {
                    XmlElement element = (XmlElement)xnNode;

                    // Only ucChn is reset for each node; chntype, cmd, subid and default keep the
                    // previous node's values when a node omits them.
                    ucChn = 0;
                    foreach (XmlNode xnItem in element.ChildNodes)
                    {
                        switch (xnItem.Name)
                        {
                            case "chn":
                                // Convert.ToByte throws on text that is not a whole number from 0
                                // to 255, which ends the whole load in the catch below.
                                ucChn = Convert.ToByte(xnItem.InnerText);
                                break;
                            case "chntype":
                                ucChnType = Convert.ToByte(xnItem.InnerText);
                                break;
                            case "cmd":
                                szCmd = xnItem.InnerText;
                                break;
                            case "subid":
                                ucSubId = Convert.ToByte(xnItem.InnerText);
                                break;
                            case "default":
                                szParam = xnItem.InnerText;
                                break;
                        }
                    }
                    ulCnt++;

                    for (UInt32 i = 0; i < PARAM_CNT_MAX; i++)
                    {
                        if (null == astParamInfo[i])
                            break;
                        // A node without a channel matches only entries without one, as the export
                        // writes chn for every channel entry.
                        if ((0 != ucChn) || (0 != astParamInfo[i].ucChn))
                        {
                            if (ucChn != astParamInfo[i].ucChn)
                                continue;

                        }

                        // Only the first matching entry is updated, and ucModFlag is set only when
                        // the text differs, so loading an unchanged file leaves the flags as they
                        // were.
                        if (szCmd == astParamInfo[i].szCmd && (ucSubId == astParamInfo[i].ucSubId))
                        {
                            if (astParamInfo[i].szDefault != szParam)
                            {
                                astParamInfo[i].szDefault = szParam;
                                astParamInfo[i].ucModFlag = 1;
                            }
                            break;
                        }

                    }

                }
            }
            catch (Exception ex)
            {
                // Entries updated before the exception keep their new values; the rest of the file
                // is not read.
                MessageBox.Show(ex.ToString());
            }
        }
    }
}
