/*
 * Reads a root element with repeated dane children into PKD entries. Each entry accepts either the
 * praw_ or the fiz_ element names, so both kinds of record fill the same PkdItem, but only when
 * read through XmlSynonymDeserializer.
 */
using System;
using System.Xml.Serialization;

namespace BIRService.Models
{
    [XmlRoot("root")]
    public class PkdPodmiotu
    {
        [XmlElement("dane")]
        public PkdItem[] PKD { get; set; } = Array.Empty<PkdItem>();
    }

    public class PkdItem
    {
        [XmlElement("praw_pkdKod")]
        [XmlSynonymDeserializer.Synonyms("fiz_pkd_Kod")]
        public string Kod { get; set; }

        [XmlElement("praw_pkdNazwa")]
        [XmlSynonymDeserializer.Synonyms("fiz_pkd_Nazwa")]
        public string Nazwa { get; set; }

        /// <summary>
        /// The element text must parse as an integer; empty or non-numeric text makes
        /// deserialization fail.
        /// </summary>
        [XmlElement("praw_pkdPrzewazajace")]
        [XmlSynonymDeserializer.Synonyms("fiz_pkd_Przewazajace")]
        public int Przewazajace { get; set; }

        public override string ToString()
        {
            return Kod + " - " + Nazwa;
        }
    }
}
