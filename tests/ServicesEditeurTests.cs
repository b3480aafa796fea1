/*
 * Tests drive the main window's help menu items through Fenetres.Menu, with a pilote that answers
 * each dialog in queued order and collects the shown message texts. The first test writes a
 * version feed beside the test binaries and checks the about box and update check against
 * installed version 1.0.0.0. The second imports a license file and checks that it is copied under
 * the data folder yet reported as invalid.
 */
namespace GestionPlanningPersonnel.Tests;

/// <summary>
/// Aide menu: the maker's help and licensing services, through their stand-ins.
/// </summary>
public sealed class ServicesEditeurTests : EssaiFenetre
{
    [Fact]
    public void A_propos_et_recherche_de_mise_a_jour_comparent_le_flux_a_la_version()
    {
        var flux = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "flux-essai.txt");
        AvecFenetre((fenetre, pilote) =>
        {
            // One OK for the about box and one for each of the two update-check messages.
            pilote.Puis(DialogResult.OK).Puis(DialogResult.OK).Puis(DialogResult.OK);
            Fenetres.Menu(fenetre, "mnuAbout");
            File.WriteAllText(flux, "9.9.9\n");
            Fenetres.Menu(fenetre, "mnuCheckForUpdates");
            // An equal version gives the up-to-date message.
            File.WriteAllText(flux, "1.0.0.0");
            Fenetres.Menu(fenetre, "mnuCheckForUpdates");
            pilote.Verifier();
            Assert.Equal(new[]
            {
                "Gestion du planning du personnel\n\nVersion 1.0.0.0",
                "Une nouvelle version est disponible : 9.9.9.\n\nVersion installée : 1.0.0.0.",
                "Votre version (1.0.0.0) est à jour."
            }, pilote.Messages);
        });
    }

    [Fact]
    public void La_licence_s_affiche_et_une_licence_importee_est_gardee_puis_refusee()
    {
        var licence = Path.Combine(Dossier, "client.lic");
        Directory.CreateDirectory(Dossier);
        File.WriteAllText(licence, "LICENCE");
        AvecFenetre((fenetre, pilote) =>
        {
            // Answers in order: license box, cancelled file choice, chosen file, refusal message,
            // second license box.
            pilote.Puis(DialogResult.OK)
                .Puis(f => Pilote.Fichier(f, null))
                .Puis(f => Pilote.Fichier(f, licence)).Puis(DialogResult.OK)
                .Puis(DialogResult.OK);
            Fenetres.Menu(fenetre, "mnuLicense");
            Fenetres.Menu(fenetre, "mnuImportLicense");
            // The cancelled import shows no message.
            Assert.Single(pilote.Messages);
            Fenetres.Menu(fenetre, "mnuImportLicense");
            Fenetres.Menu(fenetre, "mnuLicense");
            pilote.Verifier();
            Assert.EndsWith("État de la licence : non valide\nAucune licence n'est installée.", pilote.Messages[0]);
            Assert.Equal("La licence a été refusée.\n\nLa signature de la licence installée ne peut pas être vérifiée.", pilote.Messages[1]);
            Assert.EndsWith("État de la licence : non valide\nLa signature de la licence installée ne peut pas être vérifiée.", pilote.Messages[2]);
            // The refused license is still kept as a copy.
            Assert.Equal("LICENCE", File.ReadAllText(Path.Combine(Dossier, "donnees", "PB.BZH", "Licences",
                "Gestion du planning du personnel", "licence.lic")));
        });
    }
}
