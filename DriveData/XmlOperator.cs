/*
 * Keeps application settings as an XML document, by default in cfg.bin in the application folder.
 * CreateXMLFile writes a default document when the file does not exist yet. Each save method makes
 * sure the file exists, loads it, rewrites attributes of one element found with ".//name" and
 * saves the whole file back. ReadCommonCofig loads the file and fills a ConfigParam through the
 * private get helpers, which map attribute names to properties with a switch. No document is kept
 * between calls; every public method reads the file from disk again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using QuaraVo;
using System.Drawing;
using System.IO;
namespace DriveData
{
    public class XmlOperator
    {
        /// <summary>
        /// Path of the settings file used by every method.
        /// </summary>
        string m_FileName = "";
        public XmlOperator(string fileName)
        {
            m_FileName = fileName;
        }
        public XmlOperator()
        {
            // ApplicationBase is the application's folder. The file is XML despite its .bin name.
            m_FileName = AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "cfg.bin";
        }
        /// <summary>
        /// Writes the default document only when the file is missing. It returns true if the file
        /// already existed and false after writing the defaults, and no caller shown checks this
        /// result.
        /// </summary>
        public bool CreateXMLFile(int index)
        {
            if (!File.Exists(m_FileName))
            {
                XmlDocument xmlDoc = new XmlDocument();
                XmlDeclaration xmldecl;
                xmldecl = xmlDoc.CreateXmlDeclaration("1.0", "utf-8", null);
                xmlDoc.AppendChild(xmldecl);
                XmlComment comment = xmlDoc.CreateComment("Syrazo XML Config / Copyright (c) 2017 China");
                xmlDoc.AppendChild(comment);
                //write root element
                XmlElement root = createXmlElement(xmlDoc, "config");
                xmlDoc.AppendChild(root);
                // Adds the fixed default children under the config root before the first save.
                SetDefaultValue(xmlDoc, root, 0);
                xmlDoc.Save(m_FileName);
            }
            else
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// set default config values
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <param name="root"></param>
        /// <param name="index"></param>
        private void SetDefaultValue(XmlDocument xmlDoc, XmlElement root, int index)
        {
            // Builds the element layout every reader and writer here relies on: pro, comm, real,
            // beat, timeSpan and chs with four ch children. The readers dereference the result of
            // SelectSingleNode directly, so a file without one of these elements makes them throw.
            XmlElement elem;
            elem = createXmlElement(xmlDoc, "pro");
            // The default project path is config\parameter.xls under the application folder.
            elem.Attributes.Append(createXmlAttribute(xmlDoc, "path", AppDomain.CurrentDomain.SetupInformation.ApplicationBase + @"config\parameter.xls"));
            root.AppendChild(elem);
            elem = createXmlElement(xmlDoc, "comm");
            // These attribute names are the ones getCommParam and SaveCommParam switch on.
            elem.Attributes.Append(createXmlAttribute(xmlDoc, "type", "0"));
            elem.Attributes.Append(createXmlAttribute(xmlDoc, "serial", "COM1"));
            elem.Attributes.Append(createXmlAttribute(xmlDoc, "rate", "9600"));
            elem.Attributes.Append(createXmlAttribute(xmlDoc, "address", "1"));
            elem.Attributes.Append(createXmlAttribute(xmlDoc, "datatype", "0"));
            elem.Attributes.Append(createXmlAttribute(xmlDoc, "auto", "0"));
            root.AppendChild(elem);
            elem = createXmlElement(xmlDoc, "real");
            // An empty code here means getCodes("real") returns "".
            elem.Attributes.Append(createXmlAttribute(xmlDoc, "code", ""));
            root.AppendChild(elem);
            elem = createXmlElement(xmlDoc, "beat");
            elem.Attributes.Append(createXmlAttribute(xmlDoc, "code", "210A"));
            root.AppendChild(elem);
            elem = createXmlElement(xmlDoc, "timeSpan");
            // The default interval of 10 matches the value SaveChannels uses when no time is
            // given.
            elem.Attributes.Append(createXmlAttribute(xmlDoc, "value", "10"));
            root.AppendChild(elem);

            // The four ch defaults differ only in their "r,g,b" color strings, which
            // getselectedChannels splits into a Color.
            elem = createXmlElement(xmlDoc, "chs");
            XmlElement sNode = createXmlElement(xmlDoc, "ch");
            sNode.Attributes.Append(createXmlAttribute(xmlDoc, "id", "0"));
            sNode.Attributes.Append(createXmlAttribute(xmlDoc, "name", "NONE"));
            sNode.Attributes.Append(createXmlAttribute(xmlDoc, "color", "225,255,0"));
            sNode.Attributes.Append(createXmlAttribute(xmlDoc, "sign", "0"));
            sNode.Attributes.Append(createXmlAttribute(xmlDoc, "size", "500"));
            elem.AppendChild(sNode);
            sNode = createXmlElement(xmlDoc, "ch");
            sNode.Attributes.Append(createXmlAttribute(xmlDoc, "id", "0"));
            sNode.Attributes.Append(createXmlAttribute(xmlDoc, "name", "NONE"));
            sNode.Attributes.Append(createXmlAttribute(xmlDoc, "color", "225,0,0"));
            sNode.Attributes.Append(createXmlAttribute(xmlDoc, "sign", "0"));
            sNode.Attributes.Append(createXmlAttribute(xmlDoc, "size", "500"));
            elem.AppendChild(sNode);
            sNode = createXmlElement(xmlDoc, "ch");
            sNode.Attributes.Append(createXmlAttribute(xmlDoc, "id", "0"));
            sNode.Attributes.Append(createXmlAttribute(xmlDoc, "name", "NONE"));
            sNode.Attributes.Append(createXmlAttribute(xmlDoc, "color", "225,255,255"));
            sNode.Attributes.Append(createXmlAttribute(xmlDoc, "sign", "0"));
            sNode.Attributes.Append(createXmlAttribute(xmlDoc, "size", "500"));
            elem.AppendChild(sNode);
            sNode = createXmlElement(xmlDoc, "ch");
            sNode.Attributes.Append(createXmlAttribute(xmlDoc, "id", "0"));
            sNode.Attributes.Append(createXmlAttribute(xmlDoc, "name", "NONE"));
            sNode.Attributes.Append(createXmlAttribute(xmlDoc, "color", "0,255,0"));
            sNode.Attributes.Append(createXmlAttribute(xmlDoc, "sign", "0"));
            sNode.Attributes.Append(createXmlAttribute(xmlDoc, "size", "500"));
            elem.AppendChild(sNode);
            root.AppendChild(elem);

        }
        public void SaveChannels(List<SelectedChannels> chhs, string time)
        {
            // A null or empty time falls back to 10; any other text must parse as an integer or
            // Int32.Parse throws before the file is touched.
            int timeSpan = string.IsNullOrEmpty(time) ? 10 : Int32.Parse(time);

            // Makes sure the file exists so that Load below has something to read.
            CreateXMLFile(0);
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, Load fetches no external resources the document refers to.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(m_FileName);
            string nodetxt = ".//chs";
            XmlNode root = xmlDoc.SelectSingleNode(nodetxt);
            int len = root.ChildNodes.Count;
            for (int i = 0; i < chhs.Count; i++)
            {
                SelectedChannels info = chhs[i];
                // List entry i is written into the i-th ch node. The list is therefore expected to
                // have no more entries than there are ch nodes (four by default), and ch nodes
                // beyond the list keep their old values.
                XmlNode node = root.ChildNodes[i];
                foreach (string attName in new string[] { "selectChannelId", "bAddress", "addressValue", "moveSize", "bit32", "min" })
                    if (node.Attributes[attName] == null)   //默认节点没有这些属性
                        node.Attributes.Append(createXmlAttribute(xmlDoc, attName, ""));
                // The count is taken after the missing attributes were appended, so the loop also
                // fills the new ones.
                int elen = node.Attributes.Count;
                for (int j = 0; j < elen; j++)
                {
                    string attName = node.Attributes[j].Name;
                    switch (attName)
                    {
                        case "id":
                            node.Attributes[j].InnerText = info.ChannelId.ToString();
                            break;
                        case "selectChannelId":
                            node.Attributes[j].InnerText = info.ChannelSelectedId.ToString();
                            break;
                        case "color":
                            node.Attributes[j].InnerText = info.ChannelCorlor;
                            break;
                        case "size":
                            node.Attributes[j].InnerText = info.Size.ToString();
                            break;
                        case "bAddress":
                            node.Attributes[j].InnerText = info.IsAddress.ToString();
                            break;
                        case "addressValue":
                            node.Attributes[j].InnerText = info.AddressValue;
                            break;
                        case "moveSize":
                            node.Attributes[j].InnerText = info.MoveSize.ToString();
                            break;
                        case "bit32":
                            node.Attributes[j].InnerText = info.Bits.ToString();
                            break;
                        case "sign":
                            node.Attributes[j].InnerText = info.ChannelSign.ToString();
                            break;
                        case "min":
                            node.Attributes[j].InnerText = info.Mininum.ToString();
                            break;
                        case "name":
                            node.Attributes[j].InnerText = info.ChannelName;
                            break;
                    }
                }
            }
            ////save spantime
            nodetxt = string.Format(".//timeSpan");
            // The interval is stored in the attribute whose name equals "value" ignoring case, as
            // getValue reads it back.
            XmlNode tNode = xmlDoc.SelectSingleNode(nodetxt);
            len = tNode.Attributes.Count;
            for (int i = 0; i < len; i++)
            {
                string txt = tNode.Attributes[i].Name;
                if (txt.ToUpper().CompareTo("VALUE") == 0)
                {
                    tNode.Attributes[i].InnerText = timeSpan.ToString();
                    break;
                }
            }
            // Saves the whole document, replacing the file's previous contents.
            xmlDoc.Save(m_FileName);
        }
        private XmlElement createXmlElement(XmlDocument xmlDoc, string elementName)
        {
            return xmlDoc.CreateElement(elementName);
        }
        /// <summary>
        /// Creates an attribute holding the given text; the value is escaped when the document is
        /// saved.
        /// </summary>
        private XmlAttribute createXmlAttribute(XmlDocument xmlDoc, string attributeName, string attributeValue)
        {
            XmlAttribute xmlAttribute = xmlDoc.CreateAttribute(attributeName);
            xmlAttribute.InnerText = attributeValue;
            return xmlAttribute;
        }

        /// <summary>
        /// Creates the default file if it is missing, then loads it and fills ConfigParam.
        /// CommonCode, ChartData, timeout and can are set to fixed values rather than read from the
        /// file. Any failure is rethrown as a new Exception whose message is the prefix joined
        /// directly to the original message.
        /// </summary>
        public ConfigParam ReadCommonCofig()
        {
            ConfigParam param = new ConfigParam();
            try
            {
                if (!File.Exists(m_FileName))
                {
                    CreateXMLFile(0);
                }
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(m_FileName);
                param.Project = this.getProject(xmlDoc);
                param.CParamter = this.getCommParam(xmlDoc);
                param.RealCode = this.getCodes("real", xmlDoc);
                param.CommonCode = "";
                param.ChannelSelecteds = this.getselectedChannels(xmlDoc);
                param.ChartData = null;
                param.timeout = "4000,2000,1000,600,300,150,50,50,100";
                param.can = "";
                param.beat = getCodes("beat", xmlDoc);
                // getValue returns "0" when timeSpan has no value attribute, so SpanTime is then
                // 0; non-numeric text throws and is wrapped by the catch below.
                param.SpanTime = Int32.Parse(getValue("timeSpan", xmlDoc));
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to read message" + ex.Message);
            }
            return param;
        }

        /// <summary>
        /// Returns the text content of the first element with this name anywhere in the document.
        /// </summary>
        private string getElement(string name, XmlDocument xmlDoc)
        {
            string nodetxt = string.Format(".//{0}", name);
            XmlNode root = xmlDoc.SelectSingleNode(nodetxt);
            return root.InnerText;
        }
        /// <summary>
        /// Maps the attributes of the first chartData element onto a ChartData. Numeric attributes
        /// go through int.Parse, the rest are copied as strings, and unknown names are ignored.
        /// </summary>
        private ChartData getchartData(XmlDocument xmlDoc)
        {
            ChartData data = new ChartData();
            string nodetxt = ".//chartData";
            XmlNode root = xmlDoc.SelectSingleNode(nodetxt);
            int len = root.Attributes.Count;
            for (int j = 0; j < len; j++)
            {
                string attName = root.Attributes[j].Name;
                switch (attName)
                {
                    case "size":
                        data.CellSize = int.Parse(root.Attributes[j].InnerText);
                        break;
                    case "chartAttr":
                        data.MyChartProperty = root.Attributes[j].InnerText;
                        break;
                    case "timeSpan":
                        data.TimeSpan = int.Parse(root.Attributes[j].InnerText);
                        break;
                    case "trigger":
                        data.Trigger = root.Attributes[j].InnerText;
                        break;
                    case "allTime":
                        data.IsAll = int.Parse(root.Attributes[j].InnerText);
                        break;
                    case "save":
                        data.IsSave = int.Parse(root.Attributes[j].InnerText);
                        break;
                    case "cache":
                        data.CacheSize = int.Parse(root.Attributes[j].InnerText);
                        break;
                    case "other":
                        data.OtherData = root.Attributes[j].InnerText;
                        break;
                }
            }
            return data;
        }
        /// <summary>
        /// Makes one SelectedChannels per child of the first chs element, in document order. An
        /// attribute that is absent leaves its property at the default value.
        /// </summary>
        private List<SelectedChannels> getselectedChannels(XmlDocument xmlDoc)
        {
            List<SelectedChannels> selectedChs = new List<SelectedChannels>();
            string nodetxt = ".//chs";
            XmlNode root = xmlDoc.SelectSingleNode(nodetxt);
            int chlen = root.ChildNodes.Count;
            for (int i = 0; i < chlen; i++)
            {
                SelectedChannels chh = new SelectedChannels();
                XmlNode node = root.ChildNodes[i];
                int len = node.Attributes.Count;
                for (int j = 0; j < len; j++)
                {
                    string attName = node.Attributes[j].Name;
                    switch (attName)
                    {
                        case "id":
                            chh.ChannelId = int.Parse(node.Attributes[j].InnerText);
                            break;
                        case "selectChannelId":
                            chh.ChannelSelectedId = int.Parse(node.Attributes[j].InnerText);
                            break;
                        case "color":
                            chh.ChannelCorlor = node.Attributes[j].InnerText;
                            // "225,0,0" splits into three parts and becomes FromArgb(225, 0, 0)
                            // with full alpha. Fewer than three parts, or a part outside 0–255,
                            // throws.
                            string[] cs = chh.ChannelCorlor.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                            chh.CHCorlor = Color.FromArgb(int.Parse(cs[0]), int.Parse(cs[1]), int.Parse(cs[2]));
                            break;
                        case "size":
                            chh.Size = int.Parse(node.Attributes[j].InnerText);
                            break;
                        case "bAddress":
                            chh.IsAddress = int.Parse(node.Attributes[j].InnerText);
                            break;
                        case "addressValue":
                            chh.AddressValue = node.Attributes[j].InnerText;
                            break;
                        case "moveSize":
                            chh.MoveSize = int.Parse(node.Attributes[j].InnerText);
                            break;
                        case "bit32":
                            chh.Bits = int.Parse(node.Attributes[j].InnerText);
                            break;
                        case "sign":
                            chh.ChannelSign = int.Parse(node.Attributes[j].InnerText);
                            break;
                        case "min":
                            // The minimum is parsed as a double using the current culture's number
                            // format.
                            chh.Mininum = double.Parse(node.Attributes[j].InnerText);
                            break;
                        case "name":
                            chh.ChannelName = node.Attributes[j].InnerText;
                            break;
                    }
                }
                selectedChs.Add(chh);
            }
            return selectedChs;
        }
        /// <summary>
        /// Only the path attribute is read back; the name, model and version that SaveProjectInfo
        /// writes are not copied into ProjectInfo.
        /// </summary>
        private ProjectInfo getProject(XmlDocument xmlDoc)
        {
            ProjectInfo info = new ProjectInfo();
            string nodetxt = ".//pro";
            XmlNode root = xmlDoc.SelectSingleNode(nodetxt);
            int len = root.Attributes.Count;
            for (int i = 0; i < len; i++)
            {
                string txt = root.Attributes[i].Name;
                switch (txt)
                {
                    case "path":
                        info.Path = root.Attributes[i].InnerText;
                        break;

                }
            }
            return info;
        }
        /// <summary>
        /// serial and datatype are copied as strings; address, rate, type and auto must be
        /// integers.
        /// </summary>
        private CommParamter getCommParam(XmlDocument xmlDoc)
        {
            CommParamter cp = new CommParamter();
            string nodetxt = ".//comm";
            XmlNode root = xmlDoc.SelectSingleNode(nodetxt);
            int len = root.Attributes.Count;
            for (int i = 0; i < len; i++)
            {
                string txt = root.Attributes[i].Name;
                switch (txt)
                {
                    case "address":
                        cp.Address = int.Parse(root.Attributes[i].InnerText);
                        break;
                    case "serial":
                        cp.CommSerial = root.Attributes[i].InnerText;
                        break;
                    case "rate"://rate
                        cp.BaudRate = int.Parse(root.Attributes[i].InnerText);
                        break;
                    case "datatype":
                        cp.DataType = root.Attributes[i].InnerText;
                        break;
                    case "type":
                        cp.CommType = int.Parse(root.Attributes[i].InnerText);
                        break;
                    case "auto":
                        cp.Auto = int.Parse(root.Attributes[i].InnerText);
                        break;
                }
            }
            return cp;
        }

        /// <summary>
        /// Returns the first attribute named "code" ignoring case, or "" if the element has none. A
        /// missing element throws.
        /// </summary>
        private string getCodes(string nodetxt, XmlDocument xmlDoc)
        {
            nodetxt = string.Format(".//{0}", nodetxt);
            XmlNode root = xmlDoc.SelectSingleNode(nodetxt);
            int len = root.Attributes.Count;
            for (int i = 0; i < len; i++)
            {
                string txt = root.Attributes[i].Name;
                if (txt.ToUpper().CompareTo("CODE") == 0)
                {
                    return root.Attributes[i].InnerText;
                }
            }
            return "";
        }
        /// <summary>
        /// The "0" fallback keeps the Int32.Parse in ReadCommonCofig from failing when the value
        /// attribute is absent.
        /// </summary>
        private string getValue(string nodetxt, XmlDocument xmlDoc)
        {
            nodetxt = string.Format(".//{0}", nodetxt);
            XmlNode root = xmlDoc.SelectSingleNode(nodetxt);
            int len = root.Attributes.Count;
            for (int i = 0; i < len; i++)
            {
                string txt = root.Attributes[i].Name;
                if (txt.ToUpper().CompareTo("VALUE") == 0)
                {
                    return root.Attributes[i].InnerText;
                }
            }
            return "0";
        }



        /// <summary>
        /// Writes the communication settings back under the same attribute names getCommParam
        /// reads. Unlike SaveChannels, it adds no missing attributes, so a field whose attribute is
        /// absent is not stored.
        /// </summary>
        public int SaveCommParam(CommParamter paramter, int type)
        {
            try
            {
                CreateXMLFile(type);
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(m_FileName);
                string nodetxt = ".//comm";
                XmlNode root = xmlDoc.SelectSingleNode(nodetxt);
                int len = root.Attributes.Count;
                for (int i = 0; i < len; i++)
                {
                    string txt = root.Attributes[i].Name;
                    switch (txt)
                    {
                        case "address":
                            root.Attributes[i].InnerText = paramter.Address.ToString();
                            break;
                        case "serial":
                            root.Attributes[i].InnerText = paramter.CommSerial;
                            break;
                        case "rate"://rate
                            root.Attributes[i].InnerText = paramter.BaudRate.ToString();
                            break;
                        case "datatype":
                            root.Attributes[i].InnerText = paramter.DataType;
                            break;
                        case "type":
                            root.Attributes[i].InnerText = paramter.CommType.ToString();
                            break;
                        case "auto":
                            root.Attributes[i].InnerText = paramter.Auto.ToString();
                            break;
                    }
                }
                xmlDoc.Save(m_FileName);
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to save message" + ex.Message);
            }
            return 1;
        }


        public int SaveProjectInfo(ProjectInfo paramter, int type)
        {
            try
            {
                // Ensures the file exists before loading it; type is passed on to CreateXMLFile.
                CreateXMLFile(type);
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(m_FileName);
                string nodetxt = ".//pro";
                XmlNode root = xmlDoc.SelectSingleNode(nodetxt);
                foreach (string attName in new string[] { "name", "model", "version" })
                    if (root.Attributes[attName] == null)   //默认节点只有path属性
                        root.Attributes.Append(createXmlAttribute(xmlDoc, attName, ""));
                // Counted after the appends above, so the loop also reaches the newly added
                // attributes.
                int len = root.Attributes.Count;

                for (int i = 0; i < len; i++)
                {
                    string txt = root.Attributes[i].Name;
                    switch (txt)
                    {
                        case "name":
                            root.Attributes[i].InnerText = paramter.ProName;
                            break;
                        case "model":
                            root.Attributes[i].InnerText = paramter.DriveModel;
                            break;
                        case "version":
                            root.Attributes[i].InnerText = paramter.DriveVersion;
                            break;
                        case "path":
                            root.Attributes[i].InnerText = paramter.Path;
                            break;
                    }
                }
                xmlDoc.Save(m_FileName);
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to save message" + ex.Message);
            }
            return 1;
        }
        /// <summary>
        /// Rewrites only the path attribute of pro and leaves its other attributes as they are.
        /// </summary>
        public int SavePath(string path)
        {
            try
            {
                if (!File.Exists(m_FileName))
                {
                    CreateXMLFile(0);
                }
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(m_FileName);
                string nodetxt = ".//pro";
                XmlNode root = xmlDoc.SelectSingleNode(nodetxt);
                int len = root.Attributes.Count;
                for (int i = 0; i < len; i++)
                {
                    string txt = root.Attributes[i].Name;
                    switch (txt)
                    {
                        case "path":
                            root.Attributes[i].InnerText = path;
                            break;
                    }
                }
                xmlDoc.Save(m_FileName);
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to save message" + ex.Message);
            }
            return 1;
        }
        /// <summary>
        /// nodetxt names the element, such as "real" or "beat", whose code attribute is replaced.
        /// If the element has no code attribute, the file is saved unchanged; if the element is
        /// missing, the wrapped exception is thrown.
        /// </summary>
        public int SaveParamterCodes(string nodetxt, string value, int type)
        {
            try
            {
                CreateXMLFile(type);
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(m_FileName);
                nodetxt = string.Format(".//{0}", nodetxt);
                XmlNode root = xmlDoc.SelectSingleNode(nodetxt);
                int len = root.Attributes.Count;
                for (int i = 0; i < len; i++)
                {
                    string txt = root.Attributes[i].Name;
                    if (txt.ToUpper().CompareTo("CODE") == 0)
                    {
                        root.Attributes[i].InnerText = value;
                        break;
                    }
                }
                xmlDoc.Save(m_FileName);
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to save function code" + ex.Message);
            }
            return 1;
        }



    }

}
