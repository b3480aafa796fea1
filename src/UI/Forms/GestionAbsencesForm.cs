/*
 * Lets the user review, add, edit and delete staff absences in a grid, then hands back the final
 * list on confirmation. The data constructor sorts staff by surname then first name, wraps what
 * `Copier` returns for each absence in a display row with the resolved staff name, and fills the
 * bound list. Add and edit both go through `AbsencePersonnelForm` and store what `Copier` returns
 * from its `AbsenceSaisie`. `AbsencesConfigurees` is set only by `Valider`, so closing any other
 * way leaves it as the empty default.
 */
using GestionPlanningPersonnel.Core.Models;
using PB.BZH.Licensing.UI.Theming;
using System.ComponentModel;

namespace GestionPlanningPersonnel.UI.Forms;

public partial class GestionAbsencesForm : Form
{
    /// <summary>
    /// Being a `BindingList`, adds and removes show up in the bound grid without rebinding.
    /// </summary>
    private readonly BindingList<LigneAbsence> _lignesAbsences = [];
    private List<Personnel> _personnels = [];

    public IReadOnlyList<AbsencePersonnel> AbsencesConfigurees { get; private set; } = [];

    public GestionAbsencesForm()
    {
        InitializeComponent();
        // Turning off auto-generation keeps the grid to the five columns added below, rather than
        // one per public property of `LigneAbsence`, which would include the raw `Absence`.
        dgvAbsences.AutoGenerateColumns = false;
        dgvAbsences.Columns.Clear();
        ConfigurerGrille();
        dgvAbsences.DataSource = _lignesAbsences;

        ThemeManager.ApplyDarkTheme(this);
        ThemeManager.StyleDarkButtons(this);
        ThemeManager.ApplyDarkTitleBar(this);
        ThemeManager.ApplyDarkDialogBorder(this, pnlMain);
    }

    /// <summary>
    /// Chains to the parameterless constructor, so the grid is built and bound before any row is
    /// added.
    /// </summary>
    public GestionAbsencesForm(
        IEnumerable<Personnel> personnels,
        IEnumerable<AbsencePersonnel> absences) : this()
    {
        // `_personnels` must be filled before the loop, because `ObtenirNomPersonnel` searches it
        // to name each row.
        _personnels = personnels.OrderBy(p => p.Nom).ThenBy(p => p.Prenom).ToList();

        // Rows are ordered by start then end date only here. Later additions are appended at the
        // end, so the grid order can differ from the sorted result that `Valider` returns.
        foreach (var absence in absences.OrderBy(a => a.DateDebut).ThenBy(a => a.DateFin))
            _lignesAbsences.Add(new LigneAbsence(absence.Copier(), ObtenirNomPersonnel(absence.PersonnelId)));
    }

    private void ConfigurerGrille()
    {
        dgvAbsences.Columns.Add(new DataGridViewTextBoxColumn
        {
            DataPropertyName = nameof(LigneAbsence.Personnel),
            HeaderText = "Personnel",
            AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill,
            MinimumWidth = 180
        });

        dgvAbsences.Columns.Add(new DataGridViewTextBoxColumn
        {
            DataPropertyName = nameof(LigneAbsence.Type),
            HeaderText = "Type",
            Width = 130
        });

        dgvAbsences.Columns.Add(new DataGridViewTextBoxColumn
        {
            DataPropertyName = nameof(LigneAbsence.DateDebut),
            HeaderText = "Début",
            Width = 100
        });

        dgvAbsences.Columns.Add(new DataGridViewTextBoxColumn
        {
            DataPropertyName = nameof(LigneAbsence.DateFin),
            HeaderText = "Fin",
            Width = 100
        });

        dgvAbsences.Columns.Add(new DataGridViewTextBoxColumn
        {
            DataPropertyName = nameof(LigneAbsence.Commentaire),
            HeaderText = "Commentaire",
            AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill,
            MinimumWidth = 220
        });
    }

