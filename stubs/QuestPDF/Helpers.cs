// Stand-in for QuestPDF (not served by the package registry here): page sizes and colours.
namespace QuestPDF.Helpers;

public sealed class PageSize
{
    public PageSize(float width, float height)
    {
        Width = width;
        Height = height;
    }

    /// <summary>
    /// In points (1/72 inch).
    /// </summary>
    public float Width { get; }
    public float Height { get; }

    public PageSize Landscape() => new(Math.Max(Width, Height), Math.Min(Width, Height));
}

public static class PageSizes
{
    public static PageSize A4 => new(595.4f, 841.9f);
}

public static class Colors
{
    public const string White = "#FFFFFF";
}
