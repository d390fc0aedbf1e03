/*
 * Reads the settings of one format from an XML file, taken from the root's Station child whose
 * formatID attribute matches the upper-cased id. That element supplies the required fields, a
 * regular expression, an embedded XML template, sort type, batch size, filter and debug flag. All
 * reading happens in the constructor, and the properties only return the stored values, some
 * converted on each read.
 */
using System;
using System.Xml;
using System.IO;

namespace ElteVo.ConfigInfo
{
    public class FormatConfig
    {
        // Member
        private string _xmlFile = null;
        private string _requiredField = null;
        private string _regularExpression = null;
        private string _filter = null;
        private int _sortType;
        private int _top;
        private string _debug;

        public FormatConfig(string xmlPath, string formatID)
        {
            if (xmlPath == null)
                throw new ArgumentNullException("xmlPath");
            if (formatID == null)
                throw new ArgumentNullException("formatID");
            // Only the file's presence is checked here; parse and lookup errors surface from
            // LoadXml.
            if (!File.Exists(xmlPath))
                throw new ArgumentException("Invalid parameter xmlPath: " + xmlPath);

            LoadXml(xmlPath, formatID);

        }

        public string RegularExpression
        {
            get { return _regularExpression; }
        }

        public string[] RequiredField
        {
            // Fields are separated by '|', so "SN|DATE" gives two entries.
            get { return _requiredField.Split('|'); }
        }

        public string XmlFile
        {
            get { return _xmlFile; }
        }

        public int SortType
        {
            get { return _sortType; }
        }

        public int Top
        {
            get { return _top; }
        }

        public string Filter
        {
            get { return _filter; }
        }

        public bool IsDebug
        {
            // Any nonzero integer counts as true, and text that is not an integer throws.
            get { if (int.Parse(_debug) != 0) return true; else return false; }
        }

        /// <summary>
        /// Quotes a value for use inside an XPath expression, which has no escape character, so a
        /// value with both quote kinds is built with concat: a'b"c becomes concat('a', "'", 'b"c').
        /// </summary>
        private static string ToXPathLiteral(string value)
        {
            if (value.IndexOf('\'') < 0)
                return "'" + value + "'";
            if (value.IndexOf('"') < 0)
                return "\"" + value + "\"";
            return "concat('" + value.Replace("'", "', \"'\", '") + "')";
        }

        protected virtual void LoadXml(string xmlPath, string formatID)
        {
            XmlDocument xmlDocument = new XmlDocument();

            try
            {
                xmlDocument.Load(xmlPath);
				XmlNamespaceManager xmlnsManager = new XmlNamespaceManager(xmlDocument.NameTable);
                xmlnsManager.AddNamespace("ff", "http://format-config.example");

                XmlNode xmlNode;
                XmlElement root = xmlDocument.DocumentElement;

                // When no Station matches, xmlNode is null and the next line throws, and the catch
                // below reports it with the format id. The query names carry no prefix, so they
                // match elements outside any namespace.
                xmlNode = root.SelectSingleNode("child::Station[@formatID=" + ToXPathLiteral(formatID.ToUpper()) + "]", xmlnsManager);
                if (xmlNode.HasChildNodes)
                {
                    XmlNode element = xmlNode.SelectSingleNode("./RequiredField", xmlnsManager);
                    _requiredField = element.InnerText;
                    element = xmlNode.SelectSingleNode("./RegularExpression", xmlnsManager);
                    _regularExpression = element.InnerText;
                    element = xmlNode.SelectSingleNode("./XmlFile", xmlnsManager);
                    // The element's inner markup is prefixed with an XML declaration, so the
                    // result reads as a standalone document string.
                    _xmlFile = "<?xml version=\"1.0\" encoding=\"utf-8\" standalone=\"yes\"?>" + element.InnerXml;
                    element = xmlNode.SelectSingleNode("./SortType", xmlnsManager);
                    _sortType = int.Parse(element.InnerText);
                    element = xmlNode.SelectSingleNode("./NumberOfBatch", xmlnsManager);
                    _top = int.Parse(element.InnerText);
                    element = xmlNode.SelectSingleNode("./Filter", xmlnsManager);
                    _filter = element.InnerText;
                    element = xmlNode.SelectSingleNode("./Debug", xmlnsManager);
                    _debug = element.InnerText;
                }

            }
            catch (Exception e)
            {
                throw new Exception(e.Message + " Format:" + formatID + " Settings Error occured.");
            }
        }
    }
}
