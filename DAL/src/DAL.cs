using System;
using System.Collections.Generic;
using Entities;
using Dynamic;
using System.Data.OleDb;

namespace DAL
{
    /// <summary>
    /// Each method opens its own OleDbConnection from Globals.ConnectionString, and the using block
    /// closes it on every path. Exceptions are not caught here. They reach the BLL wrappers, which
    /// log them and return -1 or null.
    /// </summary>
    public static class DAL_Protocollo
    {
        /// <summary>
        /// Recupero tutti gli ambiti
        /// OUTPUT
        /// List<DynamicAmbito> gli ambiti
        /// </summary>
        public static List<DynamicAmbito> GetAmbiti() 
        {
            List<DynamicAmbito> lstAmbito = new List<DynamicAmbito>();

            using (OleDbConnection oConn = new OleDbConnection())
            {
                oConn.ConnectionString = Globals.ConnectionString;
                protocollo db = new Entities.protocollo();
                // The query has no ORDER BY, so the list order is whatever the provider returns.
                OleDbCommand ocommand = new OleDbCommand(SQLString.Ambiti.AMBITI_Get(), oConn);
                OleDbDataAdapter adapter = new OleDbDataAdapter(ocommand);
                adapter.SelectCommand = ocommand;
                oConn.Open();
                adapter.Fill(db.AMBITI);
                if (db.AMBITI.Count > 0)
                {
                    int index = 0;
                    foreach (Entities.protocollo.AMBITIRow row in db.AMBITI.Rows)
                    {
                        DynamicAmbito ris = Entities.Entities.getDynamicAmbito(row);
                        // Inserting at a rising index appends, keeping the order rows were filled
                        // in. An empty table gives an empty list, never null.
                        lstAmbito.Insert(index++, ris);
                    }
                    return lstAmbito;
                }
            }
            return lstAmbito;
        }

        /// <summary>
        /// Inserisco l'ambito nel database
        /// OUTPUT
        /// int ris = codice di esito
        /// 1 -> tutto ok
        /// </summary>
        /// <param name="da">l'ambito da inserire nel database</param>
        /// <returns>esito della query</returns>
        public static int InsertAmbito(DynamicAmbito da)
        {
            using (OleDbConnection oConn = new OleDbConnection())
            {
                oConn.ConnectionString = Globals.ConnectionString;
                OleDbCommand ocommand = new OleDbCommand(SQLString.Ambiti.AMBITI_Insert(da), oConn);
                oConn.Open();
                ocommand.ExecuteNonQuery();
            }
            // Returns 1 whatever ExecuteNonQuery reports. A statement that affects no row still
            // counts as success, and failures show only as exceptions.
            return 1;
        }
        /// <summary>
        /// Aggiorna l'ambito nel database
        /// OUTPUT
        /// int ris = codice di esito
        /// 1 -> tutto ok
        /// </summary>
        /// <param name="da">l'ambito da aggiornare nel database</param>
        /// <returns>esito della query</returns>
        public static int UpdateAmbito(DynamicAmbito da)
        {
            using (OleDbConnection oConn = new OleDbConnection())
            {
                oConn.ConnectionString = Globals.ConnectionString;
                OleDbCommand ocommand = new OleDbCommand(SQLString.Ambiti.AMBITI_Update(da), oConn);
                oConn.Open();
                ocommand.ExecuteNonQuery();
            }
            // Returns 1 even when no row has that ID.
            return 1;
        }
        /// <summary>
        /// Elimina l'ambito nel database
        /// OUTPUT
        /// int ris = codice di esito
        /// 1 -> tutto ok
        /// </summary>
        /// <param name="id">l'id dell'ambito da eliminare</param>
        /// <returns>esito della query</returns>
        public static int DeleteAmbito(string id)
        {
            using (OleDbConnection oConn = new OleDbConnection())
            {
                oConn.ConnectionString = Globals.ConnectionString;
                OleDbCommand ocommand = new OleDbCommand(SQLString.Ambiti.AMBITI_Delete(id), oConn);
                oConn.Open();
                ocommand.ExecuteNonQuery();
            }
            // Returns 1 even when no row has that ID.
            return 1;
        }
        /// <summary>
        /// Recupera l'ambito da un id ricevuto come parametro
        /// </summary>
        /// <param name="id">id dell'ambito da recuperare</param>
        /// <returns>l'ambito</returns>
        public static DynamicAmbito GetAmbitoById(string id)
        {
            using (OleDbConnection oConn = new OleDbConnection())
            {
                oConn.ConnectionString = Globals.ConnectionString;
                protocollo db = new Entities.protocollo();
                OleDbCommand ocommand = new OleDbCommand(SQLString.Ambiti.AMBITI_GetById(id), oConn);
                OleDbDataAdapter adapter = new OleDbDataAdapter(ocommand);
                adapter.SelectCommand = ocommand;
                oConn.Open();
                adapter.Fill(db.AMBITI);
                if (db.AMBITI.Count > 0)
                {
                    // Only the first row is mapped if several share the ID. No row gives null.
                    return Entities.Entities.getDynamicAmbito(db.AMBITI[0]);
                }
            }
            return null;
        }

