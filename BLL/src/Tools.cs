/*
 * Gathers the static helpers the BLL classes lean on: database reachability probes, generators for
 * random and progressive codes, date formatting and parsing, the error log that BLL_Protocollo and
 * BLL_Utenti write to, posted-file saving and a session check. The shared state is the static
 * ID_Utente and ID_Consulenza properties and the it-IT culture field, each holding one value for
 * the whole application domain. The progressive-code helpers all read the integer before the first
 * slash of each code and return the largest plus one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Globalization;

using System.IO;

using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Net.NetworkInformation;
using System.Data.SqlClient;

namespace BLL
{
    public static class Tools
    {
        /// <summary>
        /// The values are fixed explicitly at 0, 1 and 2, so an int cast to this enum maps to the
        /// same member whatever the declaration order.
        /// </summary>
        public enum TipoProtocollo
        {
            TELRIVIO = 0,
            UIMECUIL = 1,
            CAACAFUIMEC = 2
        }

        /// <summary>
        /// There are no explicit values: AMMINISTRATORE is 0 and UTENTE is 1 by declaration order,
        /// so reordering the members would change what an int cast to this enum means.
        /// </summary>
        public enum TipoUtente
        {
            AMMINISTRATORE,
            UTENTE
        }

        /// <summary>
        /// As static properties, each holds one value shared by every caller, and in a web
        /// application by every request and session in the application domain.
        /// </summary>
        public static string ID_Utente { get; set; }
        public static string ID_Consulenza { get; set; }

        /// <summary>
        /// An it-IT culture instance; the date-parsing methods here use the thread's current
        /// culture rather than this field.
        /// </summary>
        public static CultureInfo culture = new CultureInfo("it-IT");

        #region Function
        /// <summary>
        /// Returns true only when the host answers one ping within 120 ms and a SQL connection to
        /// it then opens. The connection string is "Data Source=" plus ipAddress plus
        /// connectionString, so connectionString must begin with the separator for the next
        /// keyword, such as ";Initial Catalog=…". Any exception, including a failed Open, yields
        /// false.
        /// </summary>
        public static bool TestNetworkDbConn(string ipAddress, string connectionString)
        {
            bool _connNetOK = false;
            try
            {
                Ping pingSender = new Ping();
                PingOptions options = new PingOptions();

                // Use the default Ttl value which is 128,
                // but change the fragmentation behavior.
                options.DontFragment = true;

                // Create a buffer of 32 bytes of data to be transmitted.
                string data = "aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa";
                byte[] buffer = Encoding.ASCII.GetBytes(data);
                // The timeout is in milliseconds; a slower reply counts as unreachable, and the
                // database is then not tried.
                int timeout = 120;

                PingReply reply = pingSender.Send(ipAddress, timeout, buffer, options);
                if (reply.Status == IPStatus.Success)
                {
                    SqlConnection conn = new SqlConnection("Data Source=" + ipAddress + connectionString);

                    conn.Open();
                    if (conn.State == System.Data.ConnectionState.Open)
                        _connNetOK = true;
                    conn.Close();
                }

                return _connNetOK;
            }
            catch (Exception)
            {
                return _connNetOK;
            }
        }
        /// <summary>
        /// The same open-and-close probe without the ping; any exception, such as from a malformed
        /// string or an unreachable server, returns false.
        /// </summary>
        public static bool TestLocalDbConn(string connectionString)
        {
            bool _connLocalOK = false;
            try
            {
                SqlConnection conn = new SqlConnection(connectionString);

                conn.Open();
                if (conn.State == System.Data.ConnectionState.Open)
                    _connLocalOK = true;
                conn.Close();

                return _connLocalOK;
            }
            catch (Exception)
            {
                return _connLocalOK;
            }
        }
        /// <summary>
        /// Appends lengthChr random capital letters, then lengthNum random digits, then "/" and the
        /// last two digits of the current year, so 2 and 3 give something like "KQ482/" plus two
        /// year digits. NextDouble stays below 1, which keeps each index inside its alphabet. Zero
        /// lengths give only the slash and the year, and uniqueness is not checked.
        /// </summary>
        [System.ComponentModel.Description("Generate a random code. Format: [char][num]. lengthChr = How many characters, lengthNum = How many numeric character.")]
        public static string GenerateCode(int lengthChr, int lengthNum)
        {
            string _CharChars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            string _NumChars = "1234567890";

            string _Code = "";

            StringBuilder builder = new StringBuilder();

            Random random = new Random();

            for (int i = 0; i < lengthChr; i++)
            {
                builder.Append(_CharChars[(int)(random.NextDouble() * _CharChars.Length)]);
            }

            for (int i = 0; i < lengthNum; i++)
            {
                builder.Append(_NumChars[(int)(random.NextDouble() * _NumChars.Length)]);
            }

            _Code = builder.ToString() + "/" + DateTime.Now.Year.ToString().Substring(2);

            return _Code;
        }
        /// <summary>
        /// A null or empty lastCode starts at "1/" plus the four-digit current year; otherwise the
        /// integer before the first slash is incremented, so "41/…" becomes "42/" plus the current
        /// year. The year in lastCode is ignored, so the count does not restart when the year
        /// changes, and a non-numeric prefix throws.
        /// </summary>
        public static string GenerateProgressiveCodeYear(string lastCode)
        {
            string _Code = "";
            string[] _separator = new string[] { "/" };

            if (string.IsNullOrEmpty(lastCode))
            {
                _Code = "1/" + DateTime.Now.Year.ToString();
                return _Code;
            }
            else
            {
                string[] arrayNum = lastCode.Split(_separator, StringSplitOptions.None);

                int newNumInt = Convert.ToInt32(arrayNum[0]) + 1;
                _Code = newNumInt.ToString();
                _Code += "/" + DateTime.Now.Year.ToString();
            }

            return _Code;
        }
        /// <summary>
        /// With an empty label, each code must be a plain integer and the result is the largest
        /// plus one, so "3" and "9" give "10". With a label, only the part before the first slash
        /// is read, so "3/X" and "7/Y" with label "Z" give "8/Z". An empty list gives "1" or
        /// "1/label". A null label does not equal string.Empty, so it takes the labelled branch and
        /// yields "8/". A null list throws.
        /// </summary>
        public static string GenerateProgressiveCodeLabel(List<string> listCode, string label)
        {
            string _Code = "";
            string[] _separator = new string[] { "/" };
            int temp = 0;
            List<int> listCodeInt = new List<int>();
            int listCodeIntResult;

            if (label == string.Empty)
            {
                if (listCode.Count > 0)
                {
                    foreach (string item in listCode)
                    {
                        temp = Convert.ToInt32(item);
                        listCodeInt.Add(temp);
                    }

                    listCodeIntResult = listCodeInt.Max() + 1;
                    _Code = listCodeIntResult.ToString();
                }
                else
                {
                    _Code = "1";
                }
            }
            else
            {
                if (listCode.Count > 0)
                {
                    foreach (string item in listCode)
                    {
                        string[] arrayNum = item.Split(_separator, StringSplitOptions.None);
                        temp = Convert.ToInt32(arrayNum[0]);
                        listCodeInt.Add(temp);
                    }

                    _Code = (listCodeInt.Max() + 1).ToString() + "/" + label;
                }
                else
                {
                    _Code = "1/" + label;
                }
            }

            return _Code;
        }
        /// <summary>
        /// Works like the single-list overload over both lists combined: each branch takes the
        /// maximum of whatever entries exist, so the result is one above the largest code in either
        /// list. It gives "1" or "1/label" only when both lists are empty; list1 "5/A" and list2
        /// "11/B" with label "C" give "12/C".
        /// </summary>
        public static string GenerateProgressiveCodeLabel(List<string> listCode1, List<string> listCode2, string label)
        {
            string _Code = "";
            string[] _separator = new string[] { "/" };
            int temp = 0;
            List<int> listCodeInt = new List<int>();

            if (label == string.Empty)
            {
                if (listCode1.Count > 0 && listCode2.Count > 0)
                {
                    foreach (string item in listCode1)
                    {
                        temp = Convert.ToInt32(item);
                        listCodeInt.Add(temp);
                    }

                    foreach (string item in listCode2)
                    {
                        temp = Convert.ToInt32(item);
                        listCodeInt.Add(temp);
                    }

                    int listCodeInt1 = listCodeInt.Max() + 1;
                    _Code = listCodeInt1.ToString();
                }
                else if (listCode1.Count > 0 && listCode2.Count == 0)
                {
                    foreach (string item in listCode1)
                    {
                        temp = Convert.ToInt32(item);
                        listCodeInt.Add(temp);
                    }

                    int listCodeInt1 = listCodeInt.Max() + 1;
                    _Code = listCodeInt1.ToString();
                }
                else if (listCode1.Count == 0 && listCode2.Count > 0)
                {
                    foreach (string item in listCode2)
                    {
                        temp = Convert.ToInt32(item);
                        listCodeInt.Add(temp);
                    }

                    int listCodeInt1 = listCodeInt.Max() + 1;
                    _Code = listCodeInt1.ToString();
                }
                else
                {
                    _Code = "1";
                }
            }
            else
            {
                if (listCode1.Count > 0 && listCode2.Count > 0)
                {
                    foreach (string item in listCode1)
                    {
                        string[] arrayNum = item.Split(_separator, StringSplitOptions.None);
                        temp = Convert.ToInt32(arrayNum[0]);
                        listCodeInt.Add(temp);
                    }

                    foreach (string item in listCode2)
                    {
                        string[] arrayNum = item.Split(_separator, StringSplitOptions.None);
                        temp = Convert.ToInt32(arrayNum[0]);
                        listCodeInt.Add(temp);
                    }

                    int listCodeInt1 = listCodeInt.Max() + 1;
                    _Code = listCodeInt1.ToString() + "/" + label;
                }
                else if (listCode1.Count > 0 && listCode2.Count == 0)
                {
                    foreach (string item in listCode1)
                    {
                        string[] arrayNum = item.Split(_separator, StringSplitOptions.None);
                        temp = Convert.ToInt32(arrayNum[0]);
                        listCodeInt.Add(temp);
                    }

                    int listCodeInt1 = listCodeInt.Max() + 1;
                    _Code = listCodeInt1.ToString() + "/" + label;
                }
                else if (listCode1.Count == 0 && listCode2.Count > 0)
                {
                    foreach (string item in listCode2)
                    {
                        string[] arrayNum = item.Split(_separator, StringSplitOptions.None);
                        temp = Convert.ToInt32(arrayNum[0]);
                        listCodeInt.Add(temp);
                    }

                    _Code = (listCodeInt.Max() + 1).ToString() + "/" + label;
                }
                else
                {
                    _Code = "1/" + label;
                }
            }

            return _Code;
        }
        /// <summary>
        /// Returns true, meaning an error, only when dateTo falls at least one whole day before
        /// dateFrom. TimeSpan.Days truncates toward zero, so a dateTo up to 23 hours earlier still
        /// gives false. Parsing uses the current culture, and unparsable text throws.
        /// </summary>
        [System.ComponentModel.Description("Check if 2 dates are correct in time consecution.")]
        public static bool ChkDateConsecution(string dateFrom, string dateTo)
        {
            bool _error = false;

            DateTime dtFrom = Convert.ToDateTime(dateFrom);
            DateTime dtTo = Convert.ToDateTime(dateTo);

            if ((dtTo - dtFrom).Days < 0)
                _error = true;

            return _error;
        }
        [System.ComponentModel.Description("Write log line.")]
        public static void WriteLog(string file, string log)
        {
            try
            {
                string myDocPath = System.AppDomain.CurrentDomain.BaseDirectory + "/Log/";
                string path = myDocPath + file + ".txt";
                long max_size = 4000;   //(Dimensione in kb)

                long file_len = 0;

                if (!Directory.Exists(myDocPath))
                {
                    Directory.CreateDirectory(myDocPath);
                }

                if (File.Exists(path))
                {
                    System.IO.FileInfo fa = new FileInfo(path);

                    // The division is an integer division: 4,095,999 bytes counts as 3999 KB, and
                    // rotation starts at 4,096,000 bytes.
                    file_len = fa.Length / 1024;

                    if (file_len >= max_size)
                    {
                        string nuovoNome = DateTime.Now.Month + "_" + DateTime.Now.Day + "_" + DateTime.Now.Year + ".log";
                        File.Copy(path, myDocPath + nuovoNome, true);
                        File.Delete(path);
                    }
                }

                using (StreamWriter sw = new StreamWriter(path, true))
                {
                    sw.WriteLine(DateTime.Now + ";" + log);
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Puts the month first and pads no field: month 7, day 3 at 9:05 gives "7/3/" + year + "
        /// 9:5".
        /// </summary>
        [System.ComponentModel.Description("String return the datetime english formatted: mm/dd/yyyy hh:mm.")]
        public static string DateTimeFormattedEng()
        {
            string _DateResult = "";

            _DateResult = DateTime.Now.Month.ToString()
                        + "/"
                        + DateTime.Now.Day.ToString()
                        + "/"
                        + DateTime.Now.Year.ToString()
                        + " "
                        + DateTime.Now.Hour.ToString()
                        + ":"
                        + DateTime.Now.Minute.ToString();

            return _DateResult;
        }
        /// <summary>
        /// Gives month/day/year without padding, so month 7, day 3 gives "7/3/" followed by the
        /// year.
        /// </summary>
        [System.ComponentModel.Description("String return the date english formatted: mm/dd/yyyy.")]
        public static string DateFormattedEng()
        {
            string _DateResult = "";

            _DateResult = DateTime.Now.Month.ToString()
                        + "/"
                        + DateTime.Now.Day.ToString()
                        + "/"
                        + DateTime.Now.Year.ToString();

            return _DateResult;
        }
        /// <summary>
        /// Gives day/month/year, a space and hour:minute, all unpadded, so day 3, month 7 at 9:05
        /// gives "3/7/" + year + " 9:5".
        /// </summary>
        [System.ComponentModel.Description("String return the datetime italian formatted: dd/mm/yyyy.")]
        public static string DateTimeFormattedIta()
        {
            string _DateResult = "";

            _DateResult = DateTime.Now.Day.ToString()
                        + "/"
                        + DateTime.Now.Month.ToString()
                        + "/"
                        + DateTime.Now.Year.ToString()
                        + " "
                        + DateTime.Now.Hour.ToString()
                        + ":"
                        + DateTime.Now.Minute.ToString();

            return _DateResult;
        }
        /// <summary>
        /// Gives day/month/year with no padding and no time.
        /// </summary>
        [System.ComponentModel.Description("String return the date formatted: dd/mm/yyyy.")]
        public static string DateFormattedIta()
        {
            string _DateResult = "";

            _DateResult = DateTime.Now.Day.ToString()
                        + "/"
                        + DateTime.Now.Month.ToString()
                        + "/"
                        + DateTime.Now.Year.ToString();

            return _DateResult;
        }
        /// <summary>
        /// Prefixes "0" to any value below 10, so 7 gives "07" while 12 stays "12".
        /// </summary>
        [System.ComponentModel.Description("String add 0 if < 10.")]
        private static string zeroNum(int num)
        {
            if (num < 10)
            {
                return "0" + num.ToString();
            }

            return num.ToString();
        }
        /// <summary>
        /// Uses DateTime.Parse with the current culture; any exception, including the one for null
        /// input, gives false.
        /// </summary>
        public static bool IsDate(string sdate)
        {
            bool ret = true;
            try
            {
                DateTime.Parse(sdate);
            }
            catch
            {
                ret = false;
            }
            return ret;
        }
        /// <summary>
        /// Splits on "/" and returns the first two parts, so "3/" plus a year gives month "3".
        /// Later parts are dropped, and input without a slash throws IndexOutOfRangeException.
        /// </summary>
        public static void ExtractMonthYear(string mese_anno, out string month, out string year)
        {
            string[] _separator = new string[] { "/" };
            string[] ar = mese_anno.Split(_separator, StringSplitOptions.None);
            month = ar[0];
            year = ar[1];
        }
        /// <summary>
        /// Prefixes "1/" to mese_anno so that a day-first culture reads it as the first day of that
        /// month, then checks dataDa &lt;= that day &lt;= dataA, with both ends inclusive. Text
        /// that fails TryParse gives false, and parsing uses the thread's current culture, not
        /// Tools.culture.
        /// </summary>
        public static bool ConfrontoDateMeseAnno(DateTime dataDa, DateTime dataA, string mese_anno)
        {
            bool ret = false;

            string dtString = "1/" + mese_anno;
            DateTime dt;
            if (DateTime.TryParse(dtString, out dt))
            {
                dt = DateTime.Parse(dtString);

                if (dt >= dataDa && dt <= dataA)
                {
                    ret = true;
                }
                else
                {
                    ret = false;
                }
            }
            else
            {
                ret = false;
            }

            return ret;
        }
        /// <summary>
        /// Saves the posted file under mappath using only its file name, so mappath must end with a
        /// path separator, and an existing file of that name is overwritten. On success it returns
        /// the Italian confirmation text and sets path to "files\" plus the posted FileName. With
        /// no posted file, an empty upload or an exception, both come back empty, and an exception
        /// is also logged.
        /// </summary>
        public static string UploadFile(string mappath, FileUpload filMyFile, out string path)
        {
            string msg = "";
            string strPath = "";
            try
            {
                if (filMyFile.PostedFile != null)
                {
                    if (msg == "")
                    {
                        HttpPostedFile myFile = filMyFile.PostedFile;
                        int nFileLen = myFile.ContentLength;
                        if (nFileLen > 0)
                        {
                            byte[] myData = new byte[nFileLen];
                            myFile.InputStream.Read(myData, 0, nFileLen);

                            string fileName = System.IO.Path.GetFileName(myFile.FileName);
                            WriteToFile(mappath + fileName, ref myData);

                            msg = "File caricato correttamente.";
                            strPath = @"files\" + myFile.FileName;
                        }
                    }
                }

                path = strPath;
                return msg;
            }
            catch (Exception exc)
            {
                WriteLog("error", exc + " Exception caught.");
                path = strPath;
                return msg;
            }
        }
        /// <summary>
        /// FileMode.Create replaces any existing file at strPath with the buffer contents.
        /// </summary>
        private static void WriteToFile(string strPath, ref byte[] Buffer)
        {
            FileStream newFile = new FileStream(strPath, FileMode.Create);
            newFile.Write(Buffer, 0, Buffer.Length);
            newFile.Close();
        }
        /// <summary>
        /// Returns an Italian error text unless the text after the last dot is exactly gif, GIF,
        /// jpg or JPG, and an empty string otherwise. Mixed case such as "Jpg" is rejected, and a
        /// name with no dot is judged by its whole text.
        /// </summary>
        private static string CheckFileName(string fileName)
        {
            string error = "";

            string[] _separator = new string[] { "." };
            string[] ar = fileName.Split(_separator, StringSplitOptions.None);
            if (ar[ar.Length - 1] != "gif" && ar[ar.Length - 1] != "GIF"
                && ar[ar.Length - 1] != "jpg" && ar[ar.Length - 1] != "JPG"
                )
            {
                error = "Errore file: Tipo errato. E' possibile caricare solo file .jpg o .gif.";
            }

            return error;
        }

        /// <summary>
        /// Returns true only when the session holds a non-null Id_consulenza whose text is not
        /// empty. It needs an active HttpContext with session state; without one,
        /// HttpContext.Current is null and the call throws.
        /// </summary>
        public static bool StatusEdit()
        {
            if (HttpContext.Current.Session["Id_consulenza"] != null)
            {
                if (HttpContext.Current.Session["Id_consulenza"].ToString() != string.Empty)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Turns a comma-separated string into flags: exactly "0" gives false and anything else
        /// gives true, so "1,0,,0" gives true, false, true, false. An empty string still yields one
        /// true entry, and spaces are not trimmed, so " 0" counts as true.
        /// </summary>
        public static List<bool> listCheckBox(string list)
        {
            List<bool> _response = new List<bool>();

            bool _value = true;

            string[] arrayNum = list.Split(new char[] { ',' });

            foreach (string item in arrayNum)
            {
                if (item == "0")
                    _value = false;
                else
                    _value = true;

                _response.Add(_value);
            }

            return _response;
        }
        #endregion
    }
}
