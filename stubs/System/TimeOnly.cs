// Stand-in for System.TimeOnly, which .NET 6 brought and net48 lacks (no served package gives it).
// Only the members the program calls; parsing and formatting are left to DateTime.
using System.Globalization;

namespace System;

public readonly struct TimeOnly : IComparable, IComparable<TimeOnly>, IEquatable<TimeOnly>, IFormattable
{
    private readonly long _ticks;

    private TimeOnly(long ticks) => _ticks = ticks;

    /// <summary>
    /// Out-of-range hours or minutes are not rejected, since TimeSpan accepts values such as 25
    /// hours. .NET's TimeOnly constructor throws ArgumentOutOfRangeException for them.
    /// </summary>
    public TimeOnly(int hour, int minute) : this(new TimeSpan(hour, minute, 0).Ticks)
    {
    }

    public static TimeOnly MinValue => default;

    public TimeSpan ToTimeSpan() => new(_ticks);

    public static TimeOnly ParseExact(string s, string format, IFormatProvider? provider)
        => new(DateTime.ParseExact(s, format, provider, DateTimeStyles.NoCurrentDateDefault).TimeOfDay.Ticks);

    public static bool TryParseExact(string? s, string[] formats, IFormatProvider? provider, DateTimeStyles style, out TimeOnly result)
    {
        var ok = DateTime.TryParseExact(s, formats, provider, style | DateTimeStyles.NoCurrentDateDefault, out var date);
        result = ok ? new TimeOnly(date.TimeOfDay.Ticks) : default;
        return ok;
    }

    public string ToString(string? format, IFormatProvider? formatProvider)
        => new DateTime(_ticks).ToString(string.IsNullOrEmpty(format) ? "t" : format, formatProvider);
    public override string ToString() => ToString(null, null);

    public int CompareTo(TimeOnly other) => _ticks.CompareTo(other._ticks);
    public int CompareTo(object? obj) => obj is TimeOnly autre ? CompareTo(autre) : obj is null ? 1 : throw new ArgumentException(nameof(obj));
    public bool Equals(TimeOnly other) => _ticks == other._ticks;
    public override bool Equals(object? obj) => obj is TimeOnly autre && Equals(autre);
    public override int GetHashCode() => _ticks.GetHashCode();

    public static bool operator ==(TimeOnly a, TimeOnly b) => a._ticks == b._ticks;
    public static bool operator !=(TimeOnly a, TimeOnly b) => a._ticks != b._ticks;
    public static bool operator <(TimeOnly a, TimeOnly b) => a._ticks < b._ticks;
    public static bool operator >(TimeOnly a, TimeOnly b) => a._ticks > b._ticks;
    public static bool operator <=(TimeOnly a, TimeOnly b) => a._ticks <= b._ticks;
    public static bool operator >=(TimeOnly a, TimeOnly b) => a._ticks >= b._ticks;
}