        #region Protocollo
        /// <summary>
        /// Recupero tutti i protocolli
        /// OUTPUT
        /// List<DynamicProtocollo> i protocolli
        /// </summary>
        public static List<DynamicProtocollo> GetProtocollo()
        {
            List<DynamicProtocollo> lstProtocollo = new List<DynamicProtocollo>();

            using (OleDbConnection oConn = new OleDbConnection())
            {
                oConn.ConnectionString = Globals.ConnectionString;
                protocollo db = new Entities.protocollo();
                OleDbCommand ocommand = new OleDbCommand(SQLString.Protocollo.PROTOCOLLO_Get(), oConn);
                OleDbDataAdapter adapter = new OleDbDataAdapter(ocommand);
                adapter.SelectCommand = ocommand;
                oConn.Open();
                adapter.Fill(db.PROTOCOLLO);
                if (db.PROTOCOLLO.Count > 0)
                {
                    int index = 0;
                    foreach (Entities.protocollo.PROTOCOLLORow row in db.PROTOCOLLO.Rows)
                    {
                        DynamicProtocollo ris = Entities.Entities.getDynamicProtocollo(row);
                        lstProtocollo.Insert(index++, ris);
                    }
                    return lstProtocollo;
                }
            }
            return lstProtocollo;
        }

        /// <summary>
        /// Runs the same full SELECT as GetProtocollo but keeps only the number string of each row.
        /// CreateNum relies on it covering every stored protocol.
        /// </summary>
        public static List<string> GetNumProtocolloList()
        {
            List<string> lstNumero = new List<string>();

            using (OleDbConnection oConn = new OleDbConnection())
            {
                oConn.ConnectionString = Globals.ConnectionString;
                protocollo db = new Entities.protocollo();
                OleDbCommand ocommand = new OleDbCommand(SQLString.Protocollo.PROTOCOLLO_Get(), oConn);
                OleDbDataAdapter adapter = new OleDbDataAdapter(ocommand);
                adapter.SelectCommand = ocommand;
                oConn.Open();
                adapter.Fill(db.PROTOCOLLO);
                if (db.PROTOCOLLO.Count > 0)
                {
                    int index = 0;
                    foreach (Entities.protocollo.PROTOCOLLORow row in db.PROTOCOLLO.Rows)
                    {
                        string ris = Entities.Entities.getDynamicProtocolloNum(row);
                        lstNumero.Insert(index++, ris);
                    }
                    return lstNumero;
                }
            }
            return lstNumero;
        }

        /// <summary>
        /// Inserisco il protocollo nel database
        /// OUTPUT
        /// int ris = codice di esito
        /// 1 -> tutto ok
        /// </summary>
        /// <param name="dp">il protocollo da inserire nel database</param>
        /// <returns>esito della query</returns>
        public static int InsertProtocollo(DynamicProtocollo dp)
        {
            using (OleDbConnection oConn = new OleDbConnection())
            {
                oConn.ConnectionString = Globals.ConnectionString;
                OleDbCommand ocommand = new OleDbCommand(SQLString.Protocollo.PROTOCOLLO_Insert(dp), oConn);
                oConn.Open();
                ocommand.ExecuteNonQuery();
            }
            return 1;
        }
        /// <summary>
        /// Recupera un protocollo da un id ricevuto come parametro
        /// </summary>
        /// <param name="idProtocollo">id del protocollo da recuperare</param>
        /// <returns>il protocollo</returns>
        public static DynamicProtocollo GetProtocolloById(string idProtocollo)
        {
            using (OleDbConnection oConn = new OleDbConnection())
            {
                oConn.ConnectionString = Globals.ConnectionString;
                protocollo db = new Entities.protocollo();
                OleDbCommand ocommand = new OleDbCommand(SQLString.Protocollo.PROTOCOLLO_GetById(idProtocollo), oConn);
                OleDbDataAdapter adapter = new OleDbDataAdapter(ocommand);
                adapter.SelectCommand = ocommand;
                oConn.Open();
                adapter.Fill(db.PROTOCOLLO);
                if (db.PROTOCOLLO.Count > 0)
                {
                    return Entities.Entities.getDynamicProtocollo(db.PROTOCOLLO[0]);
                }
            }
            return null;
        }


