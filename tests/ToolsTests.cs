/*
 * Unit tests for the static helpers in Tools and FileUtility. Where a helper reads the clock, its
 * output is compared with today's date or year. No database or site is involved.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using BLL;
using Xunit;

namespace Tests
{
    public class ToolsTests
    {
        /// <summary>
        /// Helpers stamp the current year, so expected codes are built from it.
        /// </summary>
        private static readonly string Anno = DateTime.Now.Year.ToString();

        [Fact]
        public void CodiciProgressivi()
        {
            // The year in the input is ignored: "41/2025" gives 42 with the current year, and an
            // empty string starts at 1.
            Assert.Equal("1/" + Anno, Tools.GenerateProgressiveCodeYear(""));
            Assert.Equal("42/" + Anno, Tools.GenerateProgressiveCodeYear("41/2025"));

            // Numbers are compared as numbers, not as strings: from 9, 10 and 2 the result is 11.
            // With a label, it is appended after a slash.
            Assert.Equal("11", Tools.GenerateProgressiveCodeLabel(new List<string> { "9", "10", "2" }, ""));
            Assert.Equal("1", Tools.GenerateProgressiveCodeLabel(new List<string>(), ""));
            Assert.Equal("11/DDT", Tools.GenerateProgressiveCodeLabel(new List<string> { "10/DDT", "9/DDT" }, "DDT"));
            Assert.Equal("1/DDT", Tools.GenerateProgressiveCodeLabel(new List<string>(), "DDT"));
        }

        [Fact]
        public void CodiciProgressiviDaDueElenchi()
        {
            List<string> vuoto = new List<string>();
            // Both lists count together: the highest of either, 7, plus one gives 8. An empty list
            // adds nothing, and two empty lists give 1.
            Assert.Equal("8", Tools.GenerateProgressiveCodeLabel(new List<string> { "3" }, new List<string> { "7" }, ""));
            Assert.Equal("4", Tools.GenerateProgressiveCodeLabel(new List<string> { "3" }, vuoto, ""));
            Assert.Equal("8", Tools.GenerateProgressiveCodeLabel(vuoto, new List<string> { "7" }, ""));
            Assert.Equal("1", Tools.GenerateProgressiveCodeLabel(vuoto, vuoto, ""));
            Assert.Equal("8/A", Tools.GenerateProgressiveCodeLabel(new List<string> { "3/A" }, new List<string> { "7/A" }, "A"));
            Assert.Equal("4/A", Tools.GenerateProgressiveCodeLabel(new List<string> { "3/A" }, vuoto, "A"));
            Assert.Equal("8/A", Tools.GenerateProgressiveCodeLabel(vuoto, new List<string> { "7/A" }, "A"));
            Assert.Equal("1/A", Tools.GenerateProgressiveCodeLabel(vuoto, vuoto, "A"));
        }

        [Fact]
        public void CodiceCasuale()
        {
            // Two capital letters, three digits, then a slash and the last two digits of the year.
            Assert.Matches("^[A-Z]{2}[0-9]{3}/" + Anno.Substring(2) + "$", Tools.GenerateCode(2, 3));
        }

        [Fact]
        public void DateDelGiorno()
        {
            DateTime oggi = DateTime.Today;
            // Single-letter formats parse the date whether or not day, month, hour and minute are
            // zero-padded.
            Assert.Equal(oggi, DateTime.ParseExact(Tools.DateFormattedIta(), "d/M/yyyy", CultureInfo.InvariantCulture));
            Assert.Equal(oggi, DateTime.ParseExact(Tools.DateFormattedEng(), "M/d/yyyy", CultureInfo.InvariantCulture));
            Assert.Equal(oggi, DateTime.ParseExact(Tools.DateTimeFormattedIta(), "d/M/yyyy H:m", CultureInfo.InvariantCulture).Date);
            Assert.Equal(oggi, DateTime.ParseExact(Tools.DateTimeFormattedEng(), "M/d/yyyy H:m", CultureInfo.InvariantCulture).Date);
        }

        [Fact]
        public void ControlliSulleDate()
        {
            // True when the first date is a day after the second, false when they are equal.
            Assert.True(Tools.ChkDateConsecution("2026-03-10", "2026-03-09"));
            Assert.False(Tools.ChkDateConsecution("2026-03-09", "2026-03-09"));
            Assert.True(Tools.IsDate("2026-02-28"));
            // A day that does not exist, 30 February, is not a date.
            Assert.False(Tools.IsDate("2026-02-30"));

            string mese, anno;
            // Splits MM/yyyy and keeps the leading zero of the month.
            Tools.ExtractMonthYear("03/2026", out mese, out anno);
            Assert.Equal("03", mese);
            Assert.Equal("2026", anno);
        }

        [Fact]
        public void ConfrontoDateMeseAnno_InItaliano()
        {
            // The check runs under it-IT. The previous culture is restored in finally so that
            // other tests on this thread do not inherit it.
            CultureInfo prima = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("it-IT");
            try
            {
                DateTime da = new DateTime(2026, 2, 1), a = new DateTime(2026, 4, 30);
                // March 2026 falls within 1 February to 30 April; May does not; month 13 gives
                // false rather than an exception.
                Assert.True(Tools.ConfrontoDateMeseAnno(da, a, "03/2026"));
                Assert.False(Tools.ConfrontoDateMeseAnno(da, a, "05/2026"));
                Assert.False(Tools.ConfrontoDateMeseAnno(da, a, "13/2026"));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = prima;
            }
        }

        [Fact]
        public void ListaCheckBox()
        {
            // Each comma-separated 1 or 0 becomes true or false, in order.
            Assert.Equal(new[] { true, false, true }, Tools.listCheckBox("1,0,1"));
        }

        [Fact]
        public void ConnessioneDbNonValida()
        {
            // A connection string that cannot be parsed gives false rather than throwing.
            Assert.False(Tools.TestLocalDbConn("questa non è una stringa di connessione"));
        }

        [Fact]
        public void DelFiles_CreaLaCartellaOLaSvuota()
        {
            string cartella = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            // The first call creates the missing folder; the second deletes its files but keeps
            // the folder.
            FileUtility.DelFiles(cartella);
            Assert.True(Directory.Exists(cartella));
            File.WriteAllText(Path.Combine(cartella, "a.txt"), "a");
            FileUtility.DelFiles(cartella);
            Assert.Empty(Directory.GetFiles(cartella));
            Directory.Delete(cartella);
        }
    }
}
