/*
 * Formats a date as yyyy-MM-dd-HH.mm.ss, on a 24-hour clock with dots between the time parts.
 */
using System;
using System.Data.SqlTypes;
using System.Resources;

namespace Weltador.Application.Prjmsp.Globals
{
    public static class Extensions
    {
        public static String GetOracleDateTime(this DateTime selectedDateTime)
        {
            return selectedDateTime.ToString("yyyy-MM-dd-HH.mm.ss");
        }
    }
}
