/*
 * Joins the Polish-language messages of a list of error models into one string, one message per
 * line.
 */
using BIRService.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BIRService
{
    public static class Extensions
    {
        public static string ToErrorMsg(this List<ErrorModel> errors)
        {
            return String.Join("\n", errors.Select(x => x.ErrorMessagePl));
        }
    }
}
