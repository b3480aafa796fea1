/*
 * Dialog that captures one absence for an active staff member. The constructor binds the sorted
 * active personnel and the absence types, applies the theme, then either assigns a fresh id with
 * today's dates or loads an existing absence. Clicking Valider checks that a person is selected
 * and that the end date is not before the start date. It then replaces AbsenceSaisie and closes
 * with OK, so callers should read AbsenceSaisie only after an OK result.
 */
using GestionPlanningPersonnel.Core.Models;
using PB.BZH.Licensing.UI.Theming;

namespace GestionPlanningPersonnel.UI.Forms;

/// <summary>
/// Saisie d'une absence du personnel.
/// </summary>
public partial class AbsencePersonnelForm : Form
{
    #region Champs privés

    /// <summary>
    /// Fixed in the constructor so that editing keeps the absence's identity while creation gets a
    /// new Guid.
    /// </summary>
    private readonly Guid _absenceId;
    private readonly List<Personnel> _personnels;

    #endregion

    #region Propriétés

    /// <summary>
    /// Absence saisie (renseignée lors de la fermeture avec « Valider »).
    /// </summary>
    public AbsencePersonnel AbsenceSaisie { get; private set; } = new();

    #endregion

    #region Constructeur

    /// <summary>
    /// Initialise la boîte de dialogue. Sans absence fournie, elle fonctionne en mode création.
    /// </summary>
    public AbsencePersonnelForm(IEnumerable<Personnel> personnels, AbsencePersonnel? absence = null)
    {
        InitializeComponent();

        // Sorted by last name, then first name; inactive staff are left out of the list.
        _personnels = personnels.Where(p => p.Actif).OrderBy(p => p.Nom).ThenBy(p => p.Prenom).ToList();
        cboPersonnel.DataSource = _personnels;
        cboPersonnel.DisplayMember = nameof(Personnel.NomComplet);
        cboPersonnel.ValueMember = nameof(Personnel.Id);
        cboPersonnel.DropDownStyle = ComboBoxStyle.DropDownList;

        // The combo holds boxed TypeAbsence values, which is what lets the click handler cast
        // SelectedItem straight back to the enum.
        cboTypeAbsence.DataSource = Enum.GetValues<TypeAbsence>();
        cboTypeAbsence.DropDownStyle = ComboBoxStyle.DropDownList;

        dtpDateDebut.Format = DateTimePickerFormat.Short;
        dtpDateFin.Format = DateTimePickerFormat.Short;

        // Only Valider gets a handler here; Annuler relies on the form's CancelButton setting.
        btnValider.Click += btnValider_Click;

        // Applique le thème sombre de l'application.
        ThemeManager.ApplyDarkTheme(this);
        ThemeManager.StyleDarkButtons(this);
        ThemeManager.ApplyDarkTitleBar(this);

        if (absence == null)
        {
            _absenceId = Guid.NewGuid();
            cboTypeAbsence.SelectedItem = TypeAbsence.Conge;
            dtpDateDebut.Value = DateTime.Today;
            dtpDateFin.Value = DateTime.Today;
        }
        else
        {
            _absenceId = absence.Id;
            Text = "Modifier une absence";
            cboPersonnel.SelectedValue = absence.PersonnelId;
            cboTypeAbsence.SelectedItem = absence.Type;
            // The stored DateOnly becomes midnight for the picker; DateOnly.FromDateTime on
            // validation drops any time part again.
            dtpDateDebut.Value = absence.DateDebut.ToDateTime(TimeOnly.MinValue);
            dtpDateFin.Value = absence.DateFin.ToDateTime(TimeOnly.MinValue);
            txtCommentaire.Text = absence.Commentaire;
        }
    }

    #endregion

    #region Événements

    private void btnValider_Click(object? sender, EventArgs e)
    {
        if (cboPersonnel.SelectedItem is not Personnel personnel)
        {
            MessageBox.Show(this, "Sélectionnez un membre du personnel.", "Saisie incomplète",
                MessageBoxButtons.OK, MessageBoxIcon.Information);
            return;
        }

        var debut = DateOnly.FromDateTime(dtpDateDebut.Value);
        var fin = DateOnly.FromDateTime(dtpDateFin.Value);
        // Equal dates pass, so a one-day absence has DateDebut equal to DateFin.
        if (fin < debut)
        {
            MessageBox.Show(this, "La date de fin doit être postérieure ou égale à la date de début.", "Période incorrecte",
                MessageBoxButtons.OK, MessageBoxIcon.Information);
            dtpDateFin.Focus();
            return;
        }

        // A new instance is built on each validation rather than mutating the previous one.
        AbsenceSaisie = new AbsencePersonnel
        {
            Id = _absenceId,
            PersonnelId = personnel.Id,
            Type = (TypeAbsence)cboTypeAbsence.SelectedItem!,
            DateDebut = debut,
            DateFin = fin,
            Commentaire = txtCommentaire.Text.Trim()
        };
        DialogResult = DialogResult.OK;
        Close();
    }

    #endregion
}