        public static int UpdateProtocollo(DynamicProtocollo dp)
        {
            using (OleDbConnection oConn = new OleDbConnection())
            {
                oConn.ConnectionString = Globals.ConnectionString;
                OleDbCommand ocommand = new OleDbCommand(SQLString.Protocollo.PROTOCOLLO_Update(dp), oConn);
                oConn.Open();
                ocommand.ExecuteNonQuery();
            }
            return 1;
        }


        #endregion
    }

    /// <summary>
    /// Builds SQL as text. Every value is placed inside a quoted literal, with single quotes
    /// doubled so the value cannot close the literal early.
    /// </summary>
    public static class SQLString
    {
        /// <summary>
        /// Raddoppia gli apici per l'uso in un letterale SQL
        /// </summary>
        /// <param name="valore">il valore da proteggere</param>
        /// <returns>il valore con gli apici raddoppiati</returns>
        private static string Escape(string valore)
        {
            // O'Neil becomes O''Neil. Null stays null, and concatenating null adds nothing, so a
            // null id produces the literal ''.
            return valore == null ? null : valore.Replace("'", "''");
        }

        public static class Utenti 
        {
            /// <summary>
            /// Query per verificare il login dell'utente
            /// </summary>
            /// <param name="user">userid dell'utente</param>
            /// <param name="pw">password dell'utente</param>
            /// <returns>la query di verifica</returns>
            public static string UTENTI_CheckLogin(string user,string pw)
            {
                // Userid and password are matched in the same WHERE clause. Zero rows means a
                // failed login.
                return "SELECT * FROM UTENTI WHERE USERID = '" + Escape(user) + "' AND PASSWORD = '" + Escape(pw) + "'";
            }

            /// <summary>
            /// Recupero tutti gli utenti
            /// </summary>
            public static string UTENTI_Get()
            {
                return "SELECT * FROM UTENTI";
            }

            /// <summary>
            /// Query per la cancellazione di un utente dalla tabella utenti
            /// </summary>
            /// <param name="id">l'id dell'utente da cancellare</param>
            /// <returns>la query di cancellazione</returns>
            public static string UTENTI_Delete(string id)
            {
                return "DELETE FROM UTENTI WHERE [ID] = '" + Escape(id) + "'";
            }

            /// <summary>
            /// Query per la scrittura di un nuovo utente
            /// </summary>
            /// <param name="du">l'utente da inserire</param>
            public static string UTENTI_Insert(DynamicUser du)
            {
                // Non-id fields call Replace directly, so a null field throws
                // NullReferenceException before any query runs, and the BLL reports -1. Trim
                // follows the quote doubling, so stored values lose surrounding spaces. FROZEN
                // always starts as False.
                return "INSERT INTO UTENTI ([ID], [NOME], [COGNOME], [EMAIL], [USERID], [PASSWORD], [LEVEL], [AMBITO], [FROZEN]) VALUES ('" + Escape(du.id_user) + "', '" + du.nome.Replace("'", "''").Trim() + "', '" + du.cognome.Replace("'", "''").Trim() + "', '" + du.email.Replace("'", "''").Trim() + "', '" + du.userid.Replace("'", "''").Trim() + "', '" + du.password.Replace("'", "''").Trim() + "', '" + du.level.Replace("'", "''").Trim() + "', '" + du.ambito.Replace("'", "''").Trim() + "', False)";
            }

