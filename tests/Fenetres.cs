using System.ComponentModel;
using GestionPlanningPersonnel.Core.Models;
using GestionPlanningPersonnel.UI;

namespace GestionPlanningPersonnel.Tests;

/// <summary>
/// What a user does in the program's windows: buttons, grids, the staff form.
/// </summary>
internal static class Fenetres
{
    public static void Cliquer(Form fenetre, string bouton)
    {
        var controle = Reflexion.Champ<Button>(fenetre, bouton);
        if (controle.Parent?.Parent is TabPage onglet)
            Reflexion.Champ<TabControl>(fenetre, "tabPrincipal").SelectedTab = onglet;
        controle.PerformClick();
    }

    public static void Menu(MainForm fenetre, string element)
        => Reflexion.Champ<ToolStripMenuItem>(fenetre, element).PerformClick();

    public static BindingList<Personnel> Personnels(MainForm fenetre)
        => Reflexion.Champ<BindingList<Personnel>>(fenetre, "_personnels");

    public static BindingList<LignePlanning> LignesPlanning(MainForm fenetre)
        => Reflexion.Champ<BindingList<LignePlanning>>(fenetre, "_lignesPlanning");

    public static BindingList<LigneRotation> LignesRotation(MainForm fenetre)
        => Reflexion.Champ<BindingList<LigneRotation>>(fenetre, "_lignesRotation");

    public static void SaisirPersonnel(Form formulaire, string nom, string telephone = "", string email = "",
        TypeContrat contrat = TypeContrat.CDI, decimal heures = 35)
    {
        Reflexion.Champ<TextBox>(formulaire, "txtNom").Text = nom;
        Reflexion.Champ<TextBox>(formulaire, "txtPrenom").Text = "Jeanne";
        Reflexion.Champ<TextBox>(formulaire, "txtNumeroTelephone").Text = telephone;
        Reflexion.Champ<TextBox>(formulaire, "txtAdresseEmail").Text = email;
        Reflexion.Champ<ComboBox>(formulaire, "cboTypeContrat").SelectedItem = contrat;
        Reflexion.Champ<NumericUpDown>(formulaire, "nudDureeHebdomadaire").Value = heures;
        Reflexion.Champ<Button>(formulaire, "btnValider").PerformClick();
    }

    /// <summary>
    /// Assigns the person in the row's combo cell. The user enters the cell (which starts the edit
    /// and keeps the value before it); the value is then set as the combo commits it on Windows,
    /// since Mono's combo cell does not turn the picked name into its value (README), and the
    /// edit is left without committing the combo's own text.
    /// </summary>
    public static void Affecter(MainForm fenetre, string nomGrille, int ligne, Guid? personnelId)
    {
        var grille = Reflexion.Champ<DataGridView>(fenetre, nomGrille);
        Reflexion.Champ<TabControl>(fenetre, "tabPrincipal").SelectedTab = (TabPage)grille.Parent;
        var colonne = grille.Columns.Cast<DataGridViewColumn>().Single(c => c is DataGridViewComboBoxColumn).Index;
        grille.CurrentCell = grille.Rows[ligne].Cells[colonne];
        grille.CurrentCell.Value = personnelId;
        grille.CancelEdit();
    }
}
