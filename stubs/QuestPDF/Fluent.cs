// Stand-in for QuestPDF (not served by the package registry here): the fluent descriptors and
// container methods that the program's PDF services call, building the layout of Mise.cs.
using QuestPDF.Helpers;
using QuestPDF.Infrastructure;

namespace QuestPDF.Fluent;

public sealed class Document
{
    private readonly List<PageDescriptor> _pages = new();

    private Document()
    {
    }

    public static Document Create(Action<DocumentDescriptor> handler)
    {
        var document = new Document();
        handler(new DocumentDescriptor(document._pages));
        return document;
    }

    public void GeneratePdf(string filePath) => RenduPdf.Generer(_pages, filePath);
}

public sealed class DocumentDescriptor
{
    private readonly List<PageDescriptor> _pages;

    internal DocumentDescriptor(List<PageDescriptor> pages) => _pages = pages;

    /// <summary>
    /// Each call starts a new page section, with its own header, content and footer.
    /// </summary>
    public void Page(Action<PageDescriptor> handler)
    {
        var page = new PageDescriptor();
        handler(page);
        _pages.Add(page);
    }
}

public sealed class PageDescriptor
{
    private TextStyle _style = TextStyle.Defaut;

    internal PageSize Format { get; private set; } = PageSizes.A4;
    internal float Marge { get; private set; }
    internal Conteneur EnTete { get; private set; } = new(TextStyle.Defaut);
    internal Conteneur Contenu { get; private set; } = new(TextStyle.Defaut);
    internal Conteneur PiedDePage { get; private set; } = new(TextStyle.Defaut);

    public void Size(PageSize pageSize) => Format = pageSize;

    public void Margin(float value, Unit unit) => Marge = unit == Unit.Centimetre ? value * 72f / 2.54f : value;

    /// <summary>
    /// Applies to the header, content and footer created after this call.
    /// </summary>
    public void DefaultTextStyle(Func<TextStyle, TextStyle> handler) => _style = handler(_style);

    /// <summary>
    /// Each area keeps the text style in force at the moment it is created, whereas QuestPDF
    /// applies the page's default text style to the whole page whatever the order of the calls.
    /// </summary>
    public IContainer Header() => EnTete = new Conteneur(_style);
    public IContainer Content() => Contenu = new Conteneur(_style);
    public IContainer Footer() => PiedDePage = new Conteneur(_style);
}

public sealed class ColumnDescriptor
{
    private readonly Colonne _colonne;

    internal ColumnDescriptor(Colonne colonne) => _colonne = colonne;

    public IContainer Item() => _colonne.Ajouter();
}

public sealed class RowDescriptor
{
    private readonly Rangee _rangee;

    internal RowDescriptor(Rangee rangee) => _rangee = rangee;

    /// <summary>
    /// This takes no weight, so every item of a row gets an equal share of its width; QuestPDF's
    /// RelativeItem accepts a size for unequal shares.
    /// </summary>
    public IContainer RelativeItem() => _rangee.Ajouter();
}

public sealed class TableDescriptor
{
    private readonly Tableau _tableau;

    internal TableDescriptor(Tableau tableau) => _tableau = tableau;

    public void ColumnsDefinition(Action<TableColumnsDefinitionDescriptor> handler)
        => handler(new TableColumnsDefinitionDescriptor(_tableau));

    /// <summary>
    /// Its rows are repeated at the top of every page the table runs onto.
    /// </summary>
    public void Header(Action<TableCellDescriptor> handler)
        => handler(new TableCellDescriptor(_tableau, _tableau.CellulesEnTete));

    public IContainer Cell() => _tableau.AjouterCellule(_tableau.Cellules);
}

public sealed class TableColumnsDefinitionDescriptor
{
    private readonly Tableau _tableau;

    internal TableColumnsDefinitionDescriptor(Tableau tableau) => _tableau = tableau;

    public void RelativeColumn(float size = 1) => _tableau.Colonnes.Add((false, size));
    public void ConstantColumn(float size) => _tableau.Colonnes.Add((true, size));
}

public sealed class TableCellDescriptor
{
    private readonly Tableau _tableau;
    private readonly List<Conteneur> _cellules;

    internal TableCellDescriptor(Tableau tableau, List<Conteneur> cellules)
    {
        _tableau = tableau;
        _cellules = cellules;
    }

    public IContainer Cell() => _tableau.AjouterCellule(_cellules);
}

public sealed class TextDescriptor
{
    private readonly Texte _texte;

