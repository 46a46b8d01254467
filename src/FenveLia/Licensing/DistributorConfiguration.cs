/*
 * Maps an XML document whose configuration root holds an appSettings element of add entries onto
 * objects that XmlSerializer can fill, exposing each entry as a key and value pair.
 */
using System.Xml.Serialization;
using System.Collections.Generic;
namespace FenveLia.Licensing {
    // Classes de désérialisation du App.config de la distribution Via XML
    [XmlRoot("configuration")]
    public class DistributorConfiguration {
        [XmlElement("appSettings")]
        public AppSettings AppSettings {
          get;set;
        }
    }
    public class AppSettings {
        /// <summary>
        /// Because XmlElement sits on a list, each repeated add child becomes one item directly,
        /// with no wrapping element.
        /// </summary>
        [XmlElement("add")]
        public List<AddElement> Adds {
            get;set;
        }
    }
    public class AddElement {
        [XmlAttribute("key")]
        public string Key {
            get; set;
        }
        [XmlAttribute("value")]
        public string Value {
            get; set;
        }
    }
}
