/*
 * Opens a prefilled e-mail in the user's mail client through Simple MAPI, carrying one employee's
 * monthly planning PDF, so the user can review it and send it themselves. OuvrirBrouillon copies
 * one recipient and one attachment description into unmanaged memory and points the message at
 * them. It then calls MAPISendMail with flags that show the client's compose window, and frees
 * that memory in finally whatever the outcome. The nested layouts mirror the native MAPI
 * structures field by field, so their field order must not change.
 */
using System.Runtime.InteropServices;
using GestionPlanningPersonnel.Core.Models;

namespace GestionPlanningPersonnel.Core.Services;

/// <summary>
/// Prépare un brouillon de message dans le client de messagerie, par Simple MAPI (MAPI32.DLL).
/// </summary>
public sealed class MapiMailService
{
    /// <summary>
    /// Combined as MapiLogonUi | MapiDialog (1 | 8 = 9): the client may prompt for a logon, and the
    /// message opens for editing instead of being sent at once.
    /// </summary>
    private const int MapiLogonUi = 0x00000001;
    private const int MapiDialog = 0x00000008;
    /// <summary>
    /// MapiTo marks a main recipient, while MapiUserAbort is a return code; both equal 1 but are
    /// never compared with each other.
    /// </summary>
    private const int MapiTo = 1;
    private const int MapiUserAbort = 1;

    /// <summary>
    /// Declared as a class so that passing it by value hands MAPISendMail a pointer to the
    /// structure, which is what the native function takes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    private sealed class MapiMessage
    {
        public int ulReserved;
        public string? lpszSubject;
        public string? lpszNoteText;
        public string? lpszMessageType;
        public string? lpszDateReceived;
        public string? lpszConversationID;
        public int flFlags;
        public IntPtr lpOriginator;
        public int nRecipCount;
        public IntPtr lpRecips;
        public int nFileCount;
        public IntPtr lpFiles;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    private struct MapiRecipDesc
    {
        public int ulReserved;
        public int ulRecipClass;
        public string? lpszName;
        public string? lpszAddress;
        public int ulEIDSize;
        public IntPtr lpEntryID;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    private struct MapiFileDesc
    {
        public int ulReserved;
        public int flFlags;
        public int nPosition;
        public string? lpszPathName;
        public string? lpszFileName;
        public IntPtr lpFileType;
    }

    [DllImport("MAPI32.DLL", CharSet = CharSet.Ansi)]
    private static extern int MAPISendMail(IntPtr session, IntPtr uiParam, MapiMessage message, int flags, int reserved);

    /// <summary>
    /// Opens the draft with the PDF attached; the user checks it and sends it from the mail
    /// client. A MAPI error code becomes an exception whose message the caller shows.
    /// </summary>
    public static void OuvrirBrouillon(Personnel personnel, string cheminPdf, DateTime mois)
    {
        // Each block is sized from the managed layout and holds exactly one recipient or one file,
        // matching the counts of 1 set in the message.
        var destinataire = Marshal.AllocHGlobal(Marshal.SizeOf<MapiRecipDesc>());
        var fichier = Marshal.AllocHGlobal(Marshal.SizeOf<MapiFileDesc>());
        try
        {
            // fDeleteOld is false because freshly allocated memory holds no earlier structure
            // whose strings would need freeing.
            Marshal.StructureToPtr(new MapiRecipDesc
            {
                ulRecipClass = MapiTo,
                lpszName = personnel.NomComplet,
                lpszAddress = personnel.AdresseEmail
            }, destinataire, false);
            // A position of -1 places the attachment at the end of the text.
            Marshal.StructureToPtr(new MapiFileDesc
            {
                nPosition = -1,
                lpszPathName = cheminPdf,
                lpszFileName = Path.GetFileName(cheminPdf)
            }, fichier, false);

            var message = new MapiMessage
            {
                lpszSubject = $"Planning {mois:MMMM yyyy}",
                lpszNoteText = $"Bonjour {personnel.Prenom},\r\n\r\n" +
                    $"Voici votre planning pour {mois:MMMM yyyy}, en pièce jointe.\r\n\r\nBonne journée.",
                nRecipCount = 1,
                lpRecips = destinataire,
                nFileCount = 1,
                lpFiles = fichier
            };

            // A null session and a null window handle let MAPI open its own session without a
            // parent window.
            var code = MAPISendMail(IntPtr.Zero, IntPtr.Zero, message, MapiLogonUi | MapiDialog, 0);
            // Closing the compose window without sending returns this code; it is turned into an
            // exception so the caller can show the message like any other error.
            if (code == MapiUserAbort)
                throw new InvalidOperationException("La préparation du message a été annulée.");
            if (code != 0)
                throw new InvalidOperationException(
                    $"Le client de messagerie n'a pas pu préparer le message (erreur MAPI {code}).");
        }
        finally
        {
            // DestroyStructure releases the ANSI strings that StructureToPtr allocated inside each
            // block; it must run before FreeHGlobal, which would otherwise discard the only
            // pointers to those strings.
            Marshal.DestroyStructure<MapiRecipDesc>(destinataire);
            Marshal.DestroyStructure<MapiFileDesc>(fichier);
            Marshal.FreeHGlobal(destinataire);
            Marshal.FreeHGlobal(fichier);
        }
    }
}
