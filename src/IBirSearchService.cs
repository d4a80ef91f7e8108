/*
 * Declares the person-type and method enums and the lookup contract: entity data by NIP, REGON or
 * KRS, a summary report for a date, and PKD data by REGON.
 */
using BIRService.Models;
using System;

namespace BIRService
{
    public enum TypOsobyGus
    {
        Brak,
        Fizyczna,
        Prawna

    }

    public enum Metoda
    {
        WyszkajPoNipRegonKrs,
        RaportZbiorczy,
        RaportPelnyPodmiotu,
        PkdPodmiotu
    }

    public interface IBIRSearchService
    {
        string RaportPKD { get; set; }

        DanePodmiotu GetCompanyDataByNipId(string vatId);
        DanePodmiotu GetCompanyDataByRegon(string regonId);
        DanePodmiotu GetCompanyDataByKRS(string krs);
        RaportZbiorczyItem GetRaportZbiorczy(DateTime dt);
        PkdPodmiotu GetPkdPodmiotu(string regon);
    }
}
