/*
 * Maps one "dane" XML record into a flat entity model. Each property reads a praw_-prefixed
 * element through XmlSerializer, and the Synonyms attribute names the matching fiz_-prefixed
 * element for the synonym-aware deserializer imported above. The computed address properties
 * combine postal code, street, house and flat numbers and town. They have no setters, so
 * XmlSerializer never writes them.
 */
using System;
using System.Xml.Serialization;
using static BIRService.XmlSynonymDeserializer;


namespace BIRService.Models
{
    [XmlRoot("dane")]
    public class PodmiotPelne
    {
        #region Self declared synonym properties

        [XmlElement("praw_regon14"), Synonyms("fiz_regon9")]
        public string Regon { get; set; }

        /// <summary>
        /// NIP has no synonym, so only the praw_nip element fills it.
        /// </summary>
        [XmlElement("praw_nip")]
        public string NIP { get; set; }

        [XmlElement("praw_nazwa"), Synonyms("fiz_nazwa")]
        public string Nazwa { get; set; }

        [XmlElement("praw_nazwaSkrocona"), Synonyms("fiz_nazwaSkrocona")]
        public string NazwaSkrocona { get; set; }

        /// <summary>
        /// No synonym here either, so only praw_numerWrejestrzeEwidencji sets this value.
        /// </summary>
        [XmlElement("praw_numerWrejestrzeEwidencji")]
        public string NumerWRejestrzeEwid { get; set; }

        /// <summary>
        /// XmlSerializer parses the DateTime properties as xs:dateTime text, while the end and
        /// suspension dates below stay raw strings.
        /// </summary>
        [XmlElement("praw_dataPowstania"), Synonyms("fiz_dataPowstania")]
        public DateTime DataPowstania { get; set; }

        [XmlElement("praw_dataRozpoczeciaDzialalnosci"), Synonyms("fiz_dataRozpoczeciaDzialalnosci")]
        public DateTime DataRozpoczeciaDzial { get; set; }

        [XmlElement("praw_dataZakonczeniaDzialalnosci"), Synonyms("fiz_dataZakonczeniaDzialalnosci")]
        public string DataZakonczeniaDzial { get; set; }

        [XmlElement("praw_dataZawieszeniaDzialalnosci"), Synonyms("fiz_dataZawieszeniaDzialalnosci")]
        public string DataZawieszeniaDzial { get; set; }

        [XmlElement("praw_adSiedzNumerNieruchomosci"), Synonyms("fiz_adSiedzNumerNieruchomosci")]
        public string NrDomu { get; set; }

        [XmlElement("praw_adSiedzNumerLokalu"), Synonyms("fiz_adSiedzNumerLokalu")]
        public string NrLokalu { get; set; }

        [XmlElement("praw_numerTelefonu"), Synonyms("fiz_numerTelefonu")]
        public string Telefon { get; set; }

        [XmlElement("praw_adresEmail"), Synonyms("fiz_adresEmail")]
        public string Email { get; set; }

        [XmlElement("praw_adresStronyinternetowej"), Synonyms("fiz_adresStronyinternetowej")]
        public string StronaWWW { get; set; }

        [XmlElement("praw_adSiedzKodPocztowy"), Synonyms("fiz_adSiedzKodPocztowy")]
        public string KodPocztowy { get; set; }

        /// <summary>
        /// Inserts a hyphen after the first two characters, so "00950" becomes "00-950". Null or
        /// empty returns empty, and a one-character code makes Substring(0, 2) throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        [XmlIgnore]
        public string KodPocztowyKreska { get
            {
                if (string.IsNullOrEmpty(KodPocztowy)) return string.Empty;

                return KodPocztowy.Substring(0, 2) + "-" + KodPocztowy.Substring(2);
            } 
        }

        [XmlElement("praw_adSiedzMiejscowoscPoczty_Nazwa"), Synonyms("fiz_adSiedzMiejscowoscPoczty_Nazwa")]
        public string Poczta { get; set; }

        [XmlElement("praw_adSiedzUlica_Nazwa"), Synonyms("fiz_adSiedzUlica_Nazwa")]
        public string Ulica { get; set; }

