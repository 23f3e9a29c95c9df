/*
 * Stores string settings as attributes in an XML file at a fixed path. The file's shape is
 * <config><node key="value"/>…</config>. readConfig returns the first "node" attribute whose name
 * matches the key. setConfig overwrites that attribute in place, or appends a new "node" element
 * that holds only that attribute. When the file is absent, both readConfig and setConfig call
 * createConfig, which rebuilds the whole file around a single key. For example,
 * setConfig("port","COM3") on a missing file writes <config><node port="COM3" /></config>, and a
 * later readConfig("port") returns "COM3".
 */
using System;
using System.IO;
using System.Xml;
using QuaraVo;


namespace RWTools
{
    public class SaveIni
    {
        /// <summary>
        /// Absolute path shared by every read and write in this class.
        /// </summary>
        private string m_FilePath = "D:\\winrw.ini";

        /// <summary>
        /// Returns "" when no attribute matches, and also when the file was missing and has just
        /// been created.
        /// </summary>
        public string readConfig(String name)
        {
            String sReturn = "";
            Stream stream = null;
            try
            {
                // FileMode.Open throws when the file does not exist, so a missing file normally
                // reaches the catch block below rather than the else branch.
                stream = new FileStream(m_FilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                if (File.Exists(m_FilePath))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    doc.Load(m_FilePath);
                    // If the root element is not named "config", node is null and the loop throws;
                    // because the file exists, the catch rethrows that error.
                    XmlNode node = doc.SelectSingleNode("config");
                    for (int i = 0; i < node.ChildNodes.Count; i++)
                    {
                        XmlNode fNode = node.ChildNodes[i];

                        bool bFind = false;
                        if (fNode.Name == "node")
                        {
                            for (int s = 0; s < fNode.Attributes.Count; s++)
                            {
                                // Keys are matched against attribute names of "node" children
                                // only, and the first match stops both loops.
                                if (name.CompareTo(fNode.Attributes[s].Name) == 0)
                                {
                                    sReturn = fNode.Attributes[s].Value;
                                    bFind = true;
                                    break;
                                }
                            }
                        }

                        if (bFind)
                            break;
                    }
                }
                else
                {
                    createConfig(name, "");
                }
                stream.Close();
                stream.Dispose();
            }
            catch (Exception ex)
            {
                // A missing file is turned into a fresh config holding name with an empty value,
                // and "" is returned; any other failure is rethrown carrying only the message
                // text.
                if (!File.Exists(m_FilePath))
                {
                    createConfig(name, "");
                }
                else
                {
                    throw new Exception(ex.Message);
                }
            }
            finally
            {
                if (stream != null)
                    stream.Dispose();
            }
            return sReturn;
        }

        /// <summary>
        /// Overwrites the whole file, so every other stored key is lost; name must be a valid XML
        /// attribute name or SetAttribute throws.
        /// </summary>
        void createConfig(String name, String value)
        {
            if (File.Exists(m_FilePath))
                File.Delete(m_FilePath);

            XmlDocument xDoc = new XmlDocument();
            XmlDeclaration xmldecl = xDoc.CreateXmlDeclaration("1.0", "utf-8", null);
            xDoc.AppendChild(xmldecl);

            XmlElement eRoot = createXmlElement(xDoc, "config", "");
            xDoc.AppendChild(eRoot);

            XmlElement eNode = xDoc.CreateElement("node");
            eNode.SetAttribute(name, value);
            eRoot.AppendChild(eNode);

            xDoc.Save(m_FilePath);
        }
        /// <summary>
        /// 创建节点并赋值
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <param name="elementName"></param>
        /// <param name="text"></param>
        /// <returns></returns>
        XmlElement createXmlElement(XmlDocument xmlDoc, string elementName, string text)
        {
            XmlElement xmlElement = xmlDoc.CreateElement(elementName);
            xmlElement.InnerText = text;
            return xmlElement;
        }

        /// <summary>
        /// No exceptions are caught here, so load, parse and save errors reach the caller; only the
        /// first matching attribute is updated.
        /// </summary>
        public void setConfig(String name, string value)
        {
            if (File.Exists(m_FilePath))
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(m_FilePath);
                XmlNode node = doc.SelectSingleNode("config");
                bool bFind = false;
                for (int i = 0; i < node.ChildNodes.Count; i++)
                {
                    XmlNode fNode = node.ChildNodes[i];

                    if (fNode.Name == "node")
                    {
                        for (int s = 0; s < fNode.Attributes.Count; s++)
                        {
                            if (name.CompareTo(fNode.Attributes[s].Name) == 0)
                            {
                                fNode.Attributes[s].Value=value;
                                bFind = true;
                                break;
                            }
                        }
                    }
                    if (bFind)
                        break;
                }
                // An unknown key gets its own new "node" element rather than an extra attribute on
                // an existing one.
                if (!bFind)
                {
                    XmlElement eNode = doc.CreateElement("node");
                    eNode.SetAttribute(name, value);
                    node.AppendChild(eNode);
                }

                doc.Save(m_FilePath);
            }
            else
            {
                createConfig(name, value);
            }
        }
    }
}
