/*
 * Holds the user-facing Italian texts as constants in nested classes grouped by kind, each group
 * with its own TITLE for the caption. BLL_Utenti.CheckLogin returns FAILED_LOGIN, FROZEN_USER and
 * ESTRAZIONE_DATI through its out message. Every member is a const, so its text is copied into
 * each referencing assembly at build time, and a changed text reaches other projects only after
 * they are rebuilt.
 */
namespace BLL
{
    /// <summary>
    /// Contiene i messaggi di alert, errore e altro per l'applicazione.
    /// </summary>
    public class MESSAGES
    {
        /// <summary>
        /// Titolo dei messaggi per l'errore
        /// </summary>
        public class ERRORS_MSG
        {
            /// <summary>
            /// Caption for the error texts below; WARNINGS_MSG and ALERTS_MSG both use the caption
            /// text "ATTENZIONE!".
            /// </summary>
            public const string TITLE = "ERRORE!";
            public const string SALVATAGGIO_DATI = "Si è verificato un errore durante il salvataggio dei dati.";
            /// <summary>
            /// CheckLogin also returns this text when its DAL call throws.
            /// </summary>
            public const string ESTRAZIONE_DATI = "Si è verificato un errore durante la lettura dei dati.";
            public const string CANCELLAZIONE_DATI = "Si è verificato un errore durante la cancellazione dei dati.";
            public const string GENERAZIONE_CODICE = "Si è verificato un errore durante la generazione del numero documento.";
            public const string PRINT = "Si è verificato un errore durante l'operazione di stampa.";
            public const string CONN_DB_FAULT = "Impossibile aprire la connessione al DB.";
            /// <summary>
            /// The \r\n pair puts a line break inside the text; several other messages here use the
            /// same pair.
            /// </summary>
            public const string SYNC_SRV_NULL = "Nome server non rilevato.\r\nInserire il nome del server dal pannello delle impostazioni.";
            public const string BACKUP_DB = "Si è verificato un errore durante il Backup del DB.";
            public const string RESTORE_DB = "Si è verificato un errore durante il Restore del DB.";
            public const string LETTURA_DATI_EXCEL = "Si è verificato un errore durante la lettura del file.";
        }

        /// <summary>
        /// Titolo dei messaggi di warning
        /// </summary>
        public class WARNINGS_MSG
        {
            public const string TITLE = "ATTENZIONE!";
            /// <summary>
            /// CheckLogin returns this text when the DAL finds no matching user.
            /// </summary>
            public const string FAILED_LOGIN = "Username o passord errati.";
            /// <summary>
            /// CheckLogin returns this text together with the user object when that user is frozen.
            /// </summary>
            public const string FROZEN_USER = "Utente non abilitato all'accesso.";
            public const string INT_CONTENT = "Inserire solo numeri interi.";
            public const string DOUBLE_CONTENT = "Inserire solo numeri interi o decimali.";
            public const string EMPTY_CONTENT = "Il campo non può essere vuoto.";
            public const string ART_EXISTS = "Articolo già presente in archivio.";
            public const string CONFLITTO_CANCELLAZIONE = "L'elemento selezionato risulta associato ad altre entità.\r\nImpossibile cancellare.";
            public const string ANAGRAFICA_EXISTS = "Anagrafica già presente in archivio.";
            public const string GIACENZA_EXCIDING = "Quantità non presente in magazzino";
            public const string GIACENZA_DISTR_EXCIDING = "Quantità non presente nel distributore";
            /// <summary>
            /// This warning ends with a question, unlike the others in this group, and its second
            /// line follows the \r\n break.
            /// </summary>
            public const string SCARICO_DISTR_NO_QTA = "Non sono stati inseriti valori riguardanti le attuali giacenze del distributore.\r\nVerrano considerati valori pari a 0. Salvare i cambiamenti?";
            public const string NO_RIGHT_PRINTER = "Impossibile stampare questo documento con l'attuale stampante predefinita";
            public const string NO_RIGHT_USER = "Utente non autorizzato alla gestione.";
        }

