/*
 * A dialog shows which slot, service and staff member a shift belongs to, and fills in its start
 * and end times as HH:mm. On confirmation it either keeps those times, when the standard-hours box
 * is ticked, or replaces them with the typed ones once both read as hours and the end comes after
 * the start. The two public constructors only build the slot label, from a planning date or from a
 * template week, and then hand over to the private one. Callers read Debut, Fin and
 * UtiliserHoraireStandard after an OK result.
 */
using System.Globalization;
using GestionPlanningPersonnel.Core.Models;
using PB.BZH.Licensing.UI.Theming;

namespace GestionPlanningPersonnel.UI.Forms;

/// <summary>
/// Saisie des horaires d'un service, pour une date du planning ou pour une semaine type.
/// </summary>
public partial class ModificationHoraireForm : Form
{
    /// <summary>
    /// Debut and Fin hold the values given to the constructor until a valid typed pair replaces
    /// them, so with standard hours ticked they come back unchanged.
    /// </summary>
    public TimeOnly Debut { get; private set; }
    public TimeOnly Fin { get; private set; }
    public bool UtiliserHoraireStandard => chkHoraireStandard.Checked;

    public ModificationHoraireForm(LignePlanning ligne, string personnel, TimeOnly debut, TimeOnly fin)
        : this($"{ligne.Jour} {ligne.Date:dd/MM/yyyy}", ligne.Service, personnel, debut, fin)
    {
    }

    public ModificationHoraireForm(LigneRotation ligne, string personnel, TimeOnly debut, TimeOnly fin)
        : this($"Semaine type {ligne.Semaine} - {ligne.Jour}", ligne.Service, personnel, debut, fin)
    {
    }

    private ModificationHoraireForm(string creneau, string service, string personnel, TimeOnly debut, TimeOnly fin)
    {
        InitializeComponent();
        ThemeManager.ApplyDarkTheme(this);
        ThemeManager.StyleDarkButtons(this);
        ThemeManager.ApplyDarkTitleBar(this);
        ThemeManager.ApplyDarkDialogBorder(this, pnlMain);

        lblCreneauValeur.Text = creneau;
        lblServiceValeur.Text = service;
        lblPersonnelValeur.Text = personnel;
        Debut = debut;
        Fin = fin;
        txtDebut.Text = debut.ToString("HH:mm", CultureInfo.InvariantCulture);
        txtFin.Text = fin.ToString("HH:mm", CultureInfo.InvariantCulture);
    }

    private void chkHoraireStandard_CheckedChanged(object? sender, EventArgs e)
    {
        txtDebut.Enabled = !chkHoraireStandard.Checked;
        txtFin.Enabled = !chkHoraireStandard.Checked;
    }

    private void btnValider_Click(object? sender, EventArgs e)
    {
        // With the standard hours ticked, the typed hours are not used, so they are not checked.
        if (!chkHoraireStandard.Checked)
        {
            if (!ConfigurationHorairesForm.TryLireHeure(txtDebut.Text, out var debut))
            {
                AfficherErreur(txtDebut, "L'heure de début doit être saisie sous la forme HH:mm.");
                return;
            }

            if (!ConfigurationHorairesForm.TryLireHeure(txtFin.Text, out var fin))
            {
                AfficherErreur(txtFin, "L'heure de fin doit être saisie sous la forme HH:mm.");
                return;
            }

            // Equal times are refused too, and so is a service that runs past midnight: 22:00 to
            // 06:00 gives fin < debut.
            if (fin <= debut)
            {
                AfficherErreur(txtFin, "L'heure de fin doit être postérieure à l'heure de début.");
                return;
            }

            Debut = debut;
            Fin = fin;
        }

        // Reached either with standard hours ticked, which skips every check, or after both typed
        // times passed all three checks.
        DialogResult = DialogResult.OK;
        Close();
    }

    /// <summary>
    /// The dialog stays open because DialogResult is not set, and focus goes back to the box that
    /// holds the wrong value.
    /// </summary>
    private void AfficherErreur(TextBox zone, string message)
    {
        MessageBox.Show(this, message, "Horaire incorrect", MessageBoxButtons.OK, MessageBoxIcon.Information);
        zone.Focus();
    }
}
