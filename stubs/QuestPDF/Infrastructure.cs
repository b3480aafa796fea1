// Stand-in for QuestPDF (not served by the package registry here): the settings, units, text
// style and container types that the program's PDF services use. Rendering is done with PDFsharp.
namespace QuestPDF
{
    public static class Settings
    {
        /// <summary>
        /// Kept for the program's start; this replacement has no licence of its own to check.
        /// </summary>
        public static QuestPDF.Infrastructure.LicenseType? License { get; set; }
    }
}

namespace QuestPDF.Infrastructure
{
    public enum LicenseType
    {
        Professional
    }

    public enum Unit
    {
        Centimetre
    }

    /// <summary>
    /// A place in the layout that receives exactly one element; the fluent methods fill it.
    /// </summary>
    public interface IContainer
    {
    }

    public sealed class TextStyle
    {
        internal static readonly TextStyle Defaut = new(12, false, "#000000");

        private TextStyle(float taille, bool gras, string couleur)
        {
            Taille = taille;
            Gras = gras;
            Couleur = couleur;
        }

        internal float Taille { get; }
        internal bool Gras { get; }
        internal string Couleur { get; }

        public TextStyle FontSize(float value) => new(value, Gras, Couleur);
        public TextStyle Bold() => new(Taille, true, Couleur);
        public TextStyle FontColor(string color) => new(Taille, Gras, color);
    }
}
