using System.Reflection;
using System.Runtime.ExceptionServices;
using GestionPlanningPersonnel.UI;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GestionPlanningPersonnel.Tests;

/// <summary>
/// Runs the tests' window work on one thread with a message loop, as Mono's Windows Forms want,
/// after the steps of Program.Main that come before the licence check.
/// </summary>
internal static class Ui
{
    private static readonly Control Relais = Demarrer();

    private static Control Demarrer()
    {
        Control? relais = null;
        using var pret = new ManualResetEventSlim();
        var fil = new Thread(() =>
        {
            ApplicationConfiguration.Initialize();
            SQLitePCL.Batteries_V2.Init();
            QuestPDF.Settings.License = QuestPDF.Infrastructure.LicenseType.Professional;
            relais = new Control();
            _ = relais.Handle;
            pret.Set();
            Application.Run();
        }) { IsBackground = true };
        fil.SetApartmentState(ApartmentState.STA);
        fil.Start();
        pret.Wait();
        return relais!;
    }

    public static void Executer(Action action)
    {
        ExceptionDispatchInfo? erreur = null;
        Relais.Invoke(new Action(() =>
        {
            try { action(); }
            catch (Exception exception) { erreur = ExceptionDispatchInfo.Capture(exception); }
        }));
        erreur?.Throw();
    }
}

/// <summary>
/// Answers the dialogs that the program opens, in order: each modal window that appears is handed
/// to the next answer. A window with no answer left is cancelled and counted as unexpected.
/// </summary>
internal sealed class Pilote : IDisposable
{
    private readonly Queue<Action<Form>> _reponses = new();
    private readonly HashSet<Form> _vus = new();
    private readonly System.Windows.Forms.Timer _minuterie = new() { Interval = 50 };

    public Pilote()
    {
        // The answer runs outside the tick, so that the dialogs it opens in turn get ticks too.
        _minuterie.Tick += (_, _) =>
        {
            var dialogue = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Modal);
            if (dialogue is not null && _vus.Add(dialogue))
                dialogue.BeginInvoke(new Action(() => Repondre(dialogue)));
        };
        _minuterie.Start();
    }

    /// <summary>
    /// Texts of the message boxes shown, in order.
    /// </summary>
    public List<string> Messages { get; } = new();
    public List<string> Inattendus { get; } = new();

    public Pilote Puis(Action<Form> reponse)
    {
        _reponses.Enqueue(reponse);
        return this;
    }

    public Pilote Puis(DialogResult bouton) => Puis(f => Cliquer(f, bouton));

    private void Repondre(Form dialogue)
    {
        if (TexteMessage(dialogue) is { } texte)
            Messages.Add(texte);

        try
        {
            if (_reponses.Count == 0)
                throw new InvalidOperationException("Fenêtre inattendue : " + (TexteMessage(dialogue) ?? dialogue.Text));
            _reponses.Dequeue()(dialogue);
        }
        catch (Exception exception)
        {
            // An answer that fails is reported by Verifier, and its window is closed so the test
            // goes on.
            Inattendus.Add(exception.ToString());
            dialogue.DialogResult = DialogResult.Cancel;
        }
    }

    public static string? TexteMessage(Form dialogue) => dialogue.GetType().Name == "MessageBoxForm"
        ? (string?)dialogue.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)!.GetValue(dialogue)
        : null;

    /// <summary>
    /// Clicks the dialog's button that gives this result; Mono's message boxes are read by the
    /// buttons' texts (Yes, No, OK, Cancel).
    /// </summary>
    public static void Cliquer(Form dialogue, DialogResult resultat)
        => Controles<Button>(dialogue)
            .First(b => TexteMessage(dialogue) is null ? b.DialogResult == resultat : b.Text == resultat.ToString())
            .PerformClick();

    /// <summary>
    /// Types a path into an open or save file dialog and confirms it; without a path, cancels it.
    /// </summary>
    public static void Fichier(Form dialogue, string? chemin)
    {
        var fichier = Reflexion.Champ<FileDialog>(dialogue, "owner");
        if (chemin is null)
        {
            Reflexion.Champ<Button>(fichier, "cancelButton").PerformClick();
            return;
        }

        Reflexion.Champ<ComboBox>(fichier, "fileNameComboBox").Text = chemin;
        Reflexion.Champ<Button>(fichier, "openSaveButton").PerformClick();
    }

    public static IEnumerable<T> Controles<T>(Control parent) where T : Control
        => parent.Controls.Cast<Control>().SelectMany(c => (c is T t ? new[] { t } : Array.Empty<T>()).Concat(Controles<T>(c)));

    /// <summary>
    /// Every answer was used and no other dialog came.
    /// </summary>
    public void Verifier()
    {
        Assert.True(Inattendus.Count == 0, string.Join("\n", Inattendus));
        Assert.Empty(_reponses);
    }

    public void Dispose() => _minuterie.Dispose();
}

internal static class Reflexion
{
    private const BindingFlags Tous = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

    public static T Champ<T>(object objet, string nom)
    {
        for (var type = objet.GetType(); type is not null; type = type.BaseType)
        {
            if (type.GetField(nom, Tous) is { } champ)
                return (T)champ.GetValue(objet)!;
        }
        throw new MissingFieldException(objet.GetType().Name, nom);
    }

    public static object? Appeler(object objet, string nom, params object?[] arguments)
    {
        var type = objet as Type ?? objet.GetType();
        try
        {
            return type.GetMethods(Tous).First(m => m.Name == nom && m.GetParameters().Length == arguments.Length)
                .Invoke(objet is Type ? null : objet, arguments);
        }
        catch (TargetInvocationException exception)
        {
            ExceptionDispatchInfo.Capture(exception.InnerException!).Throw();
            throw;
        }
    }
}

/// <summary>
/// Each test gets its own folders: the user's data (the staff database), the temporary files
/// and the drafts of the mail client's stand-in.
/// </summary>
public abstract class EssaiFenetre : IDisposable
{
    private static readonly string Racine = Path.Combine(Path.GetTempPath(), "essais-planning-" + Guid.NewGuid().ToString("N"));

    protected EssaiFenetre()
    {
        Dossier = Path.Combine(Racine, Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Dossier, "donnees"));
        Environment.SetEnvironmentVariable("MAPI_DOSSIER_BROUILLONS", Path.Combine(Dossier, "brouillons"));
    }

    protected string Dossier { get; }

    /// <summary>
    /// Opens the main window as the program does once the licence check has passed, runs the test
    /// on the window's thread with a dialog driver, then closes it.
    /// </summary>
    private protected static void AvecFenetre(Action<MainForm, Pilote> essai)
    {
        Ui.Executer(() =>
        {
            using var pilote = new Pilote();
            using var fenetre = new MainForm();
            fenetre.Show();
            essai(fenetre, pilote);
        });
    }

    public void Dispose()
    {
        try { Directory.Delete(Dossier, true); }
        catch (IOException) { }
    }
}