        /// <summary>
        /// Titolo dei messaggi di alert
        /// </summary>
        public class ALERTS_MSG
        {
            public const string TITLE = "ATTENZIONE!";
            public const string NO_ROW_SELECTED = "Selezionare una riga dall'elenco.";
            public const string NO_CARICO = "Impossibile effettuare operazioni di carico magazzino da un pc client.";
            public const string DATE_DISCORDANTI = "Discordanza date (dal - al)";
            public const string APP_RUNNING = "Applicazione già avviata.";
            public const string STAMPA_DOC_DIVERSI = "Impossibile stampare tipi di documenti diversi.";
            public const string NUOVO_DOC_DA_ESISTENTE = "Il documento attuale è stato creato da un'altra macchina.\r\nImpossibile creare un nuovo documento.";
        }

        /// <summary>
        /// Titolo dei messaggi di conferma azioni
        /// </summary>
        public class CONFIRM
        {
            public const string TITLE = "CONFERMA OPERAZIONE!";
            public const string DELETE = "Cancellare l'elemento selezionato?";
            public const string DELETE_MAGAZZINO = "Verranno cancellati tutti i lotti presenti.\r\nCancellare l'elemento selezionato?";
            public const string SAVE = "Salvare i cambiamenti?";
            /// <summary>
            /// MORE_DDT_TV_1 and MORE_DDT_TV_2 frame a count: the trailing and leading spaces
            /// supply the gaps, as in "Sono presenti " + 3 + MORE_DDT_TV_2.
            /// </summary>
            public const string MORE_DDT_TV_1 = "Sono presenti ";
            public const string MORE_DDT_TV_2 = " DDT TENTATA VENDITA ancora aperti. Creare il nuovo documento?";
            public const string BACKUP_DB = "Creare file di backup dei dati?";
            public const string RESTORE_DB = "L'operazione cancellerà le ultime modifiche!\r\nRipristinare il DataBase?";
            /// <summary>
            /// Starts with a space like MORE_DDT_TV_2, so it reads as a tail that follows a prefix
            /// and a count.
            /// </summary>
            public const string MORE_DDT_D_2 = " DDT DISTRIBUTORI ancora aperti. Creare il nuovo documento?";
            public const string ESTREMI_PAGAMENTO = "Inserire gli estremi di pagamento?\r\n(Di default il documento verrà considerato non pagato).";
            public const string PRINT_DOCUMENTO = "Stampare il documento?";
            public const string PRINT_DOCUMENTO_SAVE = "Salvataggio effettuato\r\nStampare il documento?";
            public const string PRINT_FORMATO = "Stampare il documento in formato scontrino?";
            /// <summary>
            /// Starts with a space so that a number can precede it, for example 4 followed by this
            /// text.
            /// </summary>
            public const string PRINT_NUMERO_DOCUMENTI = " documenti da stampare.\r\nProcedere con la stampa?";
            public const string DOCUMENT_EDIT = "Modificare il documento?";
        }

        /// <summary>
        /// Titolo dei messaggi di notifica eventi
        /// </summary>
        public class MSG
        {
            public const string TITLE = "MESSAGGIO";
            public const string BACKUP_DB = "Backup DB effettuato con successo";
            public const string RESTORE_DB = "Restore DB effettuato con successo";
            /// <summary>
            /// Unlike the other MSG texts, this one reports that the restore could not be done; it
            /// contains a \r\n break.
            /// </summary>
            public const string RESTORE_DB_NO_FILE = "Non è stato effettuato alcun backup.\r\nImpossibile ripristinare!.";
        }

        /// <summary>
        /// Messaggi per la stampa dei scontrini
        /// </summary>
        public class PRINT_TEXT
        {
            /// <summary>
            /// A single dash, the only text in PRINT_TEXT.
            /// </summary>
            public const string NO_SCHEDE = "-";
        }
    }
}