        [XmlElement("praw_dataWpisuDoRejestruEwidencji"), Synonyms("fiz_dataWpisuDoRejestruEwidencji")]
        public string DataWpisuDoRejEwid { get; set; }

        /// <summary>
        /// Read-only wrapper that exposes the GetAdresLine result as a property.
        /// </summary>
        public string AdresLinia 
        {
            get 
            {
                return GetAdresLine();
            } 
        }

        /// <summary>
        /// Builds a one-line address from street, house number, optional flat, hyphenated postal
        /// code and town. For example, "Polna", "5", "2", "00950", "Warszawa" gives "Polna 5/2,
        /// 00-950 Warszawa". A null street or number concatenates as an empty piece and leaves
        /// stray spaces.
        /// </summary>
        public string GetAdresLine()
        {
            var adres = Ulica + " " + NrDomu;
            // The slash and flat number are added only when a flat is present, so house "5"
            // without a flat stays "5".
            if (!string.IsNullOrEmpty(NrLokalu))
            {
                adres += "/" + NrLokalu;
            }
            adres += ", " + KodPocztowyKreska + " " + Miejscowosc;
            return adres;
        }

        /// <summary>
        /// Two-line variant of GetAdresLine: a newline replaces the comma, and the post-office name
        /// Poczta replaces the town Miejscowosc.
        /// </summary>
        public string Adres 
        { 
            get 
            {
                var adres = Ulica + " " + NrDomu;
                if (!string.IsNullOrEmpty(NrLokalu)) 
                {
                    adres += "/" + NrLokalu;
                }
                adres += "\n" + KodPocztowyKreska + " " + Poczta;
                return adres;

            } 
        }

        #endregion Self declared synonym properties

        #region Fiz only XML elements without synonyms (value can be also N/A)

        /// <summary>
        /// Defaults keep these name fields empty rather than null when their fiz_ elements are
        /// absent from the record.
        /// </summary>
        [XmlElement("fiz_imie1")]
        public string Imie { get; set; } = string.Empty;

        [XmlElement("fiz_imie2")]
        public string Imie2 { get; set; } = string.Empty;

        [XmlElement("fiz_nazwisko")]
        public string Nazwisko { get; set; } = string.Empty;

        #endregion Fiz only XML elements without synonyms (value can be also N/A)

        #region PRAW + FIZ XML elements with synonyms (value can be also N/A)

        /// <summary>
        /// These also start as empty strings, so GetAdresLine prints an empty town rather than
        /// depending on null concatenation.
        /// </summary>
        [XmlElement("praw_adSiedzKraj_Symbol"), Synonyms("fiz_adSiedzKraj_Symbol")]
        public string KrajISO { get; set; } = string.Empty;

        [XmlElement("praw_adSiedzKraj_Nazwa"), Synonyms("fiz_adSiedzKraj_Nazwa")]
        public string KrajNazwa { get; set; } = string.Empty;

        [XmlElement("praw_szczegolnaFormaPrawna_Nazwa"), Synonyms("fiz_szczegolnaFormaPrawna_Nazwa")]
        public string FormaPrawna { get; set; } = string.Empty;

        [XmlElement("praw_adSiedzMiejscowosc_Nazwa"), Synonyms("fiz_adSiedzMiejscowosc_Nazwa")]
        public string Miejscowosc { get; set; } = string.Empty;

        #endregion PRAW + FIZ XML elements with synonyms (value can be also N/A)

        #region PRAW + FIZ XML elements with synonyms(value can be also N/A)

        /// <summary>
        /// Symbol codes for the basic and detailed legal form, each read from the praw_ element or
        /// its fiz_ synonym.
        /// </summary>
        [XmlElement("praw_podstawowaFormaPrawna_Symbol"), Synonyms("fiz_podstawowaFormaPrawna_Symbol")]
        public string FormaPrawnaPodstawowaSymbol { get; set; } = string.Empty;

        [XmlElement("praw_szczegolnaFormaPrawna_Symbol"), Synonyms("fiz_szczegolnaFormaPrawna_Symbol")]
        public string FormaPrawnaSzczegolowaSymbol { get; set; } = string.Empty;


        #endregion PRAW + FIZ XML elements with synonyms(value can be also N/A)

    }
}
