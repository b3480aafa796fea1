/*
 * Edits a week of time slots in a grid bound to a list of text rows, seeded from existing
 * CreneauType values when the second constructor is used. The add and delete buttons change that
 * list, and the grid follows through binding. Valider checks every row in list order and stops at
 * the first bad one, showing a message and focusing the faulty cell. When all rows pass, they are
 * regrouped by day, sorted and numbered into CreneauxConfigures, and the dialog closes with OK.
 */
using System.ComponentModel;
using GestionPlanningPersonnel.Core.Models;
using PB.BZH.Licensing.UI.Theming;

namespace GestionPlanningPersonnel.UI.Forms;

public class ConfigurationHorairesForm : Form
{
    /// <summary>
    /// Times stay as text so the user can type freely; they are parsed only by Valider. A seeded
    /// row keeps its slot's Id, while a newly added row gets a fresh Guid, and that Id carries
    /// through to the output.
    /// </summary>
    private sealed class LigneHoraire
    {
        public Guid Id { get; init; } = Guid.NewGuid();
        public DayOfWeek Jour { get; set; }
        public string Service { get; set; } = string.Empty;
        public string Debut { get; set; } = "07:00";
        public string Fin { get; set; } = "14:30";
    }

    /// <summary>
    /// Item source for the day combo box, pairing the enum value (ValueMember) with its French
    /// label (DisplayMember).
    /// </summary>
    private sealed class OptionJour
    {
        public DayOfWeek Valeur { get; init; }
        public string Libelle { get; init; } = string.Empty;
    }

    private readonly BindingList<LigneHoraire> _horaires = new();

    /// <summary>
    /// Stays empty until Valider succeeds, so read it only after the dialog returns OK.
    /// </summary>
    public IReadOnlyList<CreneauType> CreneauxConfigures { get; private set; } = Array.Empty<CreneauType>();

    public ConfigurationHorairesForm()
    {
        InitializeComponent();
        ConfigurerGrille();
        dgvHoraires.DataSource = _horaires;
        ThemeManager.ApplyDarkTheme(this);
        ThemeManager.StyleDarkButtons(this);
        ThemeManager.ApplyDarkTitleBar(this);
        ThemeManager.ApplyDarkDialogBorder(this, pnlMain);
    }

    /// <summary>
    /// Chains to the default constructor so the grid exists and is bound before rows are added; a
    /// 7:05 start is shown as "07:05".
    /// </summary>
    public ConfigurationHorairesForm(IEnumerable<CreneauType> creneaux) : this()
    {
        foreach (var creneau in creneaux
                     .OrderBy(c => OrdreJour(c.Jour))
                     .ThenBy(c => c.Ordre))
        {
            _horaires.Add(new LigneHoraire
            {
                Id = creneau.Id,
                Jour = creneau.Jour,
                Service = creneau.Libelle,
                Debut = $"{creneau.Debut:HH:mm}",
                Fin = $"{creneau.Fin:HH:mm}"
            });
        }
    }

    private void btnAjouter_Click(object? sender, EventArgs e)
    {
        // Reuses the selected row's day, or Monday when no row is selected.
        var jour = (dgvHoraires.CurrentRow?.DataBoundItem as LigneHoraire)?.Jour ?? DayOfWeek.Monday;
        var ligne = new LigneHoraire
        {
            Jour = jour,
            Service = "Nouveau service",
            Debut = "07:00",
            Fin = "14:30"
        };
        _horaires.Add(ligne);
        // The new row is last, so its index is Count - 1; cell 1 is Service, following the column
        // order built in ConfigurerGrille (0 Jour, 1 Service, 2 Début, 3 Fin).
        var index = _horaires.Count - 1;
        dgvHoraires.CurrentCell = dgvHoraires.Rows[index].Cells[1];
        dgvHoraires.BeginEdit(true);
    }

    private void btnSupprimer_Click(object? sender, EventArgs e)
    {
        if (dgvHoraires.CurrentRow?.DataBoundItem is not LigneHoraire ligne)
            return;

        // Button2 (No) is the default, so pressing Enter keeps the row.
        var reponse = MessageBox.Show(
            this,
            $"Supprimer le service « {ligne.Service} » ?\n\nLes affectations associées à ce créneau seront supprimées.",
            "Suppression d'un créneau",
            MessageBoxButtons.YesNo,
            MessageBoxIcon.Question,
            MessageBoxDefaultButton.Button2);

        if (reponse == DialogResult.Yes)
            _horaires.Remove(ligne);
    }

