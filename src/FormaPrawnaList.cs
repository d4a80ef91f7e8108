/*
 * Maps three-digit legal-form codes to their Polish descriptions. The table is built once, on the
 * first read of FormyPrawne, and that same dictionary instance is reused afterwards.
 * GetFormaPrawnaName is the lookup for callers: it returns an empty string for an unknown code
 * instead of throwing.
 */
using System.Collections.Generic;

namespace BIRService
{
    /// <summary>
    /// Static, so every caller in the process shares one table.
    /// </summary>
    public static class FormaPrawnaList
    {
        /// <summary>
        /// Stays null until the first read of FormyPrawne; all later reads return this same
        /// instance.
        /// </summary>
        private static Dictionary<string, string> formyprawne;

        /// <summary>
        /// Returns the live dictionary, not a copy, so an Add or Remove done by any caller changes
        /// what every later GetFormaPrawnaName call sees.
        /// </summary>
        public static Dictionary<string, string> FormyPrawne
        {
            get
            {
                // The null check defers building the table until a lookup actually happens; once
                // set, the field is never reset.
                if(formyprawne == null)
                {
                    formyprawne = LoadFormyPrawne();
                }

                return formyprawne;
            }
        }

        /// <summary>
        /// Builds a new dictionary on every call; only the FormyPrawne getter calls it, and only
        /// while the field is null.
        /// </summary>
        private static Dictionary<string, string> LoadFormyPrawne()
        {
            // Keys keep their leading zeros and use the default ordinal comparer, so "019" matches
            // but "19" or " 019" does not. Descriptions are stored verbatim, including the
            // trailing and doubled spaces a few of them carry, so callers comparing text may need
            // to trim. The initializer uses Add, so a repeated key would throw ArgumentException
            // when the table is first built.
            return new Dictionary<string, string>() {
	        {"019","SPÓŁKI CYWILNE PROWADZĄCE DZIAŁALNOŚĆ NA PODSTAWIE  UMOWY ZAWARTEJ ZGODNIE Z KODEKSEM CYWILNYM "},
	        {"023","SPÓŁKI PRZEWIDZIANE W PRZEPISACH INNYCH USTAW NIŻ KODEKS SPÓŁEK HANDLOWYCH I KODEKS CYWILNY LUB FORMY PRAWNE, DO KTÓRYCH STOSUJE SIĘ PRZEPISY O SPÓŁKACH"},
	        {"044","UCZELNIE"},
	        {"049","FUNDUSZE" },
	        {"050","KOŚCIÓŁ KATOLICKI" },
	        {"051","INNE KOŚCIOŁY I ZWIĄZKI WYZNANIOWE" },
	        {"053","EUROPEJSKIE UGRUPOWANIA WSPÓŁPRACY TERYTORIALNEJ" },
	        {"055","STOWARZYSZENIA NIEWPISANE DO KRS" },
	        {"060","ORGANIZACJE SPOŁECZNE ODDZIELNIE NIEWYMIENIONE NIEWPISANE DO KRS" },
	        {"070","PARTIE POLITYCZNE" },
	        {"076","SAMORZĄD GOSPODARCZY I ZAWODOWY NIEWPISANY DO KRS" },
	        {"080","PRZEDSTAWICIELSTWA ZAGRANICZNE" },
	        {"085","WSPÓLNOTY MIESZKANIOWE" },
	        {"099","OSOBY FIZYCZNE PROWADZĄCE DZIAŁALNOŚĆ GOSPODARCZĄ" },
	        {"114","EUROPEJSKIE ZGRUPOWANIA INTERESÓW GOSPODARCZYCH" },
	        {"115","SPÓŁKI PARTNERSKIE" },
	        {"116","SPÓŁKI AKCYJNE" },
	        {"117","SPÓŁKI Z OGRANICZONĄ ODPOWIEDZIALNOŚCIĄ" },
	        {"118","SPÓŁKI JAWNE" },
	        {"120","SPÓŁKI KOMANDYTOWE" },
	        {"121","SPÓŁKI KOMANDYTOWO - AKCYJNE" },
	        {"122","SPÓŁKI EUROPEJSKIE" },
	        {"124","PRZEDSIĘBIORSTWA PAŃSTWOWE" },
	        {"126","TOWARZYSTWA UBEZPIECZEŃ WZAJEMNYCH" },
	        {"132","INSTYTUCJE GOSPODARKI BUDŻETOWEJ" },
	        {"133","ZWIĄZKI ZAWODOWE ROLNIKÓW INDYWIDUALNYCH" },
	        {"134","TOWARZYSTWA REASEKURACJI WZAJEMNEJ" },
	        {"135","GŁÓWNE ODDZIAŁY ZAGRANICZNYCH ZAKŁADÓW REASEKURACJI " },
	        {"136","GŁÓWNE ODDZIAŁY ZAGRANICZNYCH ODDZIAŁÓW UBEZPIECZEŃ" },
	        {"137","OGÓLNOKRAJOWE ZRZESZENIA MIĘDZYBRANŻOWE" },
	        {"138","OGÓLNOKRAJOWE ZWIĄZKI MIĘDZYBRANŻOWE" },
	        {"140","SPÓŁDZIELNIE" },
	        {"141","JEDNOSTKI BADAWCZO-ROZWOJOWE" },
	        {"142","SPÓŁDZIELNIE EUROPEJSKIE" },
	        {"143","ZWIĄZKI ROLNIKÓW, KÓŁEK I ORGANIZACJI ROLNICZYCH " },
	        {"145","ZWIĄZKI ROLNICZYCH ZRZESZEŃ BRANŻOWYCH" },
	        {"146","SAMODZIELNE PUBLICZNE ZAKŁADY OPIEKI ZDROWOTNEJ" },
	        {"147","CECHY RZEMIEŚLNICZE" },
	        {"148","FUNDACJE" },
	        {"152","IZBY RZEMIEŚLNICZE" },
	        {"154","ZWIĄZEK RZEMIOSŁA POLSKIEGO" },
	        {"155","STOWARZYSZENIA" },
	        {"156","ZWIĄZKI STOWARZYSZEŃ" },
	        {"157","STOWARZYSZENIA KULTURY FIZYCZNEJ" },
	        {"158","ZWIĄZKI SPORTOWE" },
	        {"159","POLSKIE ZWIĄZKI SPORTOWE" },
	        {"160","INNE ORGANIZACJE SPOŁECZNE LUB ZAWODOWE" },
	        {"161","KOLUMNY TRANSPORTU SANITARNEGO" },
	        {"162","STOWARZYSZENIA KULTURY FIZYCZNEJ O ZASIĘGU OGÓLNOKRAJOWYM" },
	        {"163","ZRZESZENIE HANDLU I USŁUG" },
	        {"164","ZRZESZENIE TRANSPORTU" },
	        {"165","INSTYTUTY BADAWCZE" },
	        {"166","OGÓLNOKRAJOWE REPREZENTACJE ZRZESZEŃ HANDLU I USŁUG" },
	        {"167","OGÓLNOKRAJOWE REPREZENTACJE ZRZESZEŃ TRANSPORTU" },
	        {"168","INNE ORGANIZACJE PODMIOTÓW GOSPODARCZYCH" },
	        {"169","IZBY GOSPODARCZE" },
	        {"171","PRZEDSIĘBIORSTWA ZAGRANICZNE" },
	        {"172","ZWIĄZKI ZAWODOWE" },
	        {"174","ZWIĄZKI PRACODAWCÓW" },
	        {"175","FEDERACJE/KONFEDERACJE ZWIĄZKÓW PRACODAWCÓW" },
	        {"177","KÓŁKA ROLNICZE" },
	        {"178","ROLNICZE ZRZESZENIA BRANŻOWE" },
	        {"179","ODDZIAŁY ZAGRANICZNYCH PRZEDSIĘBIORCÓW " },
	        {"180","SPÓŁDZIELCZE KASY OSZCZĘDNOŚCIOWO-KREDYTOWE" },
	        {"181","STOWARZYSZENIA OGRODOWE" },
	        {"182","ZWIĄZKI STOWARZYSZEŃ OGRODOWYCH" },
	        {"183","JEDNOSTKI TERENOWE STOWARZYSZEŃ POSIADAJĄCE OSOBOWOŚĆ PRAWNĄ" },
	        {"184","JEDNOSTKI ORGANIZACYJNE ZWIĄZKÓW ZAWODOWYCH POSIADAJĄCE OSOBOWOŚĆ PRAWNĄ" },
	        {"381","PRZEDSZKOLA PUBLICZNE" },
	        {"382","PRZEDSZKOLA NIEPUBLICZNE" },
	        {"383","PUBLICZNE SZKOŁY  PODSTAWOWE" },
	        {"384","PUBLICZNE  GIMNAZJA" },
	        {"385","PUBLICZNE SZKOŁY PONADPODSTAWOWE" },
	        {"386","PUBLICZNE SZKOŁY PONADGIMNAZJALNE" },
	        {"387","PUBLICZNE SZKOŁY  ARTYSTYCZNE" },
	        {"388","NIEPUBLICZNE SZKOŁY  PODSTAWOWE" },
	        {"389","NIEPUBLICZNE GIMNAZJA" },
	        {"390","NIEPUBLICZNE SZKOŁY PONADPODSTAWOWE" },
	        {"391","NIEPUBLICZNE SZKOŁY  PONADGIMNAZJALNE" },
	        {"392","NIEPUBLICZNE SZKOŁY  ARTYSTYCZNE" },
	        {"393","PUBLICZNE PLACÓWKI SYSTEMU OŚWIATY" },
	        {"394","NIEPUBLICZNE PLACÓWKI SYSTEMU OŚWIATY" },
	        {"395","INNE PUBLICZNE JEDNOSTKI ORGANIZACYJNE SYSTEMU OŚWIATY " },
	        {"396","INNE NIEPUBLICZNE JEDNOSTKI ORGANIZACYJNE SYSTEMU OŚWIATY " },
	        {"397","PUBLICZNE ZESPOŁY SZKÓŁ I PLACÓWEK SYSTEMU OŚWIATY " },
	        {"398","NIEPUBLICZNE ZESPOŁY SZKÓŁ I PLACÓWEK SYSTEMU OŚWIATY " },
	        {"401","ORGANY WŁADZY,ADMINISTRACJI RZĄDOWEJ" },
	        {"402","ORGANY KONTROLI PAŃSTWOWEJ I OCHRONY PRAWA" },
	        {"403","WSPÓLNOTY SAMORZĄDOWE" },
	        {"406","SĄDY I TRYBUNAŁY" },
	        {"409","SKARB PAŃSTWA" },
	        {"428","PAŃSTWOWE JEDNOSTKI ORGANIZACYJNE" },
	        {"429","GMINNE SAMORZĄDOWE JEDNOSTKI ORGANIZACYJNE" },
	        {"430","POWIATOWE SAMORZĄDOWE JEDNOSTKI ORGANIZACYJNE" },
	        {"431","WOJEWÓDZKIE SAMORZĄDOWE JEDNOSTKI ORGANIZACYJNE" },
	        {"439","INNE PAŃSTWOWE LUB SAMORZĄDOWE OSOBY PRAWNE W ROZUMIENIU ART. 9 PKT 14 USTAWY Z DNIA 27 SIERPNIA 2009 R. O FINANSACH PUBLICZNYCH (DZ. U. Z 2013 POZ. 885, Z PÓŹN. ZM.)" },
            {"999","BEZ SZCZEGÓLNEJ FORMY PRAWNEJ"}
                                        };
        }

        /// <summary>
        /// Returns the description for kod, or an empty string when the code is absent; for example
        /// "044" returns "UCZELNIE", while "44" returns an empty string because keys are matched
        /// exactly.
        /// </summary>
        public static string GetFormaPrawnaName(string kod)
        {
            // A null kod makes ContainsKey throw ArgumentNullException, so the empty-string
            // fallback covers only missing keys, not null ones.
            if (!FormyPrawne.ContainsKey(kod))
            {
                return string.Empty;
            }

            // This second lookup always succeeds because the key was just found in the same table.
            return FormyPrawne[kod];
        }
    }
}
