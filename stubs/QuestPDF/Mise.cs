// Stand-in for QuestPDF (not served by the package registry here): the layout. Each element
// measures itself for a width and draws itself with PDFsharp; columns and tables are cut into
// horizontal slices so that the content flows onto further pages.
using PdfSharp.Drawing;
using QuestPDF.Infrastructure;

namespace QuestPDF.Fluent;

/// <summary>
/// A horizontal slice of content that is never split across pages, drawn at (x, y).
/// </summary>
internal sealed class Tranche
{
    public Tranche(float hauteur, Action<Dessin, float, float> dessiner, Tranche? enTete = null)
    {
        Hauteur = hauteur;
        Dessiner = dessiner;
        EnTete = enTete;
    }

    public float Hauteur { get; }
    public Action<Dessin, float, float> Dessiner { get; }
    /// <summary>
    /// Drawn first when this slice opens a page, such as a table's header row.
    /// </summary>
    public Tranche? EnTete { get; }
}

internal sealed class Dessin
{
    public Dessin(XGraphics graphique, int page, int nombrePages)
    {
        Graphique = graphique;
        Page = page;
        NombrePages = nombrePages;
    }

    public XGraphics Graphique { get; }
    public int Page { get; }
    public int NombrePages { get; }

    public static XColor Couleur(string hexa)
    {
        // An eight-digit #AARRGGBB colour keeps only its low 24 bits here, so its alpha is
        // dropped, while QuestPDF honours it.
        var valeur = Convert.ToInt32(hexa.TrimStart('#'), 16);
        return XColor.FromArgb((valeur >> 16) & 0xFF, (valeur >> 8) & 0xFF, valeur & 0xFF);
    }
}

internal abstract class Element
{
    public abstract float Mesurer(float largeur);

    /// <summary>
    /// The width the element needs, at most largeurMax; aligned content is given this width.
    /// </summary>
    public virtual float LargeurNaturelle(float largeurMax) => largeurMax;

    public abstract void Dessiner(Dessin dessin, float x, float y, float largeur, float hauteur);

    public virtual IEnumerable<Tranche> Trancher(float largeur)
    {
        var hauteur = Mesurer(largeur);
        // An element without its own Trancher, such as a Texte block or a Rangee, comes as one
        // slice and is never split across pages, whereas QuestPDF can break a long text between
        // its lines onto the next page.
        yield return new Tranche(hauteur, (dessin, x, y) => Dessiner(dessin, x, y, largeur, hauteur));
    }
}

internal sealed class Conteneur : Element, IContainer
{
    public Conteneur(TextStyle style, Element? proprietaire = null)
    {
        Style = style;
        Proprietaire = proprietaire;
    }

    public TextStyle Style { get; }
    /// <summary>
    /// The wrapper whose inside this container is, so BorderColor can find its Border.
    /// </summary>
    public Element? Proprietaire { get; }
    public Element? Contenu { get; set; }

    public override float Mesurer(float largeur) => Contenu?.Mesurer(largeur) ?? 0;
    public override float LargeurNaturelle(float largeurMax) => Contenu?.LargeurNaturelle(largeurMax) ?? 0;
    public override void Dessiner(Dessin dessin, float x, float y, float largeur, float hauteur)
        => Contenu?.Dessiner(dessin, x, y, largeur, hauteur);
    public override IEnumerable<Tranche> Trancher(float largeur)
        => Contenu?.Trancher(largeur) ?? Enumerable.Empty<Tranche>();
}

internal abstract class Emballage : Element
{
    protected Emballage(TextStyle style) => Interieur = new Conteneur(style, this);

    public Conteneur Interieur { get; }

    public override float Mesurer(float largeur) => Interieur.Mesurer(largeur);
    public override float LargeurNaturelle(float largeurMax) => Interieur.LargeurNaturelle(largeurMax);
    public override void Dessiner(Dessin dessin, float x, float y, float largeur, float hauteur)
        => Interieur.Dessiner(dessin, x, y, largeur, hauteur);
}

internal sealed class Marge : Emballage
{
    private readonly float _gauche, _haut, _droite, _bas;

    public Marge(TextStyle style, float gauche, float haut, float droite, float bas) : base(style)
        => (_gauche, _haut, _droite, _bas) = (gauche, haut, droite, bas);

    public override float Mesurer(float largeur) => Interieur.Mesurer(largeur - _gauche - _droite) + _haut + _bas;

