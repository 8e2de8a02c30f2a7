/*
 * Tests the business layer against a real SQLite file. Each test class derives from DatabaseNuovo,
 * whose constructor deletes the database file so that the DAL's next connection finds it missing
 * and rebuilds it from the protocollo.sql schema beside it. xUnit makes a new instance for each
 * test, so every test starts from the schema's seed rows, such as the admin/admin user the login
 * tests rely on. Esegui writes to the same file directly to set up states no BLL call produces.
 * Parallel runs are disabled because all tests share that one file.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using BLL;
using Dynamic;
using Entities;
using Mono.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Ogni test parte da un database nuovo, creato da protocollo.sql al primo accesso del DAL.
    /// Il file è quello di Globals.ConnectionString (sotto Mono la cartella base dei test non
    /// finisce con "/", quindi App_Data può stare altrove: lì si copia protocollo.sql).
    /// </summary>
    public abstract class DatabaseNuovo
    {
        /// <summary>
        /// Read from the same connection string the DAL uses, with backslashes turned into slashes
        /// as OleDbConnection.Open does, so the tests delete and overwrite exactly the file the DAL
        /// opens.
        /// </summary>
        protected static readonly string Database = new DbConnectionStringBuilder { ConnectionString = Globals.ConnectionString }["Data Source"].ToString().Replace('\\', '/');

        protected DatabaseNuovo()
        {
            // The schema has to sit beside the database, with the same name and a .sql extension,
            // because that is where Open looks when the database file is missing.
            string schema = Path.ChangeExtension(Database, ".sql");
            // Under Mono the folder of the database may not exist yet under the test output, and
            // File.Copy would fail without it.
            Directory.CreateDirectory(Path.GetDirectoryName(schema));
            // Copied only once; later tests reuse the copy.
            if (!File.Exists(schema))
                File.Copy(AppDomain.CurrentDomain.BaseDirectory + "/App_Data/protocollo.sql", schema);
            // File.Delete does nothing if the file is absent. Deleting it drops the rows of the
            // previous test, and the next DAL Open recreates the file from the schema.
            File.Delete(Database);
        }

        /// <summary>
        /// Each call opens and disposes its own connection outside the DAL, so a test can set
        /// columns such as FROZEN that no BLL method here writes.
        /// </summary>
        protected static void Esegui(string sql)
        {
            using (SqliteConnection conn = new SqliteConnection("Data Source=" + Database))
            using (SqliteCommand command = new SqliteCommand(sql, conn))
            {
                conn.Open();
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Each call gets a fresh GUID. The apostrophe in the surname checks that quotes survive
        /// the round trip through the DAL's SQL.
        /// </summary>
        protected static DynamicUser NuovoUtente(string userid, string password)
        {
            return new DynamicUser { id_user = Guid.NewGuid().ToString(), nome = "Mario", cognome = "D'Amico", email = "m@uff.it", userid = userid, password = password, level = "UTENTE", ambito = "UFF" };
        }

        /// <summary>
        /// Like NuovoUtente: a fresh GUID, fixed text fields, and only number, direction and file
        /// name chosen by the caller.
        /// </summary>
        protected static DynamicProtocollo NuovoProtocollo(string numero, bool entrata, string filePath)
        {
            return new DynamicProtocollo { ID = Guid.NewGuid().ToString(), Numero = numero, Ambito = "UFF", entrata = entrata, Oggetto = "Oggetto", Destinatario = "Ditta", Mittente = "Comune", Utente = "Rossi Mario", Note = "", FilePath = filePath };
        }
    }

    public class LoginTests : DatabaseNuovo
    {
        [Fact]
        public void CredenzialiGiuste_RestituisconoLUtenteComeSalvato()
        {
            string msg;
            // admin/admin exists only because of the seed rows in a fresh schema. It must log in
            // with an empty message, administrator level and not frozen.
            DynamicUser admin = BLL_Utenti.CheckLogin("admin", "admin", out msg);
            Assert.Equal("", msg);
            Assert.Equal(Tools.TipoUtente.AMMINISTRATORE.ToString(), admin.level);
            Assert.False(admin.frozen);

            BLL_Utenti.InsertUtente(NuovoUtente("mrossi", "pw"));
            DynamicUser u = BLL_Utenti.CheckLogin("mrossi", "pw", out msg);
            // cognome_nome is surname, a space, then name: "D'Amico" and "Mario" give "D'Amico
            // Mario".
            Assert.Equal(new[] { "Mario", "D'Amico", "D'Amico Mario", "m@uff.it", "mrossi", "pw", "UTENTE", "UFF" },
                new[] { u.nome, u.cognome, u.cognome_nome, u.email, u.userid, u.password, u.level, u.ambito });
        }

        [Fact]
        public void CredenzialiErrate_NessunUtente()
        {
            string msg;
            Assert.Null(BLL_Utenti.CheckLogin("admin", "sbagliata", out msg));
            Assert.Equal(MESSAGES.WARNINGS_MSG.FAILED_LOGIN, msg);
            // A password made of quotes and an always-true OR clause must be refused just like any
            // wrong password, with the same warning.
            Assert.Null(BLL_Utenti.CheckLogin("admin", "' OR '1'='1", out msg));
            Assert.Equal(MESSAGES.WARNINGS_MSG.FAILED_LOGIN, msg);
        }

        [Fact]
        public void UtenteBloccato_AvvisoDiAccessoNegato()
        {
            string msg;
            BLL_Utenti.InsertUtente(NuovoUtente("bloccato", "pw"));
            // The user built by NuovoUtente is not frozen, so FROZEN is set by SQL. CheckLogin
            // still returns the user, with frozen true and FROZEN_USER as the message instead of
            // an empty one.
            Esegui("UPDATE UTENTI SET FROZEN = 1 WHERE USERID = 'bloccato'");
            DynamicUser u = BLL_Utenti.CheckLogin("bloccato", "pw", out msg);
            Assert.True(u.frozen);
            Assert.Equal(MESSAGES.WARNINGS_MSG.FROZEN_USER, msg);
        }
    }

    public class AmbitiUtentiTests : DatabaseNuovo
    {
        [Fact]
        public void Ambiti_InserisciLeggiModificaElimina()
        {
            DynamicAmbito a = new DynamicAmbito { ID = Guid.NewGuid().ToString(), Ambito = "UFF", Ambito_descrizione = "Ufficio dell'ente" };
            // Inserts return the number of rows affected, here 1.
            Assert.Equal(1, BLL_Protocollo.InsertAmbito(a));
            BLL_Protocollo.InsertAmbito(new DynamicAmbito { ID = Guid.NewGuid().ToString(), Ambito = "AMM", Ambito_descrizione = "" });
            // GetAmbiti is expected to return UFF before AMM, the order of insertion. The
            // apostrophe in the description must come back intact.
            Assert.Equal(new[] { "UFF", "AMM" }, BLL_Protocollo.GetAmbiti().Select(x => x.Ambito));
            Assert.Equal("Ufficio dell'ente", BLL_Protocollo.GetAmbitoById(a.ID).Ambito_descrizione);

            a.Ambito = "SEG";
            a.Ambito_descrizione = "Segreteria";
            Assert.Equal(1, BLL_Protocollo.UpdateAmbito(a));
            DynamicAmbito letto = BLL_Protocollo.GetAmbitoById(a.ID);
            Assert.Equal("SEG", letto.Ambito);
            Assert.Equal("Segreteria", letto.Ambito_descrizione);

            BLL_Protocollo.DeleteAmbito(a.ID);
            // A lookup after deletion gives null rather than throwing, and only AMM remains in the
            // list.
            Assert.Null(BLL_Protocollo.GetAmbitoById(a.ID));
            Assert.Single(BLL_Protocollo.GetAmbiti());
        }

        [Fact]
        public void Utenti_InserisciLeggiModificaElimina()
        {
            DynamicUser u = NuovoUtente("mrossi", "pw");
            Assert.Equal(1, BLL_Utenti.InsertUtente(u));
            // The seeded admin comes first, then the new user.
            Assert.Equal(new[] { "admin", "mrossi" }, BLL_Utenti.GetUtenti().Select(x => x.userid));

            u.email = "nuova@uff.it";
            u.ambito = "AMM";
            Assert.Equal(1, BLL_Utenti.UpdateUtente(u));
            DynamicUser letto = BLL_Utenti.GetUtenteById(u.id_user);
            Assert.Equal("nuova@uff.it", letto.email);
            Assert.Equal("AMM", letto.ambito);

            // The second argument is passed empty; the assertions only check that the user is
            // gone.
            BLL_Utenti.DeleteUtente(u.id_user, "");
            Assert.Null(BLL_Utenti.GetUtenteById(u.id_user));
            // Only the seeded admin remains.
            Assert.Single(BLL_Utenti.GetUtenti());
        }
    }

    public class ProtocolloTests : DatabaseNuovo
    {
        /// <summary>
        /// CreateNum stamps the current year, so expected numbers are built from it instead of
        /// being fixed.
        /// </summary>
        private static readonly string Anno = DateTime.Now.Year.ToString();

        [Fact]
        public void CreateNum_PrimoPoiIlPiuAltoPiuUno()
        {
            // With no protocols stored, the first number for an ambito is 1/ambito/year.
            Assert.Equal("1/UFF/" + Anno, BLL_Protocollo.CreateNum("UFF"));
            BLL_Protocollo.InsertProtocollo(NuovoProtocollo("10/UFF/2025", true, "a.pdf"));
            BLL_Protocollo.InsertProtocollo(NuovoProtocollo("9/AMM/" + Anno, true, "b.pdf"));
            // The existing numbers are 10/UFF/2025 and 9/AMM/year, yet CreateNum("AMM") gives
            // 11/AMM/year. The next number is the highest leading number over all records, 10,
            // plus one, whatever their ambito or year; only the suffix comes from the argument.
            Assert.Equal("11/AMM/" + Anno, BLL_Protocollo.CreateNum("AMM"));
        }

        [Fact]
        public void InsertProtocollo_SalvaIlProtocollo()
        {
            DynamicProtocollo p = NuovoProtocollo("1/UFF/" + Anno, false, "lettera.pdf");
            p.Oggetto = "Richiesta dell'ufficio";
            BLL_Protocollo.InsertProtocollo(p);

            DynamicProtocollo letto = BLL_Protocollo.GetProtocolloById(p.ID);
            Assert.Equal(p.Numero, letto.Numero);
            Assert.Equal("Richiesta dell'ufficio", letto.Oggetto);
            Assert.Equal("lettera.pdf", letto.FilePath);
            Assert.False(letto.entrata);
            // The test never sets Data, so it is stored as the time of insertion. Only the day is
            // compared, so the seconds between insert and assert don't matter.
            Assert.Equal(DateTime.Today, letto.Data.Date);
        }

        [Fact]
        public void GetProtocollo_PreparaLArchivio()
        {
            // GetProtocollo reshapes rows for the archive. This 18-character Oggetto must be cut
            // to its first 15 characters plus " ...", while a long Note and a Mittente of exactly
            // 15 characters stay whole.
            DynamicProtocollo p = NuovoProtocollo("12/UFF/" + Anno, true, "");
            p.Oggetto = "OGGETTOLUNGHISSIMO";
            p.Note = "NOTA CON SPAZI MOLTO LUNGA";
            p.Mittente = "QUINDICICARATTE";
            BLL_Protocollo.InsertProtocollo(p);
            BLL_Protocollo.InsertProtocollo(NuovoProtocollo("3/UFF/" + Anno, false, "f.pdf"));

            List<DynamicProtocollo> list = BLL_Protocollo.GetProtocollo();
            DynamicProtocollo entrata = list.Single(x => x.entrata);
            DynamicProtocollo uscita = list.Single(x => !x.entrata);
            // e_u follows entrata. FilePathVisible is false for the empty FilePath and true for
            // f.pdf. Numero_int is the part before the first slash, 12 here.
            Assert.Equal("entrata", entrata.e_u);
            Assert.Equal("uscita", uscita.e_u);
            Assert.False(entrata.FilePathVisible);
            Assert.True(uscita.FilePathVisible);
            Assert.Equal(12, entrata.Numero_int);
            Assert.Equal("OGGETTOLUNGHISS ...", entrata.Oggetto);
            Assert.Equal("NOTA CON SPAZI MOLTO LUNGA", entrata.Note);
            Assert.Equal("QUINDICICARATTE", entrata.Mittente);
        }

        [Fact]
        public void UpdateProtocollo_ModificaIlProtocollo()
        {
            DynamicProtocollo p = NuovoProtocollo("1/UFF/" + Anno, true, "vecchio.pdf");
            // Prefixing the ID with an apostrophe checks that the insert, the update and the read
            // by ID all handle a quote inside the key.
            p.ID = "PROT'" + p.ID;
            Assert.Equal(1, BLL_Protocollo.InsertProtocollo(p));
            // The update object sets only the ID and the editable fields. The read-back shows
            // Numero unchanged, so the update leaves it as inserted.
            Assert.Equal(1, BLL_Protocollo.UpdateProtocollo(new DynamicProtocollo { ID = p.ID, Oggetto = "NUOVO", Destinatario = "D", Mittente = "M", Note = "N", FilePath = "nuovo.pdf", Utente = "Bianchi Anna" }));

            DynamicProtocollo letto = BLL_Protocollo.GetProtocolloById(p.ID);
            Assert.Equal(new[] { "1/UFF/" + Anno, "NUOVO", "D", "M", "N", "nuovo.pdf", "Bianchi Anna" },
                new[] { letto.Numero, letto.Oggetto, letto.Destinatario, letto.Mittente, letto.Note, letto.FilePath, letto.Utente });
        }
    }

    public class ErroriDatabaseTests : DatabaseNuovo
    {
        [Fact]
        public void DatabaseIllegibile_MessaggioDiErroreELog()
        {
            // The file is written after the constructor deleted it, so Open finds it present,
            // skips the schema, and SQLite fails on the first query. Each BLL call must then
            // report failure its own way: null for reads, -1 for writes, and ESTRAZIONE_DATI as
            // CheckLogin's message.
            File.WriteAllText(Database, "questo non è un database SQLite, ma un file di testo qualsiasi");
            string msg;
            Assert.Null(BLL_Utenti.CheckLogin("admin", "admin", out msg));
            Assert.Equal(MESSAGES.ERRORS_MSG.ESTRAZIONE_DATI, msg);
            Assert.Null(BLL_Protocollo.GetAmbiti());
            Assert.Equal(-1, BLL_Utenti.InsertUtente(NuovoUtente("x", "y")));
            Assert.Equal(-1, BLL_Utenti.DeleteUtente("00000000-0000-0000-0000-000000000001", ""));
            Assert.Equal(-1, BLL_Protocollo.DeleteAmbito("UFF"));
            Assert.Equal(-1, BLL_Protocollo.InsertProtocollo(NuovoProtocollo("1/UFF/2026", true, "a.pdf")));
            Assert.Equal(-1, BLL_Protocollo.UpdateProtocollo(NuovoProtocollo("1/UFF/2026", true, "a.pdf")));
            Assert.Null(BLL_Protocollo.CreateNum("UFF"));
            // The failure must also be recorded in Log/error.txt under the base directory,
            // prefixed with the method name.
            Assert.Contains("CheckLogin: ", File.ReadAllText(AppDomain.CurrentDomain.BaseDirectory + "/Log/error.txt"));
        }
    }
}
