namespace GestionPlanningPersonnel.UI.Forms;

public partial class AbsencePersonnelForm
{
    #region Champs privés

    private System.ComponentModel.IContainer? components = null;
    private Label lblPersonnel;
    private ComboBox cboPersonnel;
    private Label lblTypeAbsence;
    private ComboBox cboTypeAbsence;
    private Label label1;
    private DateTimePicker dtpDateDebut;
    private Label lblDateFin;
    private DateTimePicker dtpDateFin;
    private Label lblCommentaire;
    private TextBox txtCommentaire;
    private Panel pnlActions;
    private Button btnValider;
    private Button btnAnnuler;
    private Panel pnlMain;

    #endregion

    #region Overrides

    /// <summary>
    /// Libère les ressources utilisées par le formulaire.
    /// </summary>
    /// <param name="disposing">
    /// <see langword="true"/> pour libérer les ressources managées et non managées ;
    /// <see langword="false"/> pour ne libérer que les ressources non managées.
    /// </param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #endregion

    #region Initialisation

    /// <summary>
    /// Initialise les composants graphiques du formulaire.
    /// </summary>
    private void InitializeComponent()
    {
        lblPersonnel = new Label();
        cboPersonnel = new ComboBox();
        lblTypeAbsence = new Label();
        cboTypeAbsence = new ComboBox();
        label1 = new Label();
        dtpDateDebut = new DateTimePicker();
        lblDateFin = new Label();
        dtpDateFin = new DateTimePicker();
        lblCommentaire = new Label();
        txtCommentaire = new TextBox();
        pnlActions = new Panel();
        btnValider = new Button();
        btnAnnuler = new Button();
        pnlMain = new Panel();
        pnlActions.SuspendLayout();
        pnlMain.SuspendLayout();
        SuspendLayout();
        // 
        // lblPersonnel
        // 
        lblPersonnel.AutoSize = true;
        lblPersonnel.Location = new Point(18, 22);
        lblPersonnel.Name = "lblPersonnel";
        lblPersonnel.Size = new Size(65, 15);
        lblPersonnel.TabIndex = 0;
        lblPersonnel.Text = "Personnel :";
        // 
        // cboPersonnel
        // 
        cboPersonnel.FormattingEnabled = true;
        cboPersonnel.Location = new Point(122, 19);
        cboPersonnel.Name = "cboPersonnel";
        cboPersonnel.Size = new Size(144, 23);
        cboPersonnel.TabIndex = 1;
        // 
        // lblTypeAbsence
        // 
        lblTypeAbsence.AutoSize = true;
        lblTypeAbsence.Location = new Point(18, 51);
        lblTypeAbsence.Name = "lblTypeAbsence";
        lblTypeAbsence.Size = new Size(94, 15);
        lblTypeAbsence.TabIndex = 0;
        lblTypeAbsence.Text = "Type d'absence :";
        // 
        // cboTypeAbsence
        // 
        cboTypeAbsence.FormattingEnabled = true;
        cboTypeAbsence.Location = new Point(122, 48);
        cboTypeAbsence.Name = "cboTypeAbsence";
        cboTypeAbsence.Size = new Size(144, 23);
        cboTypeAbsence.TabIndex = 1;
        // 
        // label1
        // 
        label1.AutoSize = true;
        label1.Location = new Point(18, 93);
        label1.Name = "label1";
        label1.Size = new Size(87, 15);
        label1.TabIndex = 0;
        label1.Text = "Date de début :";
        // 
        // dtpDateDebut
        // 
        dtpDateDebut.Location = new Point(122, 91);
        dtpDateDebut.Name = "dtpDateDebut";
        dtpDateDebut.Size = new Size(200, 23);
        dtpDateDebut.TabIndex = 2;
        // 
        // lblDateFin
        // 
        lblDateFin.AutoSize = true;
        lblDateFin.Location = new Point(18, 122);
        lblDateFin.Name = "lblDateFin";
        lblDateFin.Size = new Size(72, 15);
        lblDateFin.TabIndex = 0;
        lblDateFin.Text = "Date de Fin :";
        // 
        // dtpDateFin
        // 
        dtpDateFin.Location = new Point(122, 120);
        dtpDateFin.Name = "dtpDateFin";
        dtpDateFin.Size = new Size(200, 23);
        dtpDateFin.TabIndex = 2;
        // 
        // lblCommentaire
        // 
        lblCommentaire.AutoSize = true;
        lblCommentaire.Location = new Point(18, 169);
        lblCommentaire.Name = "lblCommentaire";
        lblCommentaire.Size = new Size(86, 15);
        lblCommentaire.TabIndex = 0;
        lblCommentaire.Text = "Commentaire :";
        // 
        // txtCommentaire
        // 
        txtCommentaire.Location = new Point(122, 164);
        txtCommentaire.Multiline = true;
        txtCommentaire.Name = "txtCommentaire";
        txtCommentaire.ScrollBars = ScrollBars.Vertical;
        txtCommentaire.Size = new Size(200, 70);
        txtCommentaire.TabIndex = 3;
        // 
        // pnlActions
        // 
        pnlActions.Controls.Add(btnValider);
        pnlActions.Controls.Add(btnAnnuler);
        pnlActions.Dock = DockStyle.Bottom;
        pnlActions.Location = new Point(0, 248);
        pnlActions.Name = "pnlActions";
        pnlActions.Size = new Size(544, 53);
        pnlActions.TabIndex = 4;
        // 
        // btnValider
        // 
        btnValider.Location = new Point(432, 11);
        btnValider.Name = "btnValider";
        btnValider.Size = new Size(100, 30);
        btnValider.TabIndex = 0;
        btnValider.Text = "Valider";
        btnValider.UseVisualStyleBackColor = true;
        // 
        // btnAnnuler
        // 
        btnAnnuler.Location = new Point(326, 11);
        btnAnnuler.Name = "btnAnnuler";
        btnAnnuler.Size = new Size(100, 30);
        btnAnnuler.TabIndex = 0;
        btnAnnuler.Text = "Annuler";
        btnAnnuler.UseVisualStyleBackColor = true;
        // 
        // pnlMain
        // 
        pnlMain.Controls.Add(pnlActions);
        pnlMain.Controls.Add(txtCommentaire);
        pnlMain.Controls.Add(dtpDateFin);
        pnlMain.Controls.Add(dtpDateDebut);
        pnlMain.Controls.Add(lblCommentaire);
        pnlMain.Controls.Add(lblDateFin);
        pnlMain.Controls.Add(cboTypeAbsence);
        pnlMain.Controls.Add(label1);
        pnlMain.Controls.Add(lblTypeAbsence);
        pnlMain.Controls.Add(cboPersonnel);
        pnlMain.Controls.Add(lblPersonnel);
        pnlMain.Dock = DockStyle.Fill;
        pnlMain.Location = new Point(0, 0);
        pnlMain.Name = "pnlMain";
        pnlMain.Size = new Size(544, 301);
        pnlMain.TabIndex = 5;
        // 
        // AbsencePersonnelForm
        // 
        AcceptButton = btnValider;
        AutoScaleDimensions = new SizeF(7F, 15F);
        AutoScaleMode = AutoScaleMode.Font;
        CancelButton = btnAnnuler;
        ClientSize = new Size(544, 301);
        Controls.Add(pnlMain);
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "AbsencePersonnelForm";
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = "Absence du personnel";
        pnlActions.ResumeLayout(false);
        pnlMain.ResumeLayout(false);
        pnlMain.PerformLayout();
        ResumeLayout(false);
    }

    #endregion
}
