using PB.BZH.Licensing.UI.Theming;

namespace GestionPlanningPersonnel.UI.Forms;

partial class GestionAbsencesForm
{
    private System.ComponentModel.IContainer components = null;
    private DataGridView dgvAbsences;
    private Panel pnlActions;
    private Button btnValider;
    private Button BtnAnnuler;
    private Button btnModifier;
    private Button btnSupprimer;
    private Button btnAjouter;
    private Panel pnlMain;

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        dgvAbsences = new DataGridView();
        pnlActions = new Panel();
        btnValider = new Button();
        BtnAnnuler = new Button();
        btnModifier = new Button();
        btnSupprimer = new Button();
        btnAjouter = new Button();
        pnlMain = new Panel();
        ((System.ComponentModel.ISupportInitialize)dgvAbsences).BeginInit();
        pnlActions.SuspendLayout();
        pnlMain.SuspendLayout();
        SuspendLayout();

        dgvAbsences.AllowUserToAddRows = false;
        dgvAbsences.AllowUserToDeleteRows = false;
        dgvAbsences.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
        dgvAbsences.Dock = DockStyle.Fill;
        dgvAbsences.Location = new Point(0, 0);
        dgvAbsences.MultiSelect = false;
        dgvAbsences.Name = "dgvAbsences";
        dgvAbsences.ReadOnly = true;
        dgvAbsences.RowHeadersVisible = false;
        dgvAbsences.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        dgvAbsences.Size = new Size(830, 477);
        dgvAbsences.TabIndex = 0;
        dgvAbsences.CellDoubleClick += dgvAbsences_CellDoubleClick;

        pnlActions.Controls.Add(btnValider);
        pnlActions.Controls.Add(BtnAnnuler);
        pnlActions.Controls.Add(btnModifier);
        pnlActions.Controls.Add(btnSupprimer);
        pnlActions.Controls.Add(btnAjouter);
        pnlActions.Dock = DockStyle.Bottom;
        pnlActions.Location = new Point(0, 425);
        pnlActions.Name = "pnlActions";
        pnlActions.Size = new Size(830, 52);
        pnlActions.TabIndex = 1;

        btnValider.Location = new Point(719, 14);
        btnValider.Name = "btnValider";
        btnValider.Size = new Size(103, 26);
        btnValider.TabIndex = 0;
        btnValider.Text = "Valider";
        btnValider.UseVisualStyleBackColor = true;
        btnValider.Click += btnValider_Click;

        BtnAnnuler.Location = new Point(610, 14);
        BtnAnnuler.Name = "BtnAnnuler";
        BtnAnnuler.Size = new Size(103, 26);
        BtnAnnuler.TabIndex = 0;
        BtnAnnuler.Text = "Annuler";
        BtnAnnuler.UseVisualStyleBackColor = true;

        btnModifier.Location = new Point(128, 14);
        btnModifier.Name = "btnModifier";
        btnModifier.Size = new Size(103, 26);
        btnModifier.TabIndex = 0;
        btnModifier.Text = "Modifier";
        btnModifier.UseVisualStyleBackColor = true;
        btnModifier.Click += btnModifier_Click;

        btnSupprimer.Location = new Point(237, 14);
        btnSupprimer.Name = "btnSupprimer";
        btnSupprimer.Size = new Size(103, 26);
        btnSupprimer.TabIndex = 0;
        btnSupprimer.Text = "Supprimer";
        btnSupprimer.UseVisualStyleBackColor = true;
        btnSupprimer.Click += btnSupprimer_Click;

        btnAjouter.Location = new Point(19, 14);
        btnAjouter.Name = "btnAjouter";
        btnAjouter.Size = new Size(103, 26);
        btnAjouter.TabIndex = 0;
        btnAjouter.Text = "Ajouter";
        btnAjouter.UseVisualStyleBackColor = true;
        btnAjouter.Click += btnAjouter_Click;

        pnlMain.Controls.Add(pnlActions);
        pnlMain.Controls.Add(dgvAbsences);
        pnlMain.Dock = DockStyle.Fill;
        pnlMain.Location = new Point(2, 2);
        pnlMain.Margin = new Padding(0);
        pnlMain.Name = "pnlMain";
        pnlMain.Size = new Size(830, 477);
        pnlMain.TabIndex = 2;

        AcceptButton = btnValider;
        AutoScaleDimensions = new SizeF(7F, 15F);
        AutoScaleMode = AutoScaleMode.Font;
        CancelButton = BtnAnnuler;
        ClientSize = new Size(834, 481);
        Controls.Add(pnlMain);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "GestionAbsencesForm";
        Padding = new Padding(2);
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = "Gestion des absences";
        ((System.ComponentModel.ISupportInitialize)dgvAbsences).EndInit();
        pnlActions.ResumeLayout(false);
        pnlMain.ResumeLayout(false);
        ResumeLayout(false);
    }
}