    public override float LargeurNaturelle(float largeurMax)
        => Interieur.LargeurNaturelle(largeurMax - _gauche - _droite) + _gauche + _droite;

    public override void Dessiner(Dessin dessin, float x, float y, float largeur, float hauteur)
        => Interieur.Dessiner(dessin, x + _gauche, y + _haut, largeur - _gauche - _droite, hauteur - _haut - _bas);

    /// <summary>
    /// The top margin goes with the first slice and the bottom one with the last.
    /// </summary>
    public override IEnumerable<Tranche> Trancher(float largeur)
    {
        var tranches = Interieur.Trancher(largeur - _gauche - _droite).ToList();
        if (tranches.Count == 0)
            return base.Trancher(largeur);

        return tranches.Select((tranche, index) => Decaler(tranche,
            index == 0 ? _haut : 0,
            index == tranches.Count - 1 ? _bas : 0));
    }

    private Tranche Decaler(Tranche tranche, float haut, float bas)
        => new(tranche.Hauteur + haut + bas,
            (dessin, x, y) => tranche.Dessiner(dessin, x + _gauche, y + haut),
            tranche.EnTete is null ? null : Decaler(tranche.EnTete, 0, 0));
}

internal sealed class Alignement : Emballage
{
    private readonly float _position;

    /// <summary>
    /// position: 0.5 centres the content, 1 puts it against the right edge.
    /// </summary>
    public Alignement(TextStyle style, float position) : base(style) => _position = position;

    public override float Mesurer(float largeur) => Interieur.Mesurer(Interieur.LargeurNaturelle(largeur));

    public override void Dessiner(Dessin dessin, float x, float y, float largeur, float hauteur)
    {
        var largeurContenu = Interieur.LargeurNaturelle(largeur);
        Interieur.Dessiner(dessin, x + (largeur - largeurContenu) * _position, y, largeurContenu, hauteur);
    }
}

internal sealed class Fond : Emballage
{
    private readonly string _couleur;

    public Fond(TextStyle style, string couleur) : base(style) => _couleur = couleur;

    public override void Dessiner(Dessin dessin, float x, float y, float largeur, float hauteur)
    {
        dessin.Graphique.DrawRectangle(new XSolidBrush(Dessin.Couleur(_couleur)), x, y, largeur, hauteur);
        base.Dessiner(dessin, x, y, largeur, hauteur);
    }
}

internal sealed class Bordure : Emballage
{
    private readonly float _epaisseur;

    public Bordure(TextStyle style, float epaisseur) : base(style) => _epaisseur = epaisseur;

    public string Couleur { get; set; } = "#000000";

    public override void Dessiner(Dessin dessin, float x, float y, float largeur, float hauteur)
    {
        base.Dessiner(dessin, x, y, largeur, hauteur);
        dessin.Graphique.DrawRectangle(new XPen(Dessin.Couleur(Couleur), _epaisseur), x, y, largeur, hauteur);
    }
}

internal sealed class Trait : Element
{
    private readonly float _epaisseur;

    public Trait(float epaisseur) => _epaisseur = epaisseur;

    public string Couleur { get; set; } = "#000000";

    public override float Mesurer(float largeur) => _epaisseur;

    public override void Dessiner(Dessin dessin, float x, float y, float largeur, float hauteur)
        => dessin.Graphique.DrawLine(new XPen(Dessin.Couleur(Couleur), _epaisseur),
            x, y + _epaisseur / 2, x + largeur, y + _epaisseur / 2);
}

/// <summary>
/// The items of a column or a row, each taking the style of the container they were made in.
/// </summary>
internal abstract class Elements : Element
{
    private readonly TextStyle _style;
    protected readonly List<Conteneur> _elements = new();

    protected Elements(TextStyle style) => _style = style;

    public Conteneur Ajouter()
    {
        var element = new Conteneur(_style);
        _elements.Add(element);
        return element;
    }
}

internal sealed class Colonne : Elements
{
    public Colonne(TextStyle style) : base(style)
    {
    }

    public override float Mesurer(float largeur) => _elements.Sum(e => e.Mesurer(largeur));

    public override float LargeurNaturelle(float largeurMax)
        => _elements.Select(e => e.LargeurNaturelle(largeurMax)).DefaultIfEmpty(0).Max();

