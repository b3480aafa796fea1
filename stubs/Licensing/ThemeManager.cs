// Stand-in for the dark theme of the maker's licensing library (PB.BZH.Licensing.UI.Theming),
// which cannot be had here: dark colours on the forms and their controls, flat dark buttons.
namespace PB.BZH.Licensing.UI.Theming;

public static class ThemeManager
{
    private static readonly Color Fond = Color.FromArgb(37, 37, 38);
    private static readonly Color FondSaisie = Color.FromArgb(51, 51, 55);
    private static readonly Color Texte = Color.FromArgb(230, 230, 230);
    private static readonly Color Bouton = Color.FromArgb(62, 62, 66);
    private static readonly Color Bordure = Color.FromArgb(0, 122, 204);

    public static void ApplyDarkTheme(Form form) => Appliquer(form);

    private static void Appliquer(Control controle)
    {
        // Date pickers keep their own colours: Mono paints their box white whatever BackColor says.
        if (controle is not DateTimePicker)
        {
            controle.ForeColor = Texte;
            controle.BackColor = controle is TextBoxBase or ListControl or NumericUpDown ? FondSaisie : Fond;
        }

        if (controle is DataGridView grille)
        {
            grille.BackgroundColor = Fond;
            grille.GridColor = Bouton;
            grille.EnableHeadersVisualStyles = false;
            grille.ColumnHeadersDefaultCellStyle.BackColor = Bouton;
            grille.ColumnHeadersDefaultCellStyle.ForeColor = Texte;
            grille.DefaultCellStyle.BackColor = FondSaisie;
            grille.DefaultCellStyle.ForeColor = Texte;
        }
        else if (controle is ToolStrip barre)
        {
            foreach (ToolStripItem element in barre.Items)
                AppliquerMenu(element);
        }

        foreach (Control enfant in controle.Controls)
            Appliquer(enfant);
    }

    private static void AppliquerMenu(ToolStripItem element)
    {
        element.BackColor = Fond;
        element.ForeColor = Texte;
        if (element is ToolStripDropDownItem menu)
        {
            foreach (ToolStripItem sousElement in menu.DropDownItems)
                AppliquerMenu(sousElement);
        }
    }

    public static void StyleDarkButtons(Control parent)
    {
        foreach (Control controle in parent.Controls)
        {
            if (controle is Button bouton)
            {
                bouton.FlatStyle = FlatStyle.Flat;
                bouton.BackColor = Bouton;
                bouton.ForeColor = Texte;
                bouton.FlatAppearance.BorderColor = Bordure;
            }

            StyleDarkButtons(controle);
        }
    }

    /// <summary>
    /// The title bar belongs to the window manager here, which this theme does not reach.
    /// </summary>
    public static void ApplyDarkTitleBar(Form form)
    {
    }

    /// <summary>
    /// The form's padding around the main panel shows as the dialog's coloured border.
    /// </summary>
    public static void ApplyDarkDialogBorder(Form form, Control panneau)
    {
        form.BackColor = Bordure;
        panneau.BackColor = Fond;
    }
}
