/*
 * Pairs a start and a finish date that cannot be null, so each one reads as DateTime.MinValue
 * until it is set.
 */
using System;

namespace Weltador.Application.Prjmsp.Entities.Structures
{
    class EarlyDatesStructure
    {
        internal DateTime StartDate { get; set; }
        internal DateTime FinishDate { get; set; }
    }
}