    public override void Dessiner(Dessin dessin, float x, float y, float largeur, float hauteur)
    {
        foreach (var element in _elements)
        {
            var hauteurElement = element.Mesurer(largeur);
            element.Dessiner(dessin, x, y, largeur, hauteurElement);
            y += hauteurElement;
        }
    }

    public override IEnumerable<Tranche> Trancher(float largeur) => _elements.SelectMany(e => e.Trancher(largeur));
}

internal sealed class Rangee : Elements
{
    public Rangee(TextStyle style) : base(style)
    {
    }

    public override float Mesurer(float largeur)
        => _elements.Select(e => e.Mesurer(largeur / _elements.Count)).DefaultIfEmpty(0).Max();

    public override void Dessiner(Dessin dessin, float x, float y, float largeur, float hauteur)
    {
        var largeurElement = largeur / _elements.Count;
        for (var index = 0; index < _elements.Count; index++)
            _elements[index].Dessiner(dessin, x + index * largeurElement, y, largeurElement, hauteur);
    }
}

internal sealed class Tableau : Element
{
    private readonly TextStyle _style;

    public Tableau(TextStyle style) => _style = style;

    public List<(bool Constante, float Valeur)> Colonnes { get; } = new();
    public List<Conteneur> CellulesEnTete { get; } = new();
    public List<Conteneur> Cellules { get; } = new();

    public Conteneur AjouterCellule(List<Conteneur> cellules)
    {
        var cellule = new Conteneur(_style);
        cellules.Add(cellule);
        return cellule;
    }

    /// <summary>
    /// Constant columns take their width; relative ones share what is left by their weights.
    /// </summary>
    private float[] Largeurs(float largeur)
    {
        var reste = largeur - Colonnes.Where(c => c.Constante).Sum(c => c.Valeur);
        var poids = Colonnes.Where(c => !c.Constante).Sum(c => c.Valeur);
        return Colonnes.Select(c => c.Constante ? c.Valeur : reste * c.Valeur / poids).ToArray();
    }

    /// <summary>
    /// Cells fill the columns from left to right, a new row starting every Colonnes.Count cells.
    /// </summary>
    private IEnumerable<List<Conteneur>> Lignes(List<Conteneur> cellules)
    {
        for (var index = 0; index < cellules.Count; index += Colonnes.Count)
            yield return cellules.Skip(index).Take(Colonnes.Count).ToList();
    }

    private static Tranche TrancherLignes(IEnumerable<List<Conteneur>> lignes, float[] largeurs, Tranche? enTete)
    {
        var mesures = lignes
            .Select(ligne => (Ligne: ligne, Hauteur: ligne.Select((c, i) => c.Mesurer(largeurs[i])).DefaultIfEmpty(0).Max()))
            .ToList();
        return new Tranche(mesures.Sum(m => m.Hauteur), (dessin, x, y) =>
        {
            foreach (var (ligne, hauteur) in mesures)
            {
                var xCellule = x;
                for (var index = 0; index < ligne.Count; index++)
                {
                    ligne[index].Dessiner(dessin, xCellule, y, largeurs[index], hauteur);
                    xCellule += largeurs[index];
                }
                y += hauteur;
            }
        }, enTete);
    }

    public override float Mesurer(float largeur) => Trancher(largeur).Sum(t => t.Hauteur);

    public override void Dessiner(Dessin dessin, float x, float y, float largeur, float hauteur)
    {
        foreach (var tranche in Trancher(largeur))
        {
            tranche.Dessiner(dessin, x, y);
            y += tranche.Hauteur;
        }
    }

    public override IEnumerable<Tranche> Trancher(float largeur)
    {
        var largeurs = Largeurs(largeur);
        Tranche? enTete = null;
        if (CellulesEnTete.Count > 0)
        {
            enTete = TrancherLignes(Lignes(CellulesEnTete), largeurs, null);
            yield return enTete;
        }

        foreach (var ligne in Lignes(Cellules))
            yield return TrancherLignes(new[] { ligne }, largeurs, enTete);
    }
}

internal enum SegmentSpecial
{
    Aucun,
    NumeroPage,
    NombrePages
}

internal sealed class Segment
{
    public Segment(string texte, SegmentSpecial special, TextStyle style)
    {
        Texte = texte;
        Special = special;
        Style = style;
    }

    public string Texte { get; }
    public SegmentSpecial Special { get; }
    public TextStyle Style { get; set; }
}