    private void btnAjouter_Click(object sender, EventArgs e)
    {
        using var form = new AbsencePersonnelForm(_personnels, null);
        if (form.ShowDialog(this) != DialogResult.OK)
            return;

        var absence = form.AbsenceSaisie.Copier();
        _lignesAbsences.Add(new LigneAbsence(absence, ObtenirNomPersonnel(absence.PersonnelId)));
    }

    private void btnModifier_Click(object sender, EventArgs e)
    {
        ModifierAbsenceSelectionnee();
    }

    private void dgvAbsences_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
    {
        // A double-click on the header row gives a `RowIndex` of -1 and is ignored.
        if (e.RowIndex >= 0)
            ModifierAbsenceSelectionnee();
    }

    private void ModifierAbsenceSelectionnee()
    {
        if (dgvAbsences.CurrentRow?.DataBoundItem is not LigneAbsence ligne)
            return;

        using var form = new AbsencePersonnelForm(_personnels, ligne.Absence);
        if (form.ShowDialog(this) != DialogResult.OK)
            return;

        // `LigneAbsence` raises no change notifications, so `ResetItem` is what makes the grid
        // re-read the edited row; without it the old values would stay on screen.
        ligne.MettreAJour(form.AbsenceSaisie.Copier(), ObtenirNomPersonnel(form.AbsenceSaisie.PersonnelId));
        var index = _lignesAbsences.IndexOf(ligne);
        if (index >= 0)
            _lignesAbsences.ResetItem(index);
    }

    private void btnSupprimer_Click(object sender, EventArgs e)
    {
        if (dgvAbsences.CurrentRow?.DataBoundItem is not LigneAbsence ligne)
            return;

        var resultat = MessageBox.Show(
            this,
            $"Supprimer l'absence de {ligne.Personnel} ?\n\n{ligne.Type} du {ligne.DateDebut} au {ligne.DateFin}",
            "Suppression d'une absence",
            MessageBoxButtons.YesNo,
            MessageBoxIcon.Question,
            MessageBoxDefaultButton.Button2);

        if (resultat != DialogResult.Yes)
            return;

        _lignesAbsences.Remove(ligne);
    }

    private void btnValider_Click(object sender, EventArgs e)
    {
        // The result is rebuilt from every current row, passed through `Copier` and sorted by
        // start then end date.
        AbsencesConfigurees = _lignesAbsences
            .Select(l => l.Absence.Copier())
            .OrderBy(a => a.DateDebut)
            .ThenBy(a => a.DateFin)
            .ToList();
        DialogResult = DialogResult.OK;
        Close();
    }

    /// <summary>
    /// Falls back to "Personnel inconnu" when the id matches no entry in `_personnels`.
    /// </summary>
    private string ObtenirNomPersonnel(Guid personnelId)
        => _personnels.FirstOrDefault(p => p.Id == personnelId)?.NomComplet ?? "Personnel inconnu";

    /// <summary>
    /// Display row for the grid: `Type`, `DateDebut`, `DateFin` and `Commentaire` are recomputed
    /// from `Absence` on each read, so they follow `MettreAJour`. Dates are shown as dd/MM/yyyy
    /// text.
    /// </summary>
    private sealed class LigneAbsence
    {
        public LigneAbsence(AbsencePersonnel absence, string personnel)
        {
            Absence = absence;
            Personnel = personnel;
        }

        public AbsencePersonnel Absence { get; private set; }
        public string Personnel { get; private set; }
        public string Type => Absence.LibelleType;
        public string DateDebut => Absence.DateDebut.ToString("dd/MM/yyyy");
        public string DateFin => Absence.DateFin.ToString("dd/MM/yyyy");
        public string? Commentaire => Absence.Commentaire;

        public void MettreAJour(AbsencePersonnel absence, string personnel)
        {
            Absence = absence;
            Personnel = personnel;
        }
    }
}