            /// <summary>
            /// Query per aggiornare le info di un utente
            /// </summary>
            /// <param name="du">l'utente da aggiornare</param>
            public static string UTENTI_Update(DynamicUser du)
            {
                // FROZEN is not touched here. PASSWORD is rewritten on every update from
                // du.password, so the caller must pass the current password even when it is not
                // changing.
                return "UPDATE UTENTI SET [NOME] = '" + du.nome.Replace("'", "''").Trim() +
                    "',  [COGNOME] = '" + du.cognome.Replace("'", "''").Trim() +
                    "', [EMAIL] = '" + du.email.Replace("'", "''").Trim() +
                    "', [USERID] = '" + du.userid.Replace("'", "''").Trim() +
                    "', [PASSWORD] = '" + du.password.Replace("'", "''").Trim() +
                    "', [LEVEL] = '" + du.level.Replace("'", "''").Trim() +
                    "', [AMBITO] = '" + du.ambito.Replace("'", "''").Trim() +
                    "' WHERE [ID] =  '" + Escape(du.id_user) + "'";
            }

            /// <summary>
            /// Recupero un utente da un id
            /// </summary>
            /// <param name="idUser">id dell'utente da recuperare</param>
            /// <returns>la query di recupero</returns>
            internal static string UTENTI_GetById(string idUser)
            {
                return "SELECT * FROM UTENTI WHERE [ID] = '" + Escape(idUser) + "'";
            }
        }

        public static class Ambiti
        {
            /// <summary>
            /// Recupero tutti gli ambiti
            /// </summary>
            public static string AMBITI_Get()
            {
                return "SELECT * FROM AMBITI";
            }

            /// <summary>
            /// Query per la cancellazione di un ambito dalla tabella ambiti
            /// </summary>
            /// <param name="id">l'id dell'ambito da cancellare</param>
            /// <returns>la query di cancellazione</returns>
            public static string AMBITI_Delete(string id)
            {
                return "DELETE FROM AMBITI WHERE [ID] = '" + Escape(id) + "'";
            }

            /// <summary>
            /// Query per la scrittura di un nuovo ambito
            /// </summary>
            /// <param name="da">l'ambito da inserire</param>
            public static string AMBITI_Insert(DynamicAmbito da)
            {
                // The ID goes through Escape and is not trimmed. The text fields are trimmed, and
                // a null one throws.
                return "INSERT INTO AMBITI ([ID], [AMBITO], [AMBITO_DESCRIZIONE]) VALUES ('" + Escape(da.ID) + "', '" + da.Ambito.Replace("'", "''").Trim() + "', '" + da.Ambito_descrizione.Replace("'", "''").Trim() + "')";
            }

            /// <summary>
            /// Query per aggiornare le info di un ambito
            /// </summary>
            /// <param name="da">l'ambito da aggiornare</param>
            public static string AMBITI_Update(DynamicAmbito da)
            {
                // Only AMBITO and AMBITO_DESCRIZIONE change. The ID is used only to select the
                // row.
                return "UPDATE AMBITI SET [AMBITO] = '" + da.Ambito.Replace("'", "''").Trim() +
                    "',  [AMBITO_DESCRIZIONE] = '" + da.Ambito_descrizione.Replace("'", "''").Trim() +
                    "' WHERE [ID] =  '" + Escape(da.ID) + "'";
            }

            /// <summary>
            /// Recupero un ambito da un id
            /// </summary>
            /// <param name="idAmbito">id dell'ambito da recuperare</param>
            /// <returns>la query di recupero</returns>
            internal static string AMBITI_GetById(string idAmbito)
            {
                return "SELECT * FROM AMBITI WHERE [ID] = '" + Escape(idAmbito) + "'";
            }
        }

        #region Protocollo
        public static class Protocollo
        {
            /// <summary>
            /// Recupero tutti i protocolli
            /// </summary>
            public static string PROTOCOLLO_Get()
            {
                return "SELECT * FROM PROTOCOLLO";
            }

            /// <summary>
            /// Query per la cancellazione di un protocollo dalla tabella protocollo
            /// </summary>
            /// <param name="id">l'id del protocollo da cancellare</param>
            /// <returns>la query di cancellazione</returns>
            public static string PROTOCOLLO_Delete(string id)
            {
                return "DELETE FROM PROTOCOLLO WHERE [ID] = '" + Escape(id) + "'";
            }

