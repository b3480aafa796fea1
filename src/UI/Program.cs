/*
 * Starts the desktop app: sets up Windows Forms, SQLite and the PDF library, then runs a start-up
 * licence check with the static profile, and opens the main window only when that check returns
 * true.
 */
using System;
using GestionPlanningPersonnel.UI;
using System.Windows.Forms;
using QuestPDF.Infrastructure;
using GestionPlanningPersonnel.Core.Profiles;
using GestionPlanningPersonnel.Core.Services;

namespace GestionPlanningPersonnel.UI;

internal static class Program
{
    private static ServiceManagerProfile _profile = new ServiceManagerProfile();
    
    [STAThread]
    private static void Main()
    {
        ApplicationConfiguration.Initialize();
        // The SQLite native provider must be initialised before any database connection is opened.
        SQLitePCL.Batteries_V2.Init();

        QuestPDF.Settings.License = QuestPDF.Infrastructure.LicenseType.Professional;
        
        // Vérification licence au démarrage
        if (!LicenseHelper.VerifierLicenceAuDemarrage(_profile))
        {
            return; // Application fermée si licence invalide
        }

        Application.Run(new MainForm());
    }
}
