/*
 * Date and report name for a RaportZbiorczy request; Data defaults to DateTime.MinValue.
 */
using System;

namespace BIRService.Options
{
    public class RaportZbiorczyParams
    {
        public DateTime Data { get; set; }
        public string RaportName { get; set; } = String.Empty;
    }
}