            /// <summary>
            /// Query per la scrittura di un nuovo protocollo
            /// </summary>
            /// <param name="dp">il protocollo da inserire</param>
            public static string PROTOCOLLO_Insert(DynamicProtocollo dp)
            {
                // DATA, DATA_CREAZIONE and DATA_MODIFICA all come from DateTime.Now, not from dp.
                // They are written with the current culture's default format, so the database must
                // parse that format. Each is a separate read, so the three can differ slightly.
                // ENTRATA is bool.ToString(), i.e. unquoted True or False.
                return "INSERT INTO PROTOCOLLO ([ID], [NUMERO], [ENTRATA], [AMBITO], [DATA], [OGGETTO], [DESTINATARIO], [MITTENTE], [UTENTE], [NOTE], [FILEPATH], [DATA_CREAZIONE], [DATA_MODIFICA]) VALUES ('"
                    + Escape(dp.ID) + "', '" + dp.Numero.Replace("'", "''").Trim() + "', " + dp.entrata.ToString() + ", '" + dp.Ambito.Replace("'", "''").Trim() + "', '"
                    + DateTime.Now + "', '" + dp.Oggetto.Replace("'", "''").Trim() + "', '" + dp.Destinatario.Replace("'", "''").Trim() + "', '" + dp.Mittente.Replace("'", "''").Trim() + "', '"
                    + dp.Utente.Replace("'", "''").Trim() + "', '" + dp.Note.Replace("'", "''").Trim() + "', '" + dp.FilePath.Replace("'", "''").Trim() + "', '"
                    + DateTime.Now + "', '" + DateTime.Now + "')";
            }

            public static string PROTOCOLLO_Update(DynamicProtocollo dp)
            {
                // NUMERO, ENTRATA, AMBITO, DATA and DATA_CREAZIONE are left as stored. Only
                // DATA_MODIFICA is refreshed, from the current time in the current culture's
                // format.
                return "UPDATE PROTOCOLLO SET [OGGETTO] = '" + dp.Oggetto.Replace("'", "''").Trim() +
                    "', [DESTINATARIO] = '" + dp.Destinatario.Replace("'", "''").Trim() +
                    "', [MITTENTE] = '" + dp.Mittente.Replace("'", "''").Trim() +
                    "', [UTENTE] = '" + dp.Utente.Replace("'", "''").Trim() +
                    "', [NOTE] = '" + dp.Note.Replace("'", "''").Trim() +
                    "', [FILEPATH] = '" + dp.FilePath.Replace("'", "''").Trim() +
                    "', [DATA_MODIFICA] = '" + DateTime.Now +
                    "' WHERE [ID] =  '" + Escape(dp.ID) + "'";
            }

            /// <summary>
            /// Recupero un protocollo da un id
            /// </summary>
            /// <param name="idProtocollo">id del protocollo da recuperare</param>
            /// <returns>la query di recupero</returns>
            internal static string PROTOCOLLO_GetById(string idProtocollo)
            {
                return "SELECT * FROM PROTOCOLLO WHERE [ID] = '" + Escape(idProtocollo) + "'";
            }
        }
        #endregion
    }

    /// <summary>
    /// Same pattern as DAL_Protocollo: one connection per call, with exceptions left for the BLL to
    /// log.
    /// </summary>
    public static class DAL_Utenti
    {
        /// <summary>
        /// Effettuo il login controllato sul database
        /// OUTPUT
        /// DynamicUser oggetto di tipo mapping
        /// </summary>
        /// <param name="user">userid dell'utente</param>
        /// <param name="pw">password dell'utente</param>
        /// <returns>mi restituisce un oggetto DynamicUser nel caso il login sia riuscito</returns>
        public static DynamicUser CheckLogin(string user, string pw)
        {
            using (OleDbConnection oConn = new OleDbConnection())
            {
                oConn.ConnectionString = Globals.ConnectionString;
                protocollo db = new Entities.protocollo();
                OleDbCommand ocommand = new OleDbCommand(SQLString.Utenti.UTENTI_CheckLogin(user, pw), oConn);
                OleDbDataAdapter adapter = new OleDbDataAdapter(ocommand);
                adapter.SelectCommand = ocommand;
                oConn.Open();
                adapter.Fill(db.UTENTI);
                if (db.UTENTI.Count > 0)
                {
                    // Only the first matching row is mapped. The frozen flag is not checked here;
                    // BLL_Utenti.CheckLogin reads it.
                    return Entities.Entities.getDynamicUser(db.UTENTI[0]);
                }
            }
            return null;
        }

