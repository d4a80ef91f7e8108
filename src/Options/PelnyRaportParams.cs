/*
 * Regon and report name for a PelnyRaport request; both start empty.
 */
using System;

namespace BIRService.Options
{
    public class PelnyRaportParams
    {
        public string Regon { get; set; } = String.Empty;
        public string RaportName { get; set; } = String.Empty;
    }
}
