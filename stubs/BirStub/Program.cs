/*
 * A local stand-in for the GUS BIR1.1 service (UslugaBIRzewnPubl), for runs and tests: it answers
 * the SOAP 1.2 operations that BIRService calls from the made-up registry in podmioty.xml.
 */
using System.Collections.Concurrent;
using System.Xml.Linq;

BirStub.Usluga.Uruchom(args).WaitForShutdown();

namespace BirStub
{
    public static class Usluga
    {
        private const string Ns = "http://CIS/BIR/PUBL/2014/07";

        private const string Blad = "<root><dane><ErrorCode>4</ErrorCode><ErrorMessagePl>Nie znaleziono podmiotu dla podanych kryteriów wyszukiwania.</ErrorMessagePl><ErrorMessageEn>No data found for the specified search criteria.</ErrorMessageEn></dane></root>";

        /// <summary>
        /// Builds and starts the stand-in; args as on the command line (--urls, --Klucz).
        /// </summary>
        public static WebApplication Uruchom(string[] args)
        {
            var podmioty = XElement.Load(Path.Combine(AppContext.BaseDirectory, "podmioty.xml")).Elements("podmiot").ToList();
            var sesje = new ConcurrentDictionary<string, bool>();
            var app = WebApplication.CreateBuilder(args).Build();
            var klucz = app.Configuration["Klucz"];

            app.MapPost("/wsBIR/UslugaBIRzewnPubl.svc", async (HttpContext ctx) =>
            {
                var tekst = await new StreamReader(ctx.Request.Body).ReadToEndAsync();
                if (ctx.Request.ContentType?.StartsWith("multipart/") == true)
                {
                    // MTOM: the envelope is the one part, after its headers.
                    var start = tekst.IndexOf("\r\n\r\n") + 4;
                    tekst = tekst.Substring(start, tekst.LastIndexOf("\r\n--") - start);
                }
                var zadanie = XElement.Parse(tekst).Elements().Last().Elements().First();
                string P(string nazwa) => zadanie.Descendants().FirstOrDefault(e => e.Name.LocalName == nazwa)?.Value ?? "";
                var operacja = zadanie.Name.LocalName;

                string wynik = operacja switch
                {
                    "Zaloguj" => Zaloguj(P("pKluczUzytkownika")),
                    "Wyloguj" => sesje.TryRemove(P("pIdentyfikatorSesji"), out _) ? "true" : "false",
                    _ when !sesje.ContainsKey(ctx.Request.Headers["sid"].ToString()) => "",
                    "DaneSzukajPodmioty" => Szukaj(P),
                    "DanePobierzPelnyRaport" => PelnyRaport(P("pRegon"), P("pNazwaRaportu")),
                    "DanePobierzRaportZbiorczy" => RaportZbiorczy(P("pDataRaportu"), P("pNazwaRaportu")),
                    _ => null
                };
                if (wynik == null)
                {
                    // An unknown operation gets a bare HTTP 400 here, whereas a WCF service
                    // answers it with a SOAP fault.
                    return Results.BadRequest();
                }

                XNamespace s = "http://www.w3.org/2003/05/soap-envelope", a = "http://www.w3.org/2005/08/addressing", ns = Ns;
                var odpowiedz = new XElement(s + "Envelope", new XAttribute(XNamespace.Xmlns + "s", s), new XAttribute(XNamespace.Xmlns + "a", a),
                    new XElement(s + "Header", new XElement(a + "Action", new XAttribute(s + "mustUnderstand", "1"), Ns + "/IUslugaBIRzewnPubl/" + operacja + "Response")),
                    new XElement(s + "Body", new XElement(ns + (operacja + "Response"), new XElement(ns + (operacja + "Result"), wynik))));
                // The reply goes out as a plain SOAP 1.2 text message, not as the MTOM multipart
                // package the GUS service sends.
                return Results.Text(odpowiedz.ToString(SaveOptions.DisableFormatting), "application/soap+xml; charset=utf-8");
            });

            string Zaloguj(string kluczUzytkownika)
            {
                if (string.IsNullOrEmpty(klucz) || kluczUzytkownika != klucz)
                {
                    return "";
                }
                var sid = Guid.NewGuid().ToString("N").Substring(0, 20);
                sesje[sid] = true;
                return sid;
            }

            string Szukaj(Func<string, string> parametr)
            {
                var podmiot = podmioty.FirstOrDefault(p => new[] { "Nip", "Regon", "Krs" }.Any(k => parametr(k) != "" && parametr(k) == (string)p.Attribute(k)));
                if (podmiot == null)
                {
                    return Blad;
                }
                return Root(new[] { new XElement("dane", from n in new[] { "Regon", "Nip", "Nazwa", "Typ" } select new XElement(n, (string)podmiot.Attribute(n))) });
            }

            string RaportZbiorczy(string data, string raport)
            {
                if (raport != "BIR11NowePodmiotyPrawneOrazDzialalnosciOsFizycznych")
                {
                    return Blad;
                }
                return Root(from p in podmioty
                            where p.Element("dane").Elements().Any(e => e.Name.LocalName.EndsWith("_dataPowstania") && e.Value == data)
                            select new XElement("dane", new XElement("regon", (string)p.Attribute("Regon"))));
            }

            string PelnyRaport(string regon, string raport)
            {
                var typ = raport switch
                {
                    "BIR11OsPrawna" or "BIR11OsPrawnaPkd" => "P",
                    "BIR11OsFizycznaDzialalnoscCeidg" or "BIR11OsFizycznaPkd" => "F",
                    _ => ""
                };
                var podmiot = podmioty.FirstOrDefault(p => (string)p.Attribute("Typ") == typ
                    && ((string)p.Attribute("Regon") == regon || p.Element("dane").Elements().Any(e => e.Name.LocalName.Contains("_regon") && e.Value == regon)));
                if (podmiot == null)
                {
                    return Blad;
                }
                return Root(raport.EndsWith("Pkd") ? podmiot.Element("pkd").Elements() : podmiot.Elements("dane"));
            }

            app.Start();
            return app;
        }

        private static string Root(IEnumerable<XElement> dane)
        {
            return dane.Any() ? new XElement("root", dane).ToString(SaveOptions.DisableFormatting) : Blad;
        }
    }
}