    private void btnValider_Click(object? sender, EventArgs e)
    {
        // Commits the cell being edited so its text reaches the bound row before the checks read
        // it.
        dgvHoraires.EndEdit();

        if (_horaires.Count == 0)
        {
            MessageBox.Show(this, "La configuration doit contenir au moins un créneau.",
                "Configuration incomplète", MessageBoxButtons.OK, MessageBoxIcon.Information);
            return;
        }

        // Each check passes AfficherErreur the column to focus: 1 Service, 2 Début, 3 Fin; the
        // time-order error also focuses Fin.
        var validés = new List<(LigneHoraire Ligne, TimeOnly Debut, TimeOnly Fin)>();
        foreach (var ligne in _horaires)
        {
            if (string.IsNullOrWhiteSpace(ligne.Service))
            {
                AfficherErreur(ligne, "Le nom du service est obligatoire.", 1);
                return;
            }

            if (!TryLireHeure(ligne.Debut, out var debut))
            {
                AfficherErreur(ligne, "L'heure de début doit être saisie sous la forme HH:mm.", 2);
                return;
            }

            if (!TryLireHeure(ligne.Fin, out var fin))
            {
                AfficherErreur(ligne, "L'heure de fin doit être saisie sous la forme HH:mm.", 3);
                return;
            }

            // Equal times are rejected, and so is a slot crossing midnight such as 22:00–06:00,
            // since TimeOnly compares within a single day.
            if (fin <= debut)
            {
                AfficherErreur(ligne, "L'heure de fin doit être postérieure à l'heure de début.", 3);
                return;
            }

            validés.Add((ligne, debut, fin));
        }

        // Ordre is rebuilt per day from the start time, ignoring grid order. For example, Monday
        // rows 14:30–22:00 and 07:00–14:30 get Ordre 2 and 1. The final sort lists days Monday to
        // Sunday.
        CreneauxConfigures = validés
            .GroupBy(h => h.Ligne.Jour)
            .SelectMany(groupe =>
                groupe.OrderBy(h => h.Debut).ThenBy(h => h.Fin)
                    .Select((horaire, index) => new CreneauType
                    {
                        Id = horaire.Ligne.Id,
                        Jour = horaire.Ligne.Jour,
                        Libelle = horaire.Ligne.Service.Trim(),
                        Debut = horaire.Debut,
                        Fin = horaire.Fin,
                        Ordre = index + 1
                    }))
            .OrderBy(c => OrdreJour(c.Jour)).ThenBy(c => c.Ordre)
            .ToList();

        DialogResult = DialogResult.OK;
        Close();
    }

    private void AfficherErreur(LigneHoraire ligne, string message, int colonne)
    {
        MessageBox.Show(this, message, "Horaire incorrect", MessageBoxButtons.OK,
            MessageBoxIcon.Information);

        // The list index is used as the grid row index; the guard skips focusing when the row is
        // no longer in the list.
        var index = _horaires.IndexOf(ligne);
        if (index >= 0)
        {
            dgvHoraires.CurrentCell = dgvHoraires.Rows[index].Cells[colonne];
            dgvHoraires.BeginEdit(true);
        }
    }

    /// <summary>
    /// After trimming, accepts a one- or two-digit hour with two-digit minutes, so both "7:30" and
    /// "07:30" parse, while "7h30" and "07:30:00" fail.
    /// </summary>
    internal static bool TryLireHeure(string texte, out TimeOnly heure)
        => TimeOnly.TryParseExact(texte.Trim(), ["H:mm", "HH:mm"],
            System.Globalization.CultureInfo.InvariantCulture,
            System.Globalization.DateTimeStyles.None, out heure);

    private void ConfigurerGrille()
    {
        var jours = Enum.GetValues<DayOfWeek>()
            .OrderBy(OrdreJour)
            .Select(jour => new OptionJour { Valeur = jour, Libelle = NomJour(jour) })
            .ToList();

        dgvHoraires.Columns.Add(new DataGridViewComboBoxColumn
        {
            DataPropertyName = "Jour",
            HeaderText = "Jour",
            DataSource = jours,
            DisplayMember = "Libelle",
            ValueMember = "Valeur",
            Width = 115,
            FlatStyle = FlatStyle.Flat
        });

        dgvHoraires.Columns.Add(new DataGridViewTextBoxColumn
        {
            DataPropertyName = "Service",
            HeaderText = "Service",
            AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill,
            MinimumWidth = 180
        });

        dgvHoraires.Columns.Add(new DataGridViewTextBoxColumn
        {
            DataPropertyName = "Debut",
            HeaderText = "Début",
            Width = 90
        });

        dgvHoraires.Columns.Add(new DataGridViewTextBoxColumn
        {
            DataPropertyName = "Fin",
            HeaderText = "Fin",
            Width = 90
        });
    }

    /// <summary>
    /// Shifts the week to start on Monday: Monday (1) gives (1+6)%7 = 0 and Sunday (0) gives 6.
    /// </summary>
    private static int OrdreJour(DayOfWeek jour)
        => ((int)jour + 6) % 7;

