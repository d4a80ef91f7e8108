/*
 * Maps a "root" XML document of repeated "dane" elements, each carrying one REGON, into a list.
 * Errors is excluded from XML and starts empty for the caller to fill.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace BIRService.Models
{
    [XmlRoot(ElementName = "root")]
    public class RaportZbiorczyItem
    {
        [XmlElement(ElementName = "dane")]
        public List<Dane> Dane { get; set; }

        [XmlIgnore]
        public List<ErrorModel> Errors { get; set; } = new List<ErrorModel>();
    }

    [XmlRoot(ElementName = "dane")]
    public class Dane
    {
        [XmlElement(ElementName = "regon")]
        public string Regon { get; set; }

    }

}
