/*
 * Runs end-to-end tests on the live site. The Sito fixture copies the site to a temporary folder,
 * starts fastcgi-mono-server4 and nginx on two free ports, waits until the admin login works, and
 * seeds an ambito, a user and twelve protocols through the pages themselves. Browser acts as one
 * user: it keeps cookies and rebuilds each Web Forms post from the last HTML it read, so a Get of
 * the page must come before its Post. SitoTests shares one Sito across all its tests through
 * IClassFixture, and uses Sql to check or alter the site's SQLite file directly.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Mono.Data.Sqlite;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Il sito come lo avvia ./run (fastcgi-mono-server4 dietro nginx con nginx.conf), su una copia
    /// di Protocollo/src con un database nuovo: ambito UFF, l'utente lverdi (UTENTE) e i
    /// protocolli da 1 a 12 (i dispari in entrata, i pari in uscita).
    /// </summary>
    public class Sito : IDisposable
    {
        /// <summary>
        /// Base URL ending in a slash; pages are appended to it, and redirects to the root compare
        /// equal to it.
        /// </summary>
        public readonly string Indirizzo;
        /// <summary>
        /// A GUID makes the folder unique, so leftovers from another run cannot clash. The nginx
        /// files go into a sibling folder with "-nginx" appended.
        /// </summary>
        private readonly string cartella = Path.Combine(Path.GetTempPath(), "protocollo-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Every started server is kept here so that Dispose can kill it.
        /// </summary>
        private readonly List<Process> processi = new List<Process>();

        public Sito()
        {
            // Three levels up from the test binaries is the root that holds Protocollo/src and
            // nginx.conf.
            string radice = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", ".."));
            Copia(Path.Combine(radice, "Protocollo", "src"), cartella);
            string temp = cartella + "-nginx";
            Directory.CreateDirectory(temp);
            // One port for nginx to serve HTTP, the other for nginx to reach the FastCGI server.
            int porta = PortaLibera(), fastcgi = PortaLibera();
            // The nginx.conf template has @...@ placeholders filled with the ports, the temp
            // folder, the current user and the copied site.
            File.WriteAllText(Path.Combine(temp, "nginx.conf"), File.ReadAllText(Path.Combine(radice, "nginx.conf"))
                .Replace("@PORT@", porta.ToString()).Replace("@FASTCGI@", fastcgi.ToString()).Replace("@TEMP@", temp)
                .Replace("@USER@", Environment.UserName).Replace("@SITE@", cartella));
            // UseShellExecute false starts the program directly, so the Process Id is that of the
            // server itself, which Dispose kills.
            processi.Add(Process.Start(new ProcessStartInfo("fastcgi-mono-server4", "/applications=/:" + cartella + " /socket=tcp:127.0.0.1:" + fastcgi) { UseShellExecute = false }));
            processi.Add(Process.Start(new ProcessStartInfo("nginx", "-p " + temp + " -c " + temp + "/nginx.conf") { UseShellExecute = false }));
            Indirizzo = "http://127.0.0.1:" + porta + "/";

            Browser admin = null;
            // Tries once a second, up to 120 times. Exceptions are swallowed while the servers are
            // still starting. The loop ends only when the admin login lands on protocollo.aspx,
            // which needs nginx, FastCGI and the database all working.
            for (int i = 0; admin == null || admin.Url != Indirizzo + "SecureArea/protocollo.aspx"; i++)
            {
                if (i == 120)
                    throw new TimeoutException("Il sito non risponde su " + Indirizzo);
                Thread.Sleep(1000);
                try { admin = Accedi("admin", "admin"); } catch (Exception) { }
            }
            // Seeding goes through the real forms: first ambito UFF, then user lverdi with level
            // UTENTE.
            admin.Get("SecureArea/editAmbito.aspx");
            admin.Post(new Dictionary<string, string> { { "tbAmbito", "UFF" }, { "btnSalva", "Salva" } });
            admin.Get("SecureArea/editUtente.aspx");
            admin.Post(new Dictionary<string, string> { { "tbNome", "Luca" }, { "tbCognome", "Verdi" }, { "tbUserID", "lverdi" }, { "tbPassword", "pw" }, { "ddLevel", "UTENTE" }, { "btnAvanti0", "Salva" } });
            // For even i, ddEntrata is True, so protocol i+1 is odd and incoming: i=0 gives 1 in
            // entrata, i=1 gives 2 in uscita. Each protocol gets a small PDF upload.
            for (int i = 0; i < 12; i++)
            {
                admin.Get("SecureArea/protocollo.aspx");
                admin.Post(new Dictionary<string, string> { { "ddEntrata", i % 2 == 0 ? "True" : "False" }, { "tbOggetto", "Oggetto " + i }, { "tbDestinatario", "Ditta" }, { "tbMittente", "Comune" }, { "btnSalva", "Salva" } },
                    file: "doc" + i + ".pdf", contenuto: "%PDF-1.4");
            }
        }

        /// <summary>
        /// The login page is fetched first so that Post has its hidden fields. After the post, Url
        /// shows where the site redirected: protocollo.aspx on success.
        /// </summary>
        public Browser Accedi(string userid, string password)
        {
            Browser browser = new Browser(Indirizzo);
            browser.Get("default.aspx");
            browser.Post(new Dictionary<string, string> { { "tbUserId", userid }, { "tbPassword", password }, { "btnLogin", "Accedi" } });
            return browser;
        }

        /// <summary>
        /// Opens the site's database file directly with SQLite, bypassing the site. It returns the
        /// first column of the first row as a string, "" for no value, so it serves both SELECT and
        /// UPDATE.
        /// </summary>
        public string Sql(string sql)
        {
            using (SqliteConnection conn = new SqliteConnection("Data Source=" + cartella + "/App_Data/protocollo.mdb"))
            using (SqliteCommand command = new SqliteCommand(sql, conn))
            {
                conn.Open();
                return Convert.ToString(command.ExecuteScalar());
            }
        }

        /// <summary>Esegue l'azione con al posto del database un file che non lo è, poi lo rimette.</summary>
        public void DatabaseGuasto(Action azione)
        {
            // Restored in finally, so later tests in the shared fixture see the original data even
            // if the action throws. Overwrite is true because the broken file is still in place.
            string db = cartella + "/App_Data/protocollo.mdb";
            File.Copy(db, db + ".bak");
            File.WriteAllText(db, "non è un database");
            try { azione(); }
            finally { File.Copy(db + ".bak", db, true); File.Delete(db + ".bak"); }
        }

        /// <summary>
        /// Recursive copy that skips .mdb files and the Log and files folders, so the site starts
        /// with no database file and no uploads. Each level of the recursion creates its own empty
        /// files folder.
        /// </summary>
        private static void Copia(string da, string a)
        {
            Directory.CreateDirectory(a);
            foreach (string file in Directory.GetFiles(da).Where(f => !f.EndsWith(".mdb")))
                File.Copy(file, Path.Combine(a, Path.GetFileName(file)));
            foreach (string dir in Directory.GetDirectories(da))
                if (Path.GetFileName(dir) != "Log" && Path.GetFileName(dir) != "files")
                    Copia(dir, Path.Combine(a, Path.GetFileName(dir)));
            Directory.CreateDirectory(Path.Combine(a, "files"));
        }

        /// <summary>
        /// Binding port 0 lets the OS choose a free loopback port. The listener stops at once so
        /// that the server can bind that port.
        /// </summary>
        private static int PortaLibera()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int porta = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return porta;
        }

        /// <summary>
        /// kill sends its default signal to each server and the method waits for the kill command
        /// itself. It then waits up to ten seconds for the server to exit before deleting both
        /// folders.
        /// </summary>
        public void Dispose()
        {
            foreach (Process p in processi)
            {
                Process.Start("kill", p.Id.ToString()).WaitForExit();
                p.WaitForExit(10000);
            }
            Directory.Delete(cartella, true);
            Directory.Delete(cartella + "-nginx", true);
        }
    }

    /// <summary>
    /// Un utente con il suo cookie di sessione: apre le pagine e rimanda i moduli Web Forms
    /// (campi nascosti, caselle di testo ed elenchi come li ha ricevuti, più quelli indicati).
    /// </summary>
    public class Browser
    {
        /// <summary>
        /// Public and writable so that a test can hand one browser's page state to another.
        /// </summary>
        public string Url;
        public string Html;
        private readonly string indirizzo;
        /// <summary>
        /// Each Browser has its own cookie container, so two instances logged in as the same user
        /// keep separate sessions and separate page state.
        /// </summary>
        private readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });

        public Browser(string indirizzo)
        {
            this.indirizzo = indirizzo;
        }

        public void Get(string pagina)
        {
            // .Result blocks until the response arrives. HttpClient follows redirects by default,
            // so Leggi records the final page.
            Leggi(client.GetAsync(indirizzo + pagina).Result);
        }

        /// <param name="campi">nome del controllo (o nome completo, se contiene "$") e valore</param>
        public void Post(Dictionary<string, string> campi, string target = "", string argomento = "", string file = null, string contenuto = null)
        {
            // Rebuilds what a browser would submit from the last Html: hidden fields, text boxes
            // with their value ("" when there is no value attribute, since the unmatched group is
            // empty), and for each select the selected option, or the first option when none is
            // selected.
            Dictionary<string, string> dati = new Dictionary<string, string>();
            // The patterns match the attribute order in which Web Forms renders these tags.
            foreach (Match m in Regex.Matches(Html, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
                dati[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
            foreach (Match m in Regex.Matches(Html, "<input name=\"([^\"]+)\" type=\"text\"(?: value=\"([^\"]*)\")?"))
                dati[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
            foreach (Match m in Regex.Matches(Html, "<select name=\"([^\"]+)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
            {
                Match scelta = Regex.Match(m.Groups[2].Value, "<option selected=\"selected\" value=\"([^\"]*)\"");
                if (!scelta.Success)
                    scelta = Regex.Match(m.Groups[2].Value, "<option value=\"([^\"]*)\"");
                dati[m.Groups[1].Value] = WebUtility.HtmlDecode(scelta.Groups[1].Value);
            }
            // These carry the source of a script-driven postback, such as
            // ctl00$MainContent$ddVisualizza or a GridView page link with argument Page$2. They
            // stay empty for button posts.
            dati["__EVENTTARGET"] = target;
            dati["__EVENTARGUMENT"] = argomento;
            foreach (KeyValuePair<string, string> campo in campi)
                dati[campo.Key.Contains("$") ? campo.Key : Regex.Match(Html, "name=\"([^\"]*\\$" + campo.Key + ")\"").Groups[1].Value] = campo.Value;

            // Multipart is needed for the upload. Each part's Content-Type is removed and its name
            // quoted, so text fields arrive like a browser's plain form fields.
            MultipartFormDataContent form = new MultipartFormDataContent();
            foreach (KeyValuePair<string, string> dato in dati)
            {
                StringContent valore = new StringContent(dato.Value, Encoding.UTF8);
                valore.Headers.ContentType = null;
                form.Add(valore, "\"" + dato.Key + "\"");
            }
            if (file != null)
                form.Add(new ByteArrayContent(Encoding.UTF8.GetBytes(contenuto)), "\"" + Regex.Match(Html, "name=\"([^\"]*\\$FileUpload1)\"").Groups[1].Value + "\"", "\"" + file + "\"");
            // Posts back to the page last read, as Web Forms pages post to themselves.
            Leggi(client.PostAsync(Url, form).Result);
        }

        private void Leggi(HttpResponseMessage risposta)
        {
            // The URI of the final request after redirects, not the one asked for.
            Url = risposta.RequestMessage.RequestUri.ToString();
            // Decoded as UTF-8 whatever charset the response declares.
            Html = Encoding.UTF8.GetString(risposta.Content.ReadAsByteArrayAsync().Result);
        }
    }

    public class SitoTests : IClassFixture<Sito>
    {
        private static readonly Dictionary<string, string> Nessuno = new Dictionary<string, string>();
        private readonly Sito sito;

        public SitoTests(Sito sito)
        {
            this.sito = sito;
        }

        /// <summary>
        /// Takes the leading number of each cell shaped like 12/UFF/2026, in page order, e.g. "12".
        /// </summary>
        private static string[] Numeri(Browser browser)
        {
            return Regex.Matches(browser.Html, @"<td>(\d+)/UFF/\d+</td>").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
        }

        [Fact]
        public void SenzaSessione_SiTornaAlLogin()
        {
            Browser anonimo = new Browser(sito.Indirizzo);
            foreach (string pagina in new[] { "SecureArea/protocollo.aspx", "SecureArea/editProtocollo.aspx" })
            {
                anonimo.Get(pagina);
                // Without a session, both secure pages redirect to the site root.
                Assert.Equal(sito.Indirizzo, anonimo.Url);
            }

            // il modulo di un amministratore rimandato da chi non ha più la sessione
            Browser admin = sito.Accedi("admin", "admin");
            admin.Get("SecureArea/editAmbito.aspx");
            anonimo.Url = admin.Url;
            anonimo.Html = admin.Html;
            // The anonymous browser takes the admin's page and form state but keeps its own empty
            // cookies. Its post must be redirected to the root and must store nothing.
            anonimo.Post(new Dictionary<string, string> { { "tbAmbito", "SCADUTA" }, { "btnSalva", "Salva" } });
            Assert.Equal(sito.Indirizzo, anonimo.Url);
            Assert.Equal("0", sito.Sql("SELECT COUNT(*) FROM AMBITI WHERE AMBITO = 'SCADUTA'"));
        }

        [Fact]
        public void UtenteNonAmministratore_NonApreLaGestione()
        {
            Browser utente = sito.Accedi("lverdi", "pw");
            // lverdi lands on protocollo.aspx, but each admin page sends this user to
            // default.aspx.
            Assert.Equal(sito.Indirizzo + "SecureArea/protocollo.aspx", utente.Url);
            foreach (string pagina in new[] { "editAmbito.aspx", "editUtenti.aspx", "editUtente.aspx" })
            {
                utente.Get("SecureArea/" + pagina);
                Assert.Equal(sito.Indirizzo + "default.aspx", utente.Url);
            }
        }

        [Fact]
        public void Archivio_FiltroRicercaEPaginaDiCiascunUtente()
        {
            // Two sessions of the same admin check that filter, search and page are kept per
            // session and do not leak from one to the other.
            Browser a = sito.Accedi("admin", "admin"), b = sito.Accedi("admin", "admin");
            a.Get("SecureArea/editProtocollo.aspx");
            b.Get("SecureArea/editProtocollo.aspx");
            // Ten rows per page, highest number first: 12 down to 3, which leaves 2 and 1 for page
            // 2.
            Assert.Equal(new[] { "12", "11", "10", "9", "8", "7", "6", "5", "4", "3" }, Numeri(a));

            a.Post(new Dictionary<string, string> { { "ddVisualizza", "Uscita" } }, "ctl00$MainContent$ddVisualizza");
            // The Uscita filter keeps the even numbers, the outgoing ones in the fixture's
            // seeding.
            Assert.Equal(new[] { "12", "10", "8", "6", "4", "2" }, Numeri(a));
            b.Post(Nessuno, "ctl00$MainContent$gvProtocollo", "Page$2");
            // b pages while a's filter is active, and b still sees the unfiltered page 2.
            Assert.Equal(new[] { "2", "1" }, Numeri(b));

            Dictionary<string, string> cerca = new Dictionary<string, string> { { "tbSearch", "OGGETTO 1" }, { "ctl00$MainContent$ImageButton2.x", "1" }, { "ctl00$MainContent$ImageButton2.y", "1" } };
            a.Post(cerca);
            // OGGETTO 1 finds the subjects Oggetto 1, 10 and 11, which belong to protocols 2, 11
            // and 12 (i plus one).
            Assert.Equal(new[] { "12", "11", "2" }, Numeri(a));
            cerca["tbSearch"] = "";
            a.Post(cerca);
            a.Post(Nessuno, "ctl00$MainContent$gvProtocollo", "Page$2");
            // After an empty search, page 2 holds 2 and 1 again, so a sees the full list rather
            // than the Uscita subset chosen earlier.
            Assert.Equal(new[] { "2", "1" }, Numeri(a));
        }

        [Fact]
        public void ModificaUtente_MentreUnAltroApreAltreAnagrafiche()
        {
            string id = sito.Sql("SELECT ID FROM UTENTI WHERE USERID = 'lverdi'");
            // b opens another user's page and then a blank new-user page between a's load and a's
            // save. a's save must still update lverdi only, leaving exactly two users.
            Browser a = sito.Accedi("admin", "admin"), b = sito.Accedi("admin", "admin");
            a.Get("SecureArea/editUtente.aspx?id=" + id);
            b.Get("SecureArea/editUtente.aspx?id=00000000-0000-0000-0000-000000000001");
            b.Get("SecureArea/editUtente.aspx");
            a.Post(new Dictionary<string, string> { { "tbEmail", "luca.verdi@uff.it" }, { "btnAvanti0", "Modifica" } });
            Assert.Equal(sito.Indirizzo + "SecureArea/editUtenti.aspx", a.Url);
            Assert.Equal("luca.verdi@uff.it", sito.Sql("SELECT EMAIL FROM UTENTI WHERE ID = '" + id + "'"));
            Assert.Equal("2", sito.Sql("SELECT COUNT(*) FROM UTENTI"));
        }

        [Fact]
        public void DatabaseGuasto_SalvataggiECancellazioniNonRisultanoRiusciti()
        {
            Browser admin = sito.Accedi("admin", "admin");
            admin.Get("SecureArea/protocollo.aspx");
            // Each save is posted while the database file is broken, and the page must show the
            // error text instead of redirecting as it does on success.
            sito.DatabaseGuasto(() => admin.Post(new Dictionary<string, string> { { "tbOggetto", "Perso" }, { "tbDestinatario", "D" }, { "tbMittente", "M" }, { "btnSalva", "Salva" } }, file: "perso.pdf", contenuto: "%PDF"));
            Assert.Contains("Si è verificato un errore in fase di salvataggio", admin.Html);
            admin.Get("SecureArea/modProtocollo.aspx?id=" + sito.Sql("SELECT ID FROM PROTOCOLLO WHERE NUMERO LIKE '3/%'"));
            sito.DatabaseGuasto(() => admin.Post(new Dictionary<string, string> { { "btnSalva", "Salva" } }));
            Assert.Contains("Si è verificato un errore in fase di salvataggio", admin.Html);

            admin.Get("SecureArea/editAmbito.aspx");
            sito.DatabaseGuasto(() => admin.Post(new Dictionary<string, string> { { "tbAmbito", "AMM" }, { "btnSalva", "Salva" } }));
            // Ambito saves report the BLL's SALVATAGGIO_DATI text.
            Assert.Contains(BLL.MESSAGES.ERRORS_MSG.SALVATAGGIO_DATI, admin.Html);

            foreach (string pagina in new[] { "editAmbito.aspx", "editUtenti.aspx" })
            {
                admin.Get("SecureArea/" + pagina);
                // The first delete image button on the list, found by its full name. Posting its
                // .x and .y fields makes Web Forms treat it as clicked.
                string elimina = Regex.Match(admin.Html, "name=\"([^\"]*\\$ImageButton2)\"").Groups[1].Value;
                sito.DatabaseGuasto(() => admin.Post(new Dictionary<string, string> { { elimina + ".x", "1" }, { elimina + ".y", "1" } }));
                // A failed delete must show CANCELLAZIONE_DATI on both list pages.
                Assert.Contains(BLL.MESSAGES.ERRORS_MSG.CANCELLAZIONE_DATI, admin.Html);
            }
        }

        [Fact]
        public void FileDelProtocollo_ApertoColSuoNomeEServitoComeFile()
        {
            Browser admin = sito.Accedi("admin", "admin");
            admin.Get("SecureArea/modProtocollo.aspx?id=" + sito.Sql("SELECT ID FROM PROTOCOLLO WHERE NUMERO LIKE '1/%'"));
            // An upload named pagina.aspx must be stored under files with that name and served
            // back as its raw text. The unevaluated expression in the response shows it was not
            // run as a page.
            admin.Post(new Dictionary<string, string> { { "btnSalva", "Salva" } }, file: "pagina.aspx", contenuto: "<%@ Page Language=\"C#\" %><%= 6 * 7 %>");
            Assert.Equal(sito.Indirizzo + "SecureArea/editProtocollo.aspx", admin.Url);
            admin.Get("files/pagina.aspx");
            Assert.Equal("<%@ Page Language=\"C#\" %><%= 6 * 7 %>", admin.Html);

            // A FILEPATH with double quotes must reach the OpenFile onclick JavaScript-escaped and
            // then HTML-encoded, both on the edit page and on archive page 2, where protocol 2 is
            // listed.
            sito.Sql("UPDATE PROTOCOLLO SET FILEPATH = 'relazione \"finale\".pdf' WHERE NUMERO LIKE '2/%'");
            admin.Get("SecureArea/modProtocollo.aspx?id=" + sito.Sql("SELECT ID FROM PROTOCOLLO WHERE NUMERO LIKE '2/%'"));
            Assert.Contains("onclick=\"OpenFile(&quot;relazione \\&quot;finale\\&quot;.pdf&quot;)\"", admin.Html);
            admin.Get("SecureArea/editProtocollo.aspx");
            admin.Post(Nessuno, "ctl00$MainContent$gvProtocollo", "Page$2");
            Assert.Contains("onclick=\"OpenFile(&quot;relazione \\&quot;finale\\&quot;.pdf&quot;)\"", admin.Html);
        }
    }
}