internal sealed class Texte : Element
{
    /// <summary>
    /// Measures text for the layout, before any page exists.
    /// </summary>
    private static readonly XGraphics Mesure = XGraphics.CreateMeasureContext(
        new XSize(2000, 2000), XGraphicsUnit.Point, XPageDirection.Downwards);

    private readonly TextStyle _style;
    private readonly List<Segment> _segments = new();

    public Texte(TextStyle style) => _style = style;

    public TextSpanDescriptor Ajouter(string texte, SegmentSpecial special)
    {
        var segment = new Segment(texte, special, _style);
        _segments.Add(segment);
        return new TextSpanDescriptor(segment);
    }

    private sealed record Morceau(string Texte, XFont Police, TextStyle Style, float Largeur);

    private sealed class LigneTexte
    {
        public List<Morceau> Morceaux { get; } = new();
        public float Largeur { get; set; }
        public float Hauteur { get; set; }
    }

    private static XFont Police(TextStyle style)
        => new(RenduPdf.FamillePolice, style.Taille, style.Gras ? XFontStyleEx.Bold : XFontStyleEx.Regular);

    private static float Largeur(string texte, XFont police) => (float)Mesure.MeasureString(texte, police).Width;

    /// <summary>
    /// Page numbers are measured as three digits until the page is drawn.
    /// </summary>
    private static string TexteSegment(Segment segment, Dessin? dessin) => segment.Special switch
    {
        SegmentSpecial.NumeroPage => dessin?.Page.ToString() ?? "999",
        SegmentSpecial.NombrePages => dessin?.NombrePages.ToString() ?? "999",
        _ => segment.Texte
    };

    /// <summary>
    /// Breaks the text into lines at spaces; a word wider than a whole line is cut where it
    /// reaches the edge.
    /// </summary>
    private List<LigneTexte> Composer(float largeurMax, Dessin? dessin)
    {
        var lignes = new List<LigneTexte> { new() };
        foreach (var segment in _segments)
        {
            var police = Police(segment.Style);
            var hauteurPolice = (float)police.GetHeight();
            // Only spaces are break points, so a '\n' in the text starts no new line, whereas
            // QuestPDF breaks lines there.
            var mots = System.Text.RegularExpressions.Regex.Split(TexteSegment(segment, dessin), "( )");
            var file = new Queue<string>(mots.Where(m => m.Length > 0));
            while (file.Count > 0)
            {
                var mot = file.Dequeue();
                var ligne = lignes[lignes.Count - 1];
                var largeur = Largeur(mot, police);
                if (ligne.Largeur + largeur > largeurMax + 0.01f && ligne.Morceaux.Count > 0)
                {
                    if (mot == " ")
                        continue;
                    lignes.Add(ligne = new LigneTexte());
                }

                if (largeur > largeurMax + 0.01f && mot.Length > 1)
                {
                    var longueur = mot.Length - 1;
                    while (longueur > 1 && Largeur(mot.Substring(0, longueur), police) > largeurMax)
                        longueur--;
                    var reste = new[] { mot.Substring(longueur) }.Concat(file).ToList();
                    file = new Queue<string>(reste);
                    mot = mot.Substring(0, longueur);
                    largeur = Largeur(mot, police);
                }

                ligne.Morceaux.Add(new Morceau(mot, police, segment.Style, largeur));
                ligne.Largeur += largeur;
                ligne.Hauteur = Math.Max(ligne.Hauteur, hauteurPolice);
            }

            var derniere = lignes[lignes.Count - 1];
            derniere.Hauteur = Math.Max(derniere.Hauteur, hauteurPolice);
        }

        return lignes;
    }

    public override float Mesurer(float largeur) => Composer(largeur, null).Sum(l => l.Hauteur);

    public override float LargeurNaturelle(float largeurMax)
        => Composer(largeurMax, null).Max(l => l.Largeur);

    public override void Dessiner(Dessin dessin, float x, float y, float largeur, float hauteur)
    {
        foreach (var ligne in Composer(largeur, dessin))
        {
            var xMorceau = x;
            foreach (var morceau in ligne.Morceaux)
            {
                dessin.Graphique.DrawString(morceau.Texte, morceau.Police,
                    new XSolidBrush(Dessin.Couleur(morceau.Style.Couleur)), xMorceau, y, XStringFormats.TopLeft);
                xMorceau += morceau.Largeur;
            }
            y += ligne.Hauteur;
        }
    }
}
