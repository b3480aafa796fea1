/*
 * Checks the staff tab from end to end: adding through the form, editing by double-click, deleting
 * after a confirmation, and the form's refusals. Each form or message box gets a queued driver
 * answer. A second window, opened in the same test, reads the staff back from the test's data
 * folder.
 */
using GestionPlanningPersonnel.Core.Models;

namespace GestionPlanningPersonnel.Tests;

public sealed class PersonnelTests : EssaiFenetre
{
    [Fact]
    public void Le_personnel_est_ajoute_modifie_supprime_et_retrouve_au_demarrage_suivant()
    {
        AvecFenetre((fenetre, pilote) =>
        {
            // The three answers fill the three forms opened by the next clicks, in order; the last
            // one is an Extra contract with 0 hours.
            pilote.Puis(f => Fenetres.SaisirPersonnel(f, "Dupont", "+33 6 12 34 56 78", "jeanne@exemple.fr"))
                .Puis(f => Fenetres.SaisirPersonnel(f, "Martin"))
                .Puis(f => Fenetres.SaisirPersonnel(f, "Durand", contrat: TypeContrat.Extra, heures: 0));
            Fenetres.Cliquer(fenetre, "btnAjouterPersonnel");
            Fenetres.Cliquer(fenetre, "btnAjouterPersonnel");
            Fenetres.Cliquer(fenetre, "btnAjouterPersonnel");
            pilote.Verifier();
            // Names are stored in upper case, and the +33 number is stored as 06 12 34 56 78.
            var dupont = Fenetres.Personnels(fenetre).Single(p => p.Nom == "DUPONT");
            Assert.Equal("06 12 34 56 78", dupont.NumeroTelephone);
            Assert.Equal(TypeContrat.Extra, Fenetres.Personnels(fenetre).Single(p => p.Nom == "DURAND").TypeContrat);

            // Modification by double-click on Dupont's row.
            var grille = Reflexion.Champ<DataGridView>(fenetre, "dgvPersonnels");
            // The grid row is taken at the same index the person has in the bound list.
            var ligne = Fenetres.Personnels(fenetre).IndexOf(dupont);
            grille.CurrentCell = grille.Rows[ligne].Cells[0];
            pilote.Puis(f => Fenetres.SaisirPersonnel(f, "Dupont-Moreau", heures: 28));
            Reflexion.Appeler(grille, "OnCellDoubleClick", new DataGridViewCellEventArgs(0, ligne));
            pilote.Verifier();
            Assert.Equal("DUPONT-MOREAU", dupont.Nom);
            Assert.Equal(28, dupont.DureeHebdomadaire);

            // Martin holds a service and a rotation slot; deleting him frees both.
            var martin = Fenetres.Personnels(fenetre).Single(p => p.Nom == "MARTIN");
            Fenetres.Affecter(fenetre, "dgvPlanning", 0, martin.Id);
            Fenetres.Affecter(fenetre, "dgvRotation", 0, martin.Id);
            Assert.Equal(martin.Id, Fenetres.LignesPlanning(fenetre)[0].PersonnelId);
            Assert.Equal(martin.Id, Fenetres.LignesRotation(fenetre)[0].PersonnelId);
            grille.CurrentCell = grille.Rows[Fenetres.Personnels(fenetre).IndexOf(martin)].Cells[0];
            // No on the first confirmation keeps Martin; Yes on the second removes him and frees
            // his service and slot.
            pilote.Puis(DialogResult.No).Puis(DialogResult.Yes);
            Fenetres.Cliquer(fenetre, "btnSupprimerPersonnel");
            Assert.Contains(martin, Fenetres.Personnels(fenetre));
            Fenetres.Cliquer(fenetre, "btnSupprimerPersonnel");
            pilote.Verifier();
            Assert.DoesNotContain(martin, Fenetres.Personnels(fenetre));
            Assert.Null(Fenetres.LignesPlanning(fenetre)[0].PersonnelId);
            Assert.Null(Fenetres.LignesRotation(fenetre)[0].PersonnelId);
        });

        // The names are sorted because only the reloaded set is checked, not its order.
        AvecFenetre((fenetre, _) => Assert.Equal(
            new[] { "DUPONT-MOREAU", "DURAND" },
            Fenetres.Personnels(fenetre).Select(p => p.Nom).OrderBy(n => n)));
    }

    [Fact]
    public void La_fiche_refuse_nom_vide_telephone_courriel_et_duree_nulle()
    {
        AvecFenetre((fenetre, pilote) =>
        {
            void Refuser(string nom, string telephone, string email, decimal heures, string message)
            {
                // Inside the form's answer, OK is queued for the message box that validation
                // shows, and Cancel then closes the form so nothing is added.
                pilote.Puis(f =>
                {
                    pilote.Puis(DialogResult.OK);
                    Fenetres.SaisirPersonnel(f, nom, telephone, email, heures: heures);
                    Pilote.Cliquer(f, DialogResult.Cancel);
                });
                Fenetres.Cliquer(fenetre, "btnAjouterPersonnel");
                Assert.Equal(message, pilote.Messages.Last());
            }

            Refuser("", "", "", 35, "Le nom est obligatoire.");
            Refuser("Dupont", "12345", "", 35, "Le numéro de téléphone doit contenir 10 chiffres.");
            Refuser("Dupont", "", "pas-une-adresse", 35, "L'adresse mail n'est pas valide.");
            Refuser("Dupont", "", "", 0, "La durée hebdomadaire doit être renseignée.");
            // None of the four entries got through.
            Assert.Empty(Fenetres.Personnels(fenetre));
        });
    }
}
