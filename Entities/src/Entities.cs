/*
 * Converts typed rows of the protocollo dataset into Dynamic objects by copying column values
 * field by field. Each static method reads one row and returns a new object, with no shared state
 * and no required call order. Creation and modification timestamps become formatted strings, and
 * the user's combined name is built from surname and name.
 */
using Dynamic;

namespace Entities
{
    /// <summary>
    /// classe delle entità
    /// </summary>
    public class Entities
    {
        /// <summary>
        /// Copies the three columns of an ambito row into a new DynamicAmbito.
        /// </summary>
        public static DynamicAmbito getDynamicAmbito(protocollo.AMBITIRow obj)
        {
            DynamicAmbito d = new DynamicAmbito();
            d.Ambito = obj.AMBITO;
            d.Ambito_descrizione = obj.AMBITO_DESCRIZIONE;
            d.ID = obj.ID;

            return d;
        }

        /// <summary>
        /// ottiene un dinamico del protocollo dal row
        /// </summary>
        /// <param name="obj">il row</param>
        /// <returns></returns>
        public static DynamicProtocollo getDynamicProtocollo(protocollo.PROTOCOLLORow obj)
        {
            DynamicProtocollo d = new DynamicProtocollo();
            d.Ambito = obj.AMBITO;
            d.Data = obj.DATA;
            // The format gives a two-digit day and month, a four-digit year and 24-hour hours and
            // minutes; Data above is copied without formatting.
            d.Data_creazione = obj.DATA_CREAZIONE.ToString("dd/MM/yyyy HH:mm");
            d.Data_modifica = obj.DATA_MODIFICA.ToString("dd/MM/yyyy HH:mm");
            d.Destinatario = obj.DESTINATARIO;
            d.FilePath = obj.FILEPATH;
            d.ID = obj.ID;
            d.Mittente = obj.MITTENTE;
            d.Note = obj.NOTE;
            d.Numero = obj.NUMERO;
            d.Oggetto = obj.OGGETTO;
            d.Utente = obj.UTENTE;
            d.entrata = obj.ENTRATA;
            return d;
        }

        /// <summary>
        /// ottiene un dinamico dell'utente dal row
        /// </summary>
        /// <param name="obj">il row</param>
        /// <returns></returns>
        public static DynamicUser getDynamicUser(protocollo.UTENTIRow obj)
        {
            DynamicUser d = new DynamicUser();
            d.cognome = obj.COGNOME;
            // Surname comes first, joined by one space: COGNOME "A" and NOME "B" give "A B".
            d.cognome_nome = obj.COGNOME + " " + obj.NOME;
            d.nome = obj.NOME;
            d.email = obj.EMAIL;
            d.id_user = obj.ID;
            d.level = obj.LEVEL;
            d.userid = obj.USERID;
            d.password = obj.PASSWORD;
            d.frozen = obj.FROZEN;
            d.ambito = obj.AMBITO;
            return d;
        }

        /// <summary>
        /// ottiene il numero dell'oggetto
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static string getDynamicProtocolloNum(protocollo.PROTOCOLLORow obj)
        {
            // Returns only the number column, without building a DynamicProtocollo.
            return obj.NUMERO;
        }
    }
}
