/*
 * Login page. It checks the entered credentials with CheckLogin; for an existing user who is not
 * frozen, it stores the display name, level and Ambito in session and opens the protocol form.
 * Otherwise it shows the description returned with the check.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;
using Dynamic;

namespace Protocollo
{
    public class Default : System.Web.UI.Page
    {
        protected TextBox tbUserId;
        protected TextBox tbPassword;
        protected Button btnLogin;
        protected Label Label1;

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void btnLogin_Click(object sender, EventArgs e)
        {
            string description;
            DynamicUser res = BLL_Utenti.CheckLogin(tbUserId.Text, tbPassword.Text, out description);
            if (res != null)
            {
                if (!res.frozen)
                {
                    // Every SecureArea page reads these three keys; TipoUtente holds the level
                    // name that those pages compare with the enum.
                    Session["Utente"] = res.cognome_nome;
                    Session["TipoUtente"] = res.level;
                    Session["Ambito"] = res.ambito;
                    Response.Redirect("SecureArea/protocollo.aspx");
                }
                else
                {
                    Label1.Text = description;
                    Label1.Visible = true;
                }
            }
            else
            {
                Label1.Text = description;
                Label1.Visible = true;
            }
        }
    }
}
