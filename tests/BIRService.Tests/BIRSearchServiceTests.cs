/*
 * Tests of BIRSearchService against the stand-in for the GUS service, started here on a loopback port.
 */
using BirStub;
using Microsoft.AspNetCore.Builder;
using System;
using System.Linq;
using Xunit;

namespace BIRService.Tests
{
    /// <summary>
    /// Port 0 lets the OS choose a free loopback port; App.Urls reports the bound address because
    /// Uruchom starts the app before returning. IClassFixture shares one running stub across all
    /// tests in the class, and Dispose stops it once at the end.
    /// </summary>
    public class UslugaFixture : IDisposable
    {
        public WebApplication App { get; } = Usluga.Uruchom(new[] { "--urls", "http://127.0.0.1:0", "--Klucz=klucz-testowy" });

        public string Adres => App.Urls.First() + "/wsBIR/UslugaBIRzewnPubl.svc";

        public void Dispose()
        {
            App.StopAsync().Wait();
        }
    }

    public class BIRSearchServiceTests : IClassFixture<UslugaFixture>
    {
        private readonly string adres;
        private readonly BIRSearchService usluga;

        public BIRSearchServiceTests(UslugaFixture fixture)
        {
            adres = fixture.Adres;
            // xUnit builds a new test-class instance for each test, so every test gets a fresh
            // BIRSearchService and RaportPKD does not carry over between tests.
            usluga = new BIRSearchService("klucz-testowy", adres);
        }

        [Fact]
        public void OsobaPrawnaPoNipIPkd()
        {
            var wynik = usluga.GetCompanyDataByNipId("5273184622");
            Assert.Equal(TypOsobyGus.Prawna, wynik.TypOsobyGus);
            Assert.Empty(wynik.Errors);
            Assert.Equal("KORMORAN SPÓŁKA Z OGRANICZONĄ ODPOWIEDZIALNOŚCIĄ", wynik.PodmiotPelne.Nazwa);
            Assert.Equal("ul. Ptasia 12/4, 00-950 Warszawa", wynik.PodmiotPelne.AdresLinia);
            Assert.Equal("117", wynik.PodmiotPelne.FormaPrawnaSzczegolowaSymbol);

            // This PKD lookup works only because the search above set RaportPKD to the
            // legal-entity report.
            var pkd = usluga.GetPkdPodmiotu(wynik.PodmiotPelne.Regon);
            Assert.Equal(new[] { "6201Z", "6311Z" }, pkd.PKD.Select(x => x.Kod));
            Assert.Equal(1, pkd.PKD[0].Przewazajace);
        }

        [Fact]
        public void OsobaFizycznaPoRegonieIPkd()
        {
            var wynik = usluga.GetCompanyDataByRegon("364729584");
            Assert.Equal(TypOsobyGus.Fizyczna, wynik.TypOsobyGus);
            Assert.Equal("364729584", wynik.PodmiotPelne.Regon);
            Assert.Equal("PIEKARNIA JAN KOWALCZYK", wynik.PodmiotPelne.Nazwa);
            Assert.Equal(new DateTime(2024, 3, 15), wynik.PodmiotPelne.DataPowstania);
            Assert.Equal("099", wynik.PodmiotPelne.FormaPrawnaSzczegolowaSymbol);
            // The search for a natural person must switch RaportPKD, or the following PKD lookup
            // would ask for the legal-entity report and find nothing.
            Assert.Equal("BIR11OsFizycznaPkd", usluga.RaportPKD);

            var pkd = usluga.GetPkdPodmiotu(wynik.PodmiotPelne.Regon);
            Assert.Equal("1071Z", pkd.PKD.Single(x => x.Przewazajace == 1).Kod);
        }

        [Fact]
        public void PoKrs()
        {
            var wynik = usluga.GetCompanyDataByKRS("0000481516");
            Assert.Equal("5273184622", wynik.PodmiotPelne.NIP);
        }

        [Fact]
        public void NieznanyNip()
        {
            var wynik = usluga.GetCompanyDataByNipId("1111111111");
            // A failed search leaves the type at Brak and the full report unset. A PKD lookup for
            // an unknown REGON returns an empty list rather than throwing.
            Assert.Equal(TypOsobyGus.Brak, wynik.TypOsobyGus);
            Assert.Null(wynik.PodmiotPelne);
            Assert.Equal("4", Assert.Single(wynik.Errors).ErrorCode);
            Assert.Equal("Nie znaleziono podmiotu dla podanych kryteriów wyszukiwania.", wynik.Errors.ToErrorMsg());
            Assert.Empty(usluga.GetPkdPodmiotu("000000000").PKD);
        }

        [Fact]
        public void RaportZbiorczy()
        {
            var dzien = usluga.GetRaportZbiorczy(new DateTime(2024, 3, 15));
            Assert.Empty(dzien.Errors);
            Assert.Equal(new[] { "142735817", "364729584" }, dzien.Dane.Select(x => x.Regon));

            // A day with no new entities comes back as error code 4, because the stub answers an
            // empty result with its error record, not an empty list.
            var pusty = usluga.GetRaportZbiorczy(new DateTime(2024, 3, 16));
            Assert.Equal("4", Assert.Single(pusty.Errors).ErrorCode);
        }

        [Fact]
        public void BlednyKlucz()
        {
            var zly = new BIRSearchService("zly-klucz", adres);
            // The stub returns an empty sid for a wrong key, so the exception is thrown before any
            // data call is made.
            var e = Assert.Throws<InvalidOperationException>(() => zly.GetCompanyDataByNipId("5273184622"));
            Assert.Contains("odrzucone", e.Message);
        }
    }
}
