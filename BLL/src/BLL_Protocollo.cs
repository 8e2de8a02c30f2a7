/*
 * Passes ambito and protocollo records between callers and DAL.DAL_Protocollo, and turns every DAL
 * exception into a line in the "error" log plus a sentinel return value. Reads and CreateNum
 * return null on failure, and writes return -1 on failure or 1 when the DAL call returns normally.
 * Ambiti and single records pass through unchanged. GetProtocollo reshapes each row for display,
 * and CreateNum derives the next protocollo number from the numbers the DAL lists. The class keeps
 * no state, so each call's result depends only on what the DAL returns at that moment.
 */
using Dynamic;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BLL
{
    public static class BLL_Protocollo
    {
        #region AMBITI
        public static List<DynamicAmbito> GetAmbiti()
        {
            try
            {
                return DAL.DAL_Protocollo.GetAmbiti();
            }
            catch (Exception ex)
            {
                // Only ex.InnerException is appended to the method name, not ex itself, and
                // returning null is the only failure signal the caller gets.
                Tools.WriteLog("error", "GetAmbiti: " + ex.InnerException);
                return null;
            }
        }

        public static int InsertAmbito(DynamicAmbito da)
        {
            try
            {
                DAL.DAL_Protocollo.InsertAmbito(da);
                // A return of 1 means only that the DAL call did not throw; nothing here checks
                // how many rows were affected.
                return 1;
            }
            catch (Exception ex)
            {
                Tools.WriteLog("error", "InsertAmbito: " + ex.InnerException);
                // Any exception becomes -1, and the caller gets no detail beyond that value.
                return -1;
            }
        }

        public static int UpdateAmbito(DynamicAmbito da)
        {
            try
            {
                DAL.DAL_Protocollo.UpdateAmbito(da);
                return 1;
            }
            catch (Exception ex)
            {
                Tools.WriteLog("error", "UpdateAmbito: " + ex.InnerException);
                return -1;
            }
        }

        public static int DeleteAmbito(string id)
        {
            try
            {
                DAL.DAL_Protocollo.DeleteAmbito(id);
                return 1;
            }
            catch (Exception ex)
            {
                Tools.WriteLog("error", "DeleteAmbito: " + ex.InnerException);
                return -1;
            }
        }

        public static DynamicAmbito GetAmbitoById(string id)
        {
            try
            {
                return DAL.DAL_Protocollo.GetAmbitoById(id);
            }
            catch (Exception ex)
            {
                Tools.WriteLog("error", "GetAmbitoById: " + ex.InnerException);
                return null;
            }
        }
        #endregion

        #region PROTOCOLLO
        public static List<DynamicProtocollo> GetProtocollo()
        {
            try
            {
                // If the DAL returns null, the Count check throws and the catch below returns
                // null.
                List<DynamicProtocollo> list = DAL.DAL_Protocollo.GetProtocollo();
                if (list.Count > 0)
                {
                    // Each item is changed in place, so the returned objects carry display values:
                    // the e_u text, a visibility flag, a parsed number and possibly shortened text
                    // fields.
                    foreach (DynamicProtocollo item in list)
                    {
                        if (item.entrata)
                            item.e_u = "entrata";
                        else
                            item.e_u = "uscita";

                        if (string.IsNullOrEmpty(item.FilePath))
                            item.FilePathVisible = false;
                        else
                            item.FilePathVisible = true;

                        // ExtractNum throws when a Numero's part before the first slash is not an
                        // integer. That aborts the whole list, because the catch returns null
                        // rather than the rows already handled.
                        item.Numero_int = ExtractNum(item.Numero);

                        // Only a single unbroken word longer than 15 characters is cut: it keeps
                        // its first 15 characters and gains " ...", so a 20-letter word becomes 19
                        // characters. Text with an inner space stays whole, and the length test
                        // uses the untrimmed string.
                        if (!string.IsNullOrEmpty(item.Destinatario)
                            && !item.Destinatario.Trim().Contains(" ")
                            && item.Destinatario.Length > 15)
                            item.Destinatario = item.Destinatario.Substring(0, 15) + " ...";

                        // Mittente, Note and Oggetto follow the same 15-character rule as
                        // Destinatario.
                        if (!string.IsNullOrEmpty(item.Mittente)
                            && !item.Mittente.Trim().Contains(" ")
                            && item.Mittente.Length > 15)
                            item.Mittente = item.Mittente.Substring(0, 15) + " ...";

                        if (!string.IsNullOrEmpty(item.Note)
                            && !item.Note.Trim().Contains(" ")
                            && item.Note.Length > 15)
                            item.Note = item.Note.Substring(0, 15) + " ...";

                        if (!string.IsNullOrEmpty(item.Oggetto)
                            && !item.Oggetto.Trim().Contains(" ")
                            && item.Oggetto.Length > 15)
                            item.Oggetto = item.Oggetto.Substring(0, 15) + " ...";
                    }
                }

                return list;
            }
            catch (Exception ex)
            {
                Tools.WriteLog("error", "GetProtocollo: " + ex.InnerException);
                return null;
            }
        }

        #region private

        /// <summary>
        /// Returns the integer before the first slash, so "12/X/..." gives 12. A Numero without a
        /// slash is parsed whole, and null or non-numeric input throws.
        /// </summary>
        private static int ExtractNum(string numString)
        {
            string[] _separator = new string[] { "/" };
            string[] arrayNum = numString.Split(_separator, StringSplitOptions.None);

            return Convert.ToInt32(arrayNum[0]);
        }

        #endregion

        /// <summary>
        /// Builds "next/ambito/current year" by parsing the leading integer of every number the DAL
        /// lists and adding one to the largest. For example, "7/A/…" and "12/B/…" with ambito "C"
        /// give "13/C/" followed by the current year. The maximum is taken over all returned
        /// entries, whatever their ambito or year segment, and an empty list starts at 1.
        /// </summary>
        public static string CreateNum(string ambito)
        {
            try
            {
                string num = "";
                string[] _separator = new string[] { "/" };

                List<string> numList = DAL.DAL_Protocollo.GetNumProtocolloList();
                List<int> numList_int = new List<int>();

                if (numList.Count > 0)
                {
                    foreach (string _num in numList)
                    {
                        string[] _arrayNum = _num.Split(_separator, StringSplitOptions.None);
                        // One unparsable entry throws here, and the method then returns null
                        // instead of a number.
                        int num_int = Convert.ToInt32(_arrayNum[0]);
                        numList_int.Add(num_int);
                    }

                    int numResult = numList_int.Max() + 1;
                    num = numResult + "/" + ambito + "/" + DateTime.Now.Year.ToString();
                }
                else
                {
                    num = "1/" + ambito + "/" + DateTime.Now.Year.ToString();
                }

                return num;
            }
            catch (Exception ex)
            {
                Tools.WriteLog("error", "CreateNum: " + ex.InnerException);
                return null;
            }
        }

        public static int InsertProtocollo(DynamicProtocollo dp)
        {
            try
            {
                DAL.DAL_Protocollo.InsertProtocollo(dp);
                return 1;
            }
            catch (Exception ex)
            {
                Tools.WriteLog("error", "InsertProtocollo: " + ex.InnerException);
                return -1;
            }
        }

        public static DynamicProtocollo GetProtocolloById(String idProtocollo)
        {
            try
            {
                return DAL.DAL_Protocollo.GetProtocolloById(idProtocollo);
            }
            catch (Exception ex)
            {
                Tools.WriteLog("error", "GetProtocolloById: " + ex.InnerException);
                return null;
            }
        }

        public static int UpdateProtocollo(DynamicProtocollo dp)
        {
            try
            {
                DAL.DAL_Protocollo.UpdateProtocollo(dp);
                return 1;
            }
            catch (Exception ex)
            {
                Tools.WriteLog("error", "UpdateProtocollo: " + ex.InnerException);
                return -1;
            }
        }
        #endregion
    }
}
