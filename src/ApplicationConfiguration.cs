namespace GestionPlanningPersonnel;

/// <summary>
/// What the Windows Forms SDK generates for .NET; for net48 it is written here.
/// </summary>
internal static class ApplicationConfiguration
{
    public static void Initialize()
    {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
    }
}
