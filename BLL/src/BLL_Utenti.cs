/*
 * Wraps DAL.DAL_Utenti for login checks and user reads and writes, using the same pattern as the
 * protocollo layer: exceptions are logged to "error" and come back as null or -1, and successful
 * writes return 1. CheckLogin also reports its outcome through an out message taken from MESSAGES.
 * Callers need both the returned user and that text to know whether access is allowed.
 */
using System;
using System.Collections.Generic;
using Dynamic;

namespace BLL
{
    public static class BLL_Utenti
    {
        #region ACCESSO
        public static DynamicUser CheckLogin(string user, string pw, out string _msg)
        {
            try
            {
                DynamicUser dsUser = DAL.DAL_Utenti.CheckLogin(user, pw);
                if (dsUser != null)
                {
                    // A frozen user is still returned, not null. Only _msg set to FROZEN_USER
                    // tells this case apart from a successful login, so callers must test _msg
                    // before granting access.
                    if (!dsUser.frozen)
                    {
                        _msg = "";
                        return dsUser;
                    }
                    else
                    {
                        _msg = MESSAGES.WARNINGS_MSG.FROZEN_USER;
                        return dsUser;
                    }
                }
                else
                {
                    // A null from the DAL means the credentials matched no user.
                    _msg = MESSAGES.WARNINGS_MSG.FAILED_LOGIN;
                    return null;
                }
            }
            catch (Exception ex)
            {
                Tools.WriteLog("error", "CheckLogin: " + ex.InnerException);
                // A DAL failure returns null like a failed login but with the read-error text, so
                // the two cases can be told apart.
                _msg = MESSAGES.ERRORS_MSG.ESTRAZIONE_DATI;
                return null;
            }
        }
        #endregion

        #region UTENTI
        public static List<DynamicUser> GetUtenti()
        {
            try
            {
                return DAL.DAL_Utenti.GetUtenti();
            }
            catch (Exception ex)
            {
                Tools.WriteLog("error", "GetUtenti: " + ex.InnerException);
                return null;
            }
        }

        public static DynamicUser GetUtenteById(String idUser)
        {
            try
            {
                return DAL.DAL_Utenti.GetUtenteById(idUser);
            }
            catch (Exception ex)
            {
                Tools.WriteLog("error", "GetUtenteById: " + ex.InnerException);
                return null;
            }
        }

        public static int InsertUtente(DynamicUser du)
        {
            try
            {
                DAL.DAL_Utenti.InsertUtente(du);
                return 1;
            }
            catch (Exception ex)
            {
                Tools.WriteLog("error", "InsertUtente: " + ex.InnerException);
                return -1;
            }
        }

        public static int UpdateUtente(DynamicUser du)
        {
            try
            {
                DAL.DAL_Utenti.UpdateUtente(du);
                return 1;
            }
            catch (Exception ex)
            {
                Tools.WriteLog("error", "UpdateUtente: " + ex.InnerException);
                return -1;
            }
        }

        public static int DeleteUtente(string id_user, string img)
        {
            try
            {
                DAL.DAL_Utenti.DeleteUtente(id_user);
                return 1;
            }
            catch (Exception ex)
            {
                Tools.WriteLog("error", "DeleteUtente: " + ex.InnerException);
                return -1;
            }
        }
        #endregion
    }
}