    /// <summary>
    /// Sunday, and any value not listed, falls to "Dimanche".
    /// </summary>
    private static string NomJour(DayOfWeek jour) => jour switch
    {
        DayOfWeek.Monday => "Lundi",
        DayOfWeek.Tuesday => "Mardi",
        DayOfWeek.Wednesday => "Mercredi",
        DayOfWeek.Thursday => "Jeudi",
        DayOfWeek.Friday => "Vendredi",
        DayOfWeek.Saturday => "Samedi",
        _ => "Dimanche"
    };

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }

    /// <summary>
    /// Valider is the AcceptButton and Annuler the CancelButton; Annuler has no Click handler here.
    /// pnlActions is docked at the bottom of pnlMain, below the grid.
    /// </summary>
    private void InitializeComponent()
    {
        dgvHoraires = new DataGridView();
        pnlActions = new Panel();
        btnValider = new Button();
        btnAnnuler = new Button();
        btnSupprimer = new Button();
        btnAjouter = new Button();
        pnlMain = new Panel();
        ((ISupportInitialize)dgvHoraires).BeginInit();
        pnlActions.SuspendLayout();
        pnlMain.SuspendLayout();
        SuspendLayout();
        // 
        // dgvHoraires
        // 
        dgvHoraires.AllowUserToAddRows = false;
        dgvHoraires.AllowUserToDeleteRows = false;
        dgvHoraires.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        dgvHoraires.Dock = DockStyle.Fill;
        dgvHoraires.EditMode = DataGridViewEditMode.EditOnEnter;
        dgvHoraires.Location = new Point(0, 0);
        dgvHoraires.MultiSelect = false;
        dgvHoraires.Name = "dgvHoraires";
        dgvHoraires.RowHeadersVisible = false;
        dgvHoraires.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        dgvHoraires.Size = new Size(800, 477);
        dgvHoraires.TabIndex = 0;
        // 
        // pnlActions
        // 
        pnlActions.Controls.Add(btnValider);
        pnlActions.Controls.Add(btnAnnuler);
        pnlActions.Controls.Add(btnSupprimer);
        pnlActions.Controls.Add(btnAjouter);
        pnlActions.Dock = DockStyle.Bottom;
        pnlActions.Location = new Point(0, 425);
        pnlActions.Name = "pnlActions";
        pnlActions.Size = new Size(800, 52);
        pnlActions.TabIndex = 1;
        // 
        // btnValider
        // 
        btnValider.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        btnValider.Location = new Point(666, 11);
        btnValider.Name = "btnValider";
        btnValider.Size = new Size(122, 28);
        btnValider.TabIndex = 0;
        btnValider.Text = "Valider";
        btnValider.UseVisualStyleBackColor = true;
        btnValider.Click += btnValider_Click;
        // 
        // btnAnnuler
        // 
        btnAnnuler.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        btnAnnuler.Location = new Point(538, 11);
        btnAnnuler.Name = "btnAnnuler";
        btnAnnuler.Size = new Size(122, 28);
        btnAnnuler.TabIndex = 0;
        btnAnnuler.Text = "Annuler";
        btnAnnuler.UseVisualStyleBackColor = true;
        // 
        // btnSupprimer
        // 
        btnSupprimer.Location = new Point(140, 12);
        btnSupprimer.Name = "btnSupprimer";
        btnSupprimer.Size = new Size(122, 28);
        btnSupprimer.TabIndex = 0;
        btnSupprimer.Text = "Supprimer";
        btnSupprimer.UseVisualStyleBackColor = true;
        btnSupprimer.Click += btnSupprimer_Click;
        // 
        // btnAjouter
        // 
        btnAjouter.Location = new Point(12, 11);
        btnAjouter.Name = "btnAjouter";
        btnAjouter.Size = new Size(122, 28);
        btnAjouter.TabIndex = 0;
        btnAjouter.Text = "Ajouter un créneau";
        btnAjouter.UseVisualStyleBackColor = true;
        btnAjouter.Click += btnAjouter_Click;
        // 
        // pnlMain
        // 
        pnlMain.Controls.Add(pnlActions);
        pnlMain.Controls.Add(dgvHoraires);
        pnlMain.Dock = DockStyle.Fill;
        pnlMain.Location = new Point(2, 2);
        pnlMain.Margin = new Padding(0);
        pnlMain.Name = "pnlMain";
        pnlMain.Size = new Size(800, 477);
        pnlMain.TabIndex = 2;
        // 
        // ConfigurationHorairesForm
        // 
        AcceptButton = btnValider;
        AutoScaleDimensions = new SizeF(7F, 15F);
        AutoScaleMode = AutoScaleMode.Font;
        CancelButton = btnAnnuler;
        ClientSize = new Size(804, 481);
        Controls.Add(pnlMain);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "ConfigurationHorairesForm";
        Padding = new Padding(2);
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = "Configuration des horaires";
        ((ISupportInitialize)dgvHoraires).EndInit();
        pnlActions.ResumeLayout(false);
        pnlMain.ResumeLayout(false);
        ResumeLayout(false);
    }

    private IContainer? components;
    private DataGridView dgvHoraires;
    private Panel pnlActions;
    private Button btnValider;
    private Button btnAnnuler;
    private Button btnSupprimer;
    private Button btnAjouter;
    private Panel pnlMain;
}
