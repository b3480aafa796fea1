// Stand-in for System.DateOnly, which .NET 6 brought and net48 lacks (no served package gives it).
// Only the members the program calls; the calendar work is left to DateTime.
using System.Globalization;

namespace System;

public readonly struct DateOnly : IComparable, IComparable<DateOnly>, IEquatable<DateOnly>, IFormattable
{
    private readonly int _numeroJour;

    private DateOnly(int numeroJour) => _numeroJour = numeroJour;

    public DateOnly(int year, int month, int day)
        : this((int)(new DateTime(year, month, day).Ticks / TimeSpan.TicksPerDay))
    {
    }

    public static DateOnly MinValue => default;

    /// <summary>
    /// Days since 1 January of year 1, as in .NET.
    /// </summary>
    public int DayNumber => _numeroJour;
    public int Year => ToDateTime(TimeOnly.MinValue).Year;
    public int Month => ToDateTime(TimeOnly.MinValue).Month;
    public int Day => ToDateTime(TimeOnly.MinValue).Day;
    public DayOfWeek DayOfWeek => ToDateTime(TimeOnly.MinValue).DayOfWeek;

    public static DateOnly FromDateTime(DateTime dateTime) => new((int)(dateTime.Ticks / TimeSpan.TicksPerDay));

    public DateTime ToDateTime(TimeOnly time) => new(_numeroJour * TimeSpan.TicksPerDay + time.ToTimeSpan().Ticks);

    /// <summary>
    /// There is no range check here: a sum before day 0 or past the last day gives a value that
    /// only fails when it is converted to a DateTime. .NET's DateOnly.AddDays throws
    /// ArgumentOutOfRangeException at once.
    /// </summary>
    public DateOnly AddDays(int value) => new(_numeroJour + value);

    public static DateOnly ParseExact(string s, string format, IFormatProvider? provider)
        => FromDateTime(DateTime.ParseExact(s, format, provider));

    public static bool TryParseExact(string? s, string format, IFormatProvider? provider, DateTimeStyles style, out DateOnly result)
    {
        var ok = DateTime.TryParseExact(s, format, provider, style, out var date);
        result = ok ? FromDateTime(date) : default;
        return ok;
    }

    public string ToString(string? format) => ToString(format, null);
    public string ToString(string? format, IFormatProvider? formatProvider)
        => ToDateTime(TimeOnly.MinValue).ToString(string.IsNullOrEmpty(format) ? "d" : format, formatProvider);
    public override string ToString() => ToString("d");

    public int CompareTo(DateOnly other) => _numeroJour.CompareTo(other._numeroJour);
    public int CompareTo(object? obj) => obj is DateOnly autre ? CompareTo(autre) : obj is null ? 1 : throw new ArgumentException(nameof(obj));
    public bool Equals(DateOnly other) => _numeroJour == other._numeroJour;
    public override bool Equals(object? obj) => obj is DateOnly autre && Equals(autre);
    public override int GetHashCode() => _numeroJour;

    public static bool operator ==(DateOnly a, DateOnly b) => a._numeroJour == b._numeroJour;
    public static bool operator !=(DateOnly a, DateOnly b) => a._numeroJour != b._numeroJour;
    public static bool operator <(DateOnly a, DateOnly b) => a._numeroJour < b._numeroJour;
    public static bool operator >(DateOnly a, DateOnly b) => a._numeroJour > b._numeroJour;
    public static bool operator <=(DateOnly a, DateOnly b) => a._numeroJour <= b._numeroJour;
    public static bool operator >=(DateOnly a, DateOnly b) => a._numeroJour >= b._numeroJour;
}
