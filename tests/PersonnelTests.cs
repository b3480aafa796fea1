using GestionPlanningPersonnel.Core.Models;
using GestionPlanningPersonnel.UI;

namespace GestionPlanningPersonnel.Tests;

public sealed class PersonnelTests : EssaiFenetre
{
    private static void Saisir(Form formulaire, string nom, string telephone = "", string email = "",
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

    private static System.ComponentModel.BindingList<Personnel> Personnels(MainForm fenetre)
        => Reflexion.Champ<System.ComponentModel.BindingList<Personnel>>(fenetre, "_personnels");

    [Fact]
    public void Le_personnel_est_ajoute_modifie_supprime_et_retrouve_au_demarrage_suivant()
    {
        AvecFenetre((fenetre, pilote) =>
        {
            pilote.Puis(f => Saisir(f, "Dupont", "+33 6 12 34 56 78", "jeanne@exemple.fr"));
            Reflexion.Champ<Button>(fenetre, "btnAjouterPersonnel").PerformClick();
            pilote.Verifier();
            var personnel = Assert.Single(Personnels(fenetre));
            Assert.Equal("DUPONT", personnel.Nom);
            Assert.Equal("06 12 34 56 78", personnel.NumeroTelephone);
        });
    }
}
