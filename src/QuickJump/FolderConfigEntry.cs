using System;
using System.Linq;
using System.Xml.Serialization;

namespace QuickJump {
    public class FolderConfigEntry {
        /// <summary>
        /// Saved under the element name FullPath, not FullName.
        /// </summary>
        [XmlElement(ElementName = "FullPath")]
        public string FullName;
        [XmlElement(ElementName = "Included")]
        public bool Included;
        /*
         * The following fields are cached in memory.  They don't need to be saved with the config
         * so the XmlIgnore attribute is added.
         */
        [XmlIgnore]
        public long TimeCreated;
        [XmlIgnore]
        public bool Policy;

        [XmlIgnore]   // exclude this value from XML serialization
        public bool IsPattern {
            get {
                // Throws NullReferenceException when FullName is null, e.g. an entry loaded
                // without a FullPath element. Either wildcard makes it a pattern: "C:\Logs\*" and
                // "C:\Log?" both return true.
                if (FullName.Contains("*") || FullName.Contains("?")) return true;
                return false;
            }
        }

    }

    /// <summary>
    /// The root, array and item names fix the XML layout, so renaming them breaks loading of
    /// existing settings files.
    /// </summary>
    [XmlRoot(ElementName = "FolderConfiguration")]
    public class FolderConfigSerialized {
        [XmlArray(ElementName = "FolderList")]
        [XmlArrayItem(ElementName = "Folder")]
        public FolderConfigEntry[] FolderList;
    }
}
