/* Stand-in for the mail client behind Simple MAPI (MAPI32.DLL), which these machines lack.
   MAPISendMail writes each message it is handed (recipients, subject, attachment paths, text) as a
   draft file into the folder named by the MAPI_DOSSIER_BROUILLONS environment variable
   (/tmp/brouillons-mapi when it is not set), and returns success.
   Mono reaches it through the dllmap entry of the program's App.config. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <sys/stat.h>
#include <time.h>
#include <unistd.h>

/* ULONG is 32 bits in Simple MAPI, as on Windows; pointers keep the platform's size. */
typedef uint32_t ULONG;

typedef struct {
    ULONG ulReserved;
    ULONG ulRecipClass;
    char *lpszName;
    char *lpszAddress;
    ULONG ulEIDSize;
    void *lpEntryID;
} MapiRecipDesc;

typedef struct {
    ULONG ulReserved;
    ULONG flFlags;
    ULONG nPosition;
    char *lpszPathName;
    char *lpszFileName;
    void *lpFileType;
} MapiFileDesc;

typedef struct {
    ULONG ulReserved;
    char *lpszSubject;
    char *lpszNoteText;
    char *lpszMessageType;
    char *lpszDateReceived;
    char *lpszConversationID;
    ULONG flFlags;
    MapiRecipDesc *lpOriginator;
    ULONG nRecipCount;
    MapiRecipDesc *lpRecips;
    ULONG nFileCount;
    MapiFileDesc *lpFiles;
} MapiMessage;

#define SUCCESS_SUCCESS 0
#define MAPI_E_FAILURE 2

static const char *texte(const char *valeur) { return valeur ? valeur : ""; }

ULONG MAPISendMail(uintptr_t session, uintptr_t ui_param, MapiMessage *message, ULONG flags, ULONG reserved)
{
    static unsigned compteur;
    const char *dossier = getenv("MAPI_DOSSIER_BROUILLONS");
    char chemin[4096];
    FILE *brouillon;
    ULONG i;

    if (!dossier || !*dossier)
        dossier = "/tmp/brouillons-mapi";
    mkdir(dossier, 0755);
    snprintf(chemin, sizeof chemin, "%s/brouillon-%ld-%d-%u.txt", dossier, (long)time(NULL), (int)getpid(), ++compteur);
    brouillon = fopen(chemin, "w");
    if (!brouillon)
        return MAPI_E_FAILURE;

    for (i = 0; i < message->nRecipCount; i++)
        fprintf(brouillon, "À : %s <%s>\n", texte(message->lpRecips[i].lpszName), texte(message->lpRecips[i].lpszAddress));
    fprintf(brouillon, "Objet : %s\n", texte(message->lpszSubject));
    for (i = 0; i < message->nFileCount; i++)
        fprintf(brouillon, "Pièce jointe : %s\n", texte(message->lpFiles[i].lpszPathName));
    fprintf(brouillon, "\n%s\n", texte(message->lpszNoteText));
    fclose(brouillon);
    return SUCCESS_SUCCESS;
}
