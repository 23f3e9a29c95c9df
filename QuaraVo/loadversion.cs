/*
 * Maps a version list XML document for XmlSerializer. The root element is versions, holding a
 * versionId wrapper with one versionId element per entry. Each entry carries name, date, id and
 * type attributes plus a comment wrapper of comment elements with a txt attribute.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace QuaraVo 
{
    [XmlRootAttribute("versions", IsNullable = false)]
    public class loadversion
    {
        [XmlArrayAttribute("versionId")]
        public List<versionId> versionId = new List<versionId>();
    }
      
    public class versionId
    {
        private String _name;
        [XmlAttribute("name")]
        public String name
        {
            get { return _name; }
            set { _name = value; }
        }
        private String _date;
        [XmlAttribute("date")]
        public String date
        {
            get { return _date; }
            set { _date = value; }
        }
        private String _id;
        [XmlAttribute("id")]
        public String id
        {
            get { return _id; }
            set { _id = value; }
        }
        private int _type;
        /// <summary>
        /// type is an int, so a non-numeric type attribute makes deserialization fail.
        /// </summary>
        [XmlAttribute("type")]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        [XmlArrayAttribute("comment")]
        public List<comment> comment = new List<comment>();
    }
    public class comment
    {
        private String _txt;
        [XmlAttribute("txt")]
        public String txt
        {
            get { return _txt; }
            set { _txt = value; }
        }
    }
}
