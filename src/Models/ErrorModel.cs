/*
 * Maps a service error record, read from a root element named dane in no namespace, to its code
 * and its Polish and English messages.
 */
using System.Xml.Serialization;

namespace BIRService.Models
{
    [XmlRoot(ElementName = "dane", Namespace = "")]
    public class ErrorModel
    {
        [XmlElement("ErrorCode")]
        public string ErrorCode { get; set; }
        [XmlElement("ErrorMessagePl")]
        public string ErrorMessagePl { get; set; }
        [XmlElement("ErrorMessageEn")]
        public string ErrorMessageEn { get; set; }
    }
}
