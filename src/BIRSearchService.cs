/*
 * IBIRSearchService over the GUS BIR1.1 SOAP service: each call logs in, makes its data calls with
 * the session id in the HTTP header sid, and logs out.
 */
using BIRService.Models;
using BIRService.Options;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace BIRService
{
    /// <summary>
    /// Each public call opens its own channel and BIR session through WywolajSesje, so no session
    /// outlives a call. The only state kept between calls is RaportPKD: GetCompanyData writes it
    /// and GetPkdPodmiotu reads it, so a PKD lookup made after a search asks for the report that
    /// fits the type of entity this instance found last.
    /// </summary>
    public class BIRSearchService : IBIRSearchService
    {
        private readonly string klucz;
        private readonly string adres;

        /// <summary>
        /// Starts with the legal-entity PKD report. Each successful search overwrites it. A search
        /// that ends in an error record keeps the earlier value.
        /// </summary>
        public string RaportPKD { get; set; } = "BIR11OsPrawnaPkd";

        /// <summary>
        /// Note the order: the key comes first, then the address. Neither value is checked here; a
        /// null address fails later, at StartsWith in WywolajSesje.
        /// </summary>
        public BIRSearchService(string klucz, string adres)
        {
            this.klucz = klucz;
            this.adres = adres;
        }

        public DanePodmiotu GetCompanyDataByNipId(string vatId)
        {
            return GetCompanyData(new ParametryWyszukiwania { Nip = vatId });
        }

        public DanePodmiotu GetCompanyDataByRegon(string regonId)
        {
            return GetCompanyData(new ParametryWyszukiwania { Regon = regonId });
        }

        public DanePodmiotu GetCompanyDataByKRS(string krs)
        {
            return GetCompanyData(new ParametryWyszukiwania { Krs = krs });
        }

        /// <summary>
        /// On an error record, Dane is set to an empty list so callers can loop over it without a
        /// null check. Otherwise the whole reply is read with a plain XmlSerializer, not the
        /// synonym reader. Only the date part of dt reaches the service (see Wywolaj).
        /// </summary>
        public RaportZbiorczyItem GetRaportZbiorczy(DateTime dt)
        {
            var parametry = new RaportZbiorczyParams { Data = dt, RaportName = "BIR11NowePodmiotyPrawneOrazDzialalnosciOsFizycznych" };
            var xml = WywolajSesje((usluga, sid) => Wywolaj(usluga, sid, Metoda.RaportZbiorczy, parametry));
            var errors = ReadErrors(xml);
            if (errors.Any())
            {
                return new RaportZbiorczyItem { Dane = new List<Dane>(), Errors = errors };
            }
            return (RaportZbiorczyItem)new XmlSerializer(typeof(RaportZbiorczyItem)).Deserialize(new StringReader(xml));
        }

        /// <summary>
        /// Uses whatever RaportPKD holds, so the result depends on the last GetCompanyData call on
        /// this instance. On an error record it returns a fresh PkdPodmiotu instead of throwing;
        /// the tests show its PKD list is empty then.
        /// </summary>
        public PkdPodmiotu GetPkdPodmiotu(string regon)
        {
            var parametry = new PelnyRaportParams { Regon = regon, RaportName = RaportPKD };
            var xml = WywolajSesje((usluga, sid) => Wywolaj(usluga, sid, Metoda.PkdPodmiotu, parametry));
            if (ReadErrors(xml).Any())
            {
                return new PkdPodmiotu();
            }
            return (PkdPodmiotu)new XmlSynonymDeserializer(typeof(PkdPodmiotu)).Deserialize(new StringReader(xml));
        }

        private DanePodmiotu GetCompanyData(ParametryWyszukiwania parametry)
        {
            // Both calls run inside one session: the search, then the full report for the REGON
            // the search returned. An error from the search leaves TypOsobyGus at its default and
            // PodmiotPelne null. An error from the report leaves the type set and PodmiotPelne
            // null.
            return WywolajSesje((usluga, sid) =>
            {
                var xml = Wywolaj(usluga, sid, Metoda.WyszkajPoNipRegonKrs, parametry);
                var errors = ReadErrors(xml);
                if (errors.Any())
                {
                    return new DanePodmiotu { Errors = errors };
                }

                // Only the first dane element is used, so if the search matches several entities,
                // every match after the first is ignored.
                var dane = XElement.Parse(xml).Element("dane");
                var wynik = new DanePodmiotu();
                string raport;
                // A missing Typ element casts to null, which is not "F", so such an entity is
                // handled as a legal person.
                if ((string)dane.Element("Typ") == "F")
                {
                    wynik.TypOsobyGus = TypOsobyGus.Fizyczna;
                    raport = "BIR11OsFizycznaDzialalnoscCeidg";
                    RaportPKD = "BIR11OsFizycznaPkd";
                }
                else
                {
                    wynik.TypOsobyGus = TypOsobyGus.Prawna;
                    raport = "BIR11OsPrawna";
                    RaportPKD = "BIR11OsPrawnaPkd";
                }

                var raportParams = new PelnyRaportParams { Regon = (string)dane.Element("Regon"), RaportName = raport };
                var raportXml = Wywolaj(usluga, sid, Metoda.RaportPelnyPodmiotu, raportParams);
                wynik.Errors = ReadErrors(raportXml);
                if (!wynik.Errors.Any())
                {
                    var raportDane = XElement.Parse(raportXml).Element("dane");
                    // The synonym reader is given the dane element itself, not the root, so field
                    // names are read one level down.
                    wynik.PodmiotPelne = (PodmiotPelne)new XmlSynonymDeserializer(typeof(PodmiotPelne)).Deserialize(raportDane.CreateReader());
                }
                return wynik;
            });
        }

        /// <summary>
        /// The scope ties the sid header to the next message sent on this channel, so the header is
        /// set again on every call. The default branch serves both RaportPelnyPodmiotu and
        /// PkdPodmiotu, so every other Metoda must pass PelnyRaportParams, or the cast throws
        /// InvalidCastException.
        /// </summary>
        private string Wywolaj(IUslugaBIRzewnPubl usluga, string sid, Metoda metoda, object parametry)
        {
            using (new OperationContextScope((IContextChannel)usluga))
            {
                var http = new HttpRequestMessageProperty();
                http.Headers.Add("sid", sid);
                OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = http;

                switch (metoda)
                {
                    case Metoda.WyszkajPoNipRegonKrs:
                        return usluga.DaneSzukajPodmioty((ParametryWyszukiwania)parametry);
                    case Metoda.RaportZbiorczy:
                        var zbiorczy = (RaportZbiorczyParams)parametry;
                        // Only the date is sent: 15 March 2024 14:30 becomes "2024-03-15", in the
                        // same form under any culture.
                        return usluga.DanePobierzRaportZbiorczy(zbiorczy.Data.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture), zbiorczy.RaportName);
                    default:
                        var pelny = (PelnyRaportParams)parametry;
                        return usluga.DanePobierzPelnyRaport(pelny.Regon, pelny.RaportName);
                }
            }
        }

        /// <summary>
        /// A new binding and factory are built for every call: SOAP 1.2 with WS-Addressing and MTOM
        /// encoding, over HTTPS when the address starts with "https" in any letter case.
        /// MaxReceivedMessageSize is raised from the WCF default of 65536 bytes so large reports
        /// are not rejected.
        /// </summary>
        private T WywolajSesje<T>(Func<IUslugaBIRzewnPubl, string, T> wywolanie)
        {
            var transport = adres.StartsWith("https", StringComparison.OrdinalIgnoreCase) ? new HttpsTransportBindingElement() : new HttpTransportBindingElement();
            transport.MaxReceivedMessageSize = int.MaxValue;
            var binding = new CustomBinding(new MtomMessageEncodingBindingElement(MessageVersion.Soap12WSAddressing10, Encoding.UTF8), transport);
            var factory = new ChannelFactory<IUslugaBIRzewnPubl>(binding, new EndpointAddress(adres));
            var usluga = factory.CreateChannel();
            try
            {
                // If the login call itself throws, for example because the endpoint cannot be
                // reached, the exception propagates after the outer finally aborts the factory.
                var sid = usluga.Zaloguj(klucz);
                if (string.IsNullOrEmpty(sid))
                {
                    throw new InvalidOperationException("Logowanie do usługi BIR odrzucone: błędny klucz użytkownika.");
                }
                try
                {
                    // Wyloguj runs even when the callback throws. If Wyloguj also throws, its
                    // exception replaces the callback's.
                    return wywolanie(usluga, sid);
                }
                finally
                {
                    usluga.Wyloguj(sid);
                }
            }
            finally
            {
                // Abort drops the factory and its channel at once, with no graceful close.
                factory.Abort();
            }
        }

        /// <summary>
        /// Only dane elements that contain ErrorCode count as errors, so a reply with data yields
        /// an empty list. An empty reply, which is what the stub gives for an unknown sid, makes
        /// XElement.Parse throw XmlException.
        /// </summary>
        private static List<ErrorModel> ReadErrors(string xml)
        {
            var serializer = new XmlSerializer(typeof(ErrorModel));
            return XElement.Parse(xml).Elements("dane")
                .Where(d => d.Element("ErrorCode") != null)
                .Select(d => (ErrorModel)serializer.Deserialize(d.CreateReader()))
                .ToList();
        }
    }
}