    internal TextDescriptor(Texte texte) => _texte = texte;

    public TextSpanDescriptor Span(string text) => _texte.Ajouter(text, SegmentSpecial.Aucun);
    public TextSpanDescriptor CurrentPageNumber() => _texte.Ajouter(string.Empty, SegmentSpecial.NumeroPage);
    public TextSpanDescriptor TotalPages() => _texte.Ajouter(string.Empty, SegmentSpecial.NombrePages);
}

public sealed class TextSpanDescriptor
{
    private readonly Segment _segment;

    internal TextSpanDescriptor(Segment segment) => _segment = segment;

    public TextSpanDescriptor FontSize(float value)
    {
        _segment.Style = _segment.Style.FontSize(value);
        return this;
    }

    public TextSpanDescriptor Bold()
    {
        _segment.Style = _segment.Style.Bold();
        return this;
    }
}

public sealed class LineDescriptor
{
    private readonly Trait _trait;

    internal LineDescriptor(Trait trait) => _trait = trait;

    public LineDescriptor LineColor(string color)
    {
        _trait.Couleur = color;
        return this;
    }
}

public static class ContainerExtensions
{
    private static Conteneur C(IContainer container) => (Conteneur)container;

    private static IContainer Emballer(IContainer container, Emballage emballage)
    {
        // Here and in the methods below, setting Contenu silently replaces whatever the container
        // already held, whereas QuestPDF throws when a single-child container is given a second
        // child.
        C(container).Contenu = emballage;
        return emballage.Interieur;
    }

    public static void Column(this IContainer container, Action<ColumnDescriptor> handler)
    {
        var colonne = new Colonne(C(container).Style);
        C(container).Contenu = colonne;
        handler(new ColumnDescriptor(colonne));
    }

    public static void Row(this IContainer container, Action<RowDescriptor> handler)
    {
        var rangee = new Rangee(C(container).Style);
        C(container).Contenu = rangee;
        handler(new RowDescriptor(rangee));
    }

    public static void Table(this IContainer container, Action<TableDescriptor> handler)
    {
        var tableau = new Tableau(C(container).Style);
        C(container).Contenu = tableau;
        handler(new TableDescriptor(tableau));
    }

    public static IContainer AlignCenter(this IContainer container)
        => Emballer(container, new Alignement(C(container).Style, 0.5f));

    public static IContainer AlignRight(this IContainer container)
        => Emballer(container, new Alignement(C(container).Style, 1f));

    public static IContainer Padding(this IContainer container, float value)
        => Emballer(container, new Marge(C(container).Style, value, value, value, value));

    public static IContainer PaddingTop(this IContainer container, float value)
        => Emballer(container, new Marge(C(container).Style, 0, value, 0, 0));

    public static IContainer PaddingVertical(this IContainer container, float value)
        => Emballer(container, new Marge(C(container).Style, 0, value, 0, value));

    public static IContainer PaddingHorizontal(this IContainer container, float value)
        => Emballer(container, new Marge(C(container).Style, value, 0, value, 0));

    public static IContainer Background(this IContainer container, string color)
        => Emballer(container, new Fond(C(container).Style, color));

    public static IContainer Border(this IContainer container, float value)
        => Emballer(container, new Bordure(C(container).Style, value));

    /// <summary>
    /// Colours the border that the previous Border call made.
    /// </summary>
    public static IContainer BorderColor(this IContainer container, string color)
    {
        if (C(container).Proprietaire is Bordure bordure)
            bordure.Couleur = color;
        return container;
    }

    public static LineDescriptor LineHorizontal(this IContainer container, float size)
    {
        var trait = new Trait(size);
        C(container).Contenu = trait;
        return new LineDescriptor(trait);
    }

    public static IContainer Element(this IContainer container, Func<IContainer, IContainer> handler)
        => handler(container);

    public static IContainer DefaultTextStyle(this IContainer container, Func<TextStyle, TextStyle> handler)
    {
        var interieur = new Conteneur(handler(C(container).Style));
        C(container).Contenu = interieur;
        return interieur;
    }

    public static TextSpanDescriptor Text(this IContainer container, string text)
    {
        var texte = new Texte(C(container).Style);
        C(container).Contenu = texte;
        return new TextDescriptor(texte).Span(text);
    }

    public static void Text(this IContainer container, Action<TextDescriptor> handler)
    {
        var texte = new Texte(C(container).Style);
        C(container).Contenu = texte;
        handler(new TextDescriptor(texte));
    }
}
