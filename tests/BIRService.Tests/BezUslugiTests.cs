/*
 * Tests of the parts that need no service: legal forms, error messages and the synonym reader.
 */
using BIRService.Models;
using System.Collections.Generic;
using System.IO;
using Xunit;

// The count of loaded assemblies in PkdFiz holds only while no other test runs beside it.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BIRService.Tests
{
    public class BezUslugiTests
    {
        [Fact]
        public void FormaPrawnaPoKodzie()
        {
            Assert.Equal("OSOBY FIZYCZNE PROWADZĄCE DZIAŁALNOŚĆ GOSPODARCZĄ", FormaPrawnaList.GetFormaPrawnaName("099"));
            // The code is matched exactly as given: "99" does not find the entry for "099" and
            // gives an empty string.
            Assert.Equal("", FormaPrawnaList.GetFormaPrawnaName("99"));
        }

        [Fact]
        public void BledyJednymTekstem()
        {
            var bledy = new List<ErrorModel> { new ErrorModel { ErrorMessagePl = "Pierwszy" }, new ErrorModel { ErrorMessagePl = "Drugi" } };
            // Each message appears in list order, joined by a bare "\n".
            Assert.Equal("Pierwszy\nDrugi", bledy.ToErrorMsg());
        }

        [Theory]
        [InlineData("praw")]
        [InlineData("fiz")]
        public void PodmiotPelnePrawIFiz(string p)
        {
            // Legal and natural persons name the REGON element differently (praw_regon14 and
            // fiz_regon9), and their other fields carry the prefix praw_ or fiz_. Both shapes must
            // fill the same PodmiotPelne properties; the postal code "80001" comes out as
            // "80-001".
            var regon = p == "praw" ? "praw_regon14" : "fiz_regon9";
            var xml = $"<dane><{regon}>123</{regon}><{p}_nazwa>Firma</{p}_nazwa><{p}_dataPowstania>2024-03-15</{p}_dataPowstania>"
                + $"<{p}_adSiedzMiejscowosc_Nazwa>Gdańsk</{p}_adSiedzMiejscowosc_Nazwa><{p}_adSiedzKodPocztowy>80001</{p}_adSiedzKodPocztowy></dane>";
            var podmiot = (PodmiotPelne)new XmlSynonymDeserializer(typeof(PodmiotPelne)).Deserialize(new StringReader(xml));
            Assert.Equal("123", podmiot.Regon);
            Assert.Equal("Firma", podmiot.Nazwa);
            Assert.Equal(new System.DateTime(2024, 3, 15), podmiot.DataPowstania);
            Assert.Equal("Gdańsk", podmiot.Miejscowosc);
            Assert.Equal("80-001", podmiot.KodPocztowyKreska);
        }

        [Fact]
        public void PkdFiz()
        {
            // PKD rows for a natural person use the fiz_pkd_ prefix, and each dane element becomes
            // one PKD item.
            var xml = "<root><dane><fiz_pkd_Kod>1071Z</fiz_pkd_Kod><fiz_pkd_Nazwa>PIECZYWO</fiz_pkd_Nazwa><fiz_pkd_Przewazajace>1</fiz_pkd_Przewazajace></dane></root>";
            var pkd = (PkdPodmiotu)new XmlSynonymDeserializer(typeof(PkdPodmiotu)).Deserialize(new StringReader(xml));
            var item = Assert.Single(pkd.PKD);
            Assert.Equal("1071Z", item.Kod);
            Assert.Equal("PIECZYWO", item.Nazwa);
            Assert.Equal(1, item.Przewazajace);

            // A synonym read again builds no new serializer assembly.
            var zestawy = System.AppDomain.CurrentDomain.GetAssemblies().Length;
            // Building a second reader for the same type must reuse the serializer from the first
            // read, so the number of loaded assemblies stays the same.
            new XmlSynonymDeserializer(typeof(PkdPodmiotu)).Deserialize(new StringReader(xml));
            Assert.Equal(zestawy, System.AppDomain.CurrentDomain.GetAssemblies().Length);
        }
    }
}
