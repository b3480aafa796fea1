/*
 * Starts the program through Main, reached by reflection, and answers its one message with No. It
 * then checks that this message reports no installed licence and that no MainForm is open.
 */
using GestionPlanningPersonnel.UI;

namespace GestionPlanningPersonnel.Tests;

public sealed class DemarrageTests : EssaiFenetre
{
    [Fact]
    public void Le_demarrage_s_arrete_a_la_licence_refusee_sans_ouvrir_la_fenetre()
    {
        Ui.Executer(() =>
        {
            using var pilote = new Pilote().Puis(DialogResult.No);
            Reflexion.Appeler(typeof(Program), "Main");

            pilote.Verifier();
            Assert.Contains("Aucune licence n'est installée.", pilote.Messages.Single());
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is MainForm);
        });
    }
}
