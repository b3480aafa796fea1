namespace GestionPlanningPersonnel.UI.Forms;

partial class ModificationHoraireForm
{
    private System.ComponentModel.IContainer? components = null;
    private Label lblCreneau;
    private Label lblCreneauValeur;
    private Label lblService;
    private Label lblServiceValeur;
    private Label lblPersonnel;
    private Label lblPersonnelValeur;
    private Label lblDebut;
    private TextBox txtDebut;
    private Label lblFin;
    private TextBox txtFin;
    private CheckBox chkHoraireStandard;
    private Button btnValider;
    private Button btnAnnuler;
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
        lblCreneau = new Label();
        lblCreneauValeur = new Label();
        lblService = new Label();
        lblServiceValeur = new Label();
        lblPersonnel = new Label();
        lblPersonnelValeur = new Label();
        lblDebut = new Label();
        txtDebut = new TextBox();
        lblFin = new Label();
        txtFin = new TextBox();
        chkHoraireStandard = new CheckBox();
        btnValider = new Button();
        btnAnnuler = new Button();
        pnlMain = new Panel();
        pnlMain.SuspendLayout();
        SuspendLayout();
        // 
        // lblCreneau
        // 
        lblCreneau.AutoSize = true;
        lblCreneau.Location = new Point(18, 18);
        lblCreneau.Name = "lblCreneau";
        lblCreneau.Text = "Créneau :";
        // 
        // lblCreneauValeur
        // 
        lblCreneauValeur.AutoSize = true;
        lblCreneauValeur.Location = new Point(122, 18);
        lblCreneauValeur.Name = "lblCreneauValeur";
        // 
        // lblService
        // 
        lblService.AutoSize = true;
        lblService.Location = new Point(18, 44);
        lblService.Name = "lblService";
        lblService.Text = "Service :";
        // 
        // lblServiceValeur
        // 
        lblServiceValeur.AutoSize = true;
        lblServiceValeur.Location = new Point(122, 44);
        lblServiceValeur.Name = "lblServiceValeur";
        // 
        // lblPersonnel
        // 
        lblPersonnel.AutoSize = true;
        lblPersonnel.Location = new Point(18, 70);
        lblPersonnel.Name = "lblPersonnel";
        lblPersonnel.Text = "Personnel :";
        // 
        // lblPersonnelValeur
        // 
        lblPersonnelValeur.AutoSize = true;
        lblPersonnelValeur.Location = new Point(122, 70);
        lblPersonnelValeur.Name = "lblPersonnelValeur";
        // 
        // lblDebut
        // 
        lblDebut.AutoSize = true;
        lblDebut.Location = new Point(18, 107);
        lblDebut.Name = "lblDebut";
        lblDebut.Text = "Début (HH:mm) :";
        // 
        // txtDebut
        // 
        txtDebut.Location = new Point(122, 104);
        txtDebut.Name = "txtDebut";
        txtDebut.Size = new Size(70, 23);
        txtDebut.TabIndex = 0;
        // 
        // lblFin
        // 
        lblFin.AutoSize = true;
        lblFin.Location = new Point(212, 107);
        lblFin.Name = "lblFin";
        lblFin.Text = "Fin (HH:mm) :";
        // 
        // txtFin
        // 
        txtFin.Location = new Point(300, 104);
        txtFin.Name = "txtFin";
        txtFin.Size = new Size(70, 23);
        txtFin.TabIndex = 1;
        // 
        // chkHoraireStandard
        // 
        chkHoraireStandard.AutoSize = true;
        chkHoraireStandard.Location = new Point(122, 140);
        chkHoraireStandard.Name = "chkHoraireStandard";
        chkHoraireStandard.TabIndex = 2;
        chkHoraireStandard.Text = "Utiliser l'horaire standard";
        chkHoraireStandard.CheckedChanged += chkHoraireStandard_CheckedChanged;
        // 
        // btnValider
        // 
        btnValider.Location = new Point(300, 180);
        btnValider.Name = "btnValider";
        btnValider.Size = new Size(100, 30);
        btnValider.TabIndex = 3;
        btnValider.Text = "Valider";
        btnValider.UseVisualStyleBackColor = true;
        btnValider.Click += btnValider_Click;
        // 
        // btnAnnuler
        // 
        btnAnnuler.DialogResult = DialogResult.Cancel;
        btnAnnuler.Location = new Point(194, 180);
        btnAnnuler.Name = "btnAnnuler";
        btnAnnuler.Size = new Size(100, 30);
        btnAnnuler.TabIndex = 4;
        btnAnnuler.Text = "Annuler";
        btnAnnuler.UseVisualStyleBackColor = true;
        // 
        // pnlMain
        // 
        pnlMain.Controls.Add(lblCreneau);
        pnlMain.Controls.Add(lblCreneauValeur);
        pnlMain.Controls.Add(lblService);
        pnlMain.Controls.Add(lblServiceValeur);
        pnlMain.Controls.Add(lblPersonnel);
        pnlMain.Controls.Add(lblPersonnelValeur);
        pnlMain.Controls.Add(lblDebut);
        pnlMain.Controls.Add(txtDebut);
        pnlMain.Controls.Add(lblFin);
        pnlMain.Controls.Add(txtFin);
        pnlMain.Controls.Add(chkHoraireStandard);
        pnlMain.Controls.Add(btnValider);
        pnlMain.Controls.Add(btnAnnuler);
        pnlMain.Dock = DockStyle.Fill;
        pnlMain.Location = new Point(2, 2);
        pnlMain.Margin = new Padding(0);
        pnlMain.Name = "pnlMain";
        pnlMain.Size = new Size(416, 226);
        // 
        // ModificationHoraireForm
        // 
        AcceptButton = btnValider;
        AutoScaleDimensions = new SizeF(7F, 15F);
        AutoScaleMode = AutoScaleMode.Font;
        CancelButton = btnAnnuler;
        ClientSize = new Size(420, 230);
        Controls.Add(pnlMain);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "ModificationHoraireForm";
        Padding = new Padding(2);
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = "Modifier l'horaire";
        pnlMain.ResumeLayout(false);
        pnlMain.PerformLayout();
        ResumeLayout(false);
    }
}
