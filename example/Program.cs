/*
 * Example: looks up an entity by NIP, REGON or KRS, or lists the new entities of a day.
 * Usage: <address> <key> nip|regon|krs <value>, or <address> <key> zbiorczy <yyyy-MM-dd>
 */
using BIRService;
using System;
using System.Globalization;

var usluga = new BIRSearchService(args[1], args[0]);

if (args[2] == "zbiorczy")
{
    var raport = usluga.GetRaportZbiorczy(DateTime.ParseExact(args[3], "yyyy-MM-dd", CultureInfo.InvariantCulture));
    if (raport.Errors.Count > 0)
    {
        Console.WriteLine(raport.Errors.ToErrorMsg());
        return;
    }
    foreach (var dane in raport.Dane)
    {
        Console.WriteLine(dane.Regon);
    }
    return;
}

var wynik = args[2] switch
{
    "nip" => usluga.GetCompanyDataByNipId(args[3]),
    "regon" => usluga.GetCompanyDataByRegon(args[3]),
    _ => usluga.GetCompanyDataByKRS(args[3])
};
if (wynik.Errors.Count > 0)
{
    Console.WriteLine(wynik.Errors.ToErrorMsg());
    return;
}

var podmiot = wynik.PodmiotPelne;
Console.WriteLine("Typ: " + wynik.TypOsobyGus);
Console.WriteLine("REGON: " + podmiot.Regon);
Console.WriteLine("NIP: " + podmiot.NIP);
Console.WriteLine("Nazwa: " + podmiot.Nazwa);
Console.WriteLine("Adres: " + podmiot.AdresLinia);
Console.WriteLine("Forma prawna: " + podmiot.FormaPrawna + " / " + FormaPrawnaList.GetFormaPrawnaName(podmiot.FormaPrawnaSzczegolowaSymbol));
foreach (var pkd in usluga.GetPkdPodmiotu(podmiot.Regon).PKD)
{
    Console.WriteLine((pkd.Przewazajace == 1 ? "* " : "  ") + pkd);
}
