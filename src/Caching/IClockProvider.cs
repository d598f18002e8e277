/*
 * Supplies the current time, its DateTimeKind, a flag for multiple-timezone support, and
 * normalization of DateTime values.
 */
using System;

namespace TelleLia.Caching
{
    public interface IClockProvider
    {

        DateTime Now { get; }

        DateTimeKind Kind { get; }

        bool SupportsMultipleTimezone { get; }

        DateTime Normalize(DateTime dateTime);
    }
}