        /// <summary>
        /// Recupero tutti gli DynamicUser
        /// OUTPUT
        /// List<DynamicUser> gli utenti
        /// </summary>
        public static List<DynamicUser> GetUtenti() 
        {
            List<DynamicUser> lstUser = new List<DynamicUser>();

            using (OleDbConnection oConn = new OleDbConnection())
            {
                oConn.ConnectionString = Globals.ConnectionString;
                protocollo db = new Entities.protocollo();
                OleDbCommand ocommand = new OleDbCommand(SQLString.Utenti.UTENTI_Get(), oConn);
                OleDbDataAdapter adapter = new OleDbDataAdapter(ocommand);
                adapter.SelectCommand = ocommand;
                oConn.Open();
                adapter.Fill(db.UTENTI);
                if (db.UTENTI.Count > 0)
                {
                    int index = 0;
                    foreach (Entities.protocollo.UTENTIRow row in db.UTENTI.Rows)
                    {
                        DynamicUser ris = Entities.Entities.getDynamicUser(row);
                        lstUser.Insert(index++, ris);
                    }
                    return lstUser;
                }
            }
            return lstUser;
        }

        /// <summary>
        /// Recupera l'utente da un id ricevuto come parametro
        /// </summary>
        /// <param name="idUser">id dell'utente da recuperare</param>
        /// <returns>l'utente</returns>
        public static DynamicUser GetUtenteById(string idUser)
        {
            using (OleDbConnection oConn = new OleDbConnection())
            {
                oConn.ConnectionString = Globals.ConnectionString;
                protocollo db = new Entities.protocollo();
                OleDbCommand ocommand = new OleDbCommand(SQLString.Utenti.UTENTI_GetById(idUser), oConn);
                OleDbDataAdapter adapter = new OleDbDataAdapter(ocommand);
                adapter.SelectCommand = ocommand;
                oConn.Open();
                adapter.Fill(db.UTENTI);
                if (db.UTENTI.Count > 0)
                {
                    return Entities.Entities.getDynamicUser(db.UTENTI[0]);
                }
            }
            return null;
        }

        /// <summary>
        /// Inserisco l'utente nel database
        /// OUTPUT
        /// int ris = codice di esito
        /// 1 -> tutto ok
        /// </summary>
        /// <param name="du">l'utente da inserire nel database</param>
        /// <returns>esito della query</returns>
        public static int InsertUtente(DynamicUser du)
        {
            using (OleDbConnection oConn = new OleDbConnection())
            {
                oConn.ConnectionString = Globals.ConnectionString;
                OleDbCommand ocommand = new OleDbCommand(SQLString.Utenti.UTENTI_Insert(du), oConn);
                oConn.Open();
                ocommand.ExecuteNonQuery();
            }
            return 1;
        }
        /// <summary>
        /// Aggiorna l'utente nel database
        /// OUTPUT
        /// int ris = codice di esito
        /// 1 -> tutto ok
        /// </summary>
        /// <param name="du">l'utente da aggiornare</param>
        /// <returns>esito della query</returns>
        public static int UpdateUtente(DynamicUser du)
        {
            using (OleDbConnection oConn = new OleDbConnection())
            {
                oConn.ConnectionString = Globals.ConnectionString;
                OleDbCommand ocommand = new OleDbCommand(SQLString.Utenti.UTENTI_Update(du), oConn);
                oConn.Open();
                ocommand.ExecuteNonQuery();
            }
            return 1;
        }
        /// <summary>
        /// Elimina l'utente nel database
        /// OUTPUT
        /// int ris = codice di esito
        /// 1 -> tutto ok
        /// </summary>
        /// <param name="id_user">l'id dell'utente da eliminare</param>
        /// <returns>esito della query</returns>
        public static int DeleteUtente(string id_user)
        {
            using (OleDbConnection oConn = new OleDbConnection())
            {
                oConn.ConnectionString = Globals.ConnectionString;
                OleDbCommand ocommand = new OleDbCommand(SQLString.Utenti.UTENTI_Delete(id_user), oConn);
                oConn.Open();
                ocommand.ExecuteNonQuery();
            }
            return 1;
        }
    }
}
