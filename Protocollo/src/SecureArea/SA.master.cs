/*
 * Master page for the secured area. It sends visitors without a session back to the login page
 * before any content page loads, shows the logged-in name, and hides two entries of the second
 * menu for non-administrators. It relies on the Utente and TipoUtente session keys set at login,
 * and logout clears the session.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;

namespace Protocollo.SecureArea
{
    public class SA : System.Web.UI.MasterPage
    {
        protected ContentPlaceHolder HeadContent;
        protected Label lblNomeUtente;
        protected LinkButton lbLogout;
        protected Menu NavigationMenu;
        protected ContentPlaceHolder MainContent;

        protected void Page_Init(object sender, EventArgs e)
        {
            // Init della master precede il Page_Load della pagina: senza sessione (anche scaduta, in un postback) si torna al login
            if (Session["Utente"] == null)
            {
                // Response.Redirect ends the response here, so neither this master nor the content
                // page runs any further for a request without a session.
                Response.Redirect("../");
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // Child indexes 0 and 2 of Items[1] are the administrator-only entries. The
                // indexes follow the menu markup order, so reordering the markup changes which
                // entries get hidden.
                if(Session["TipoUtente"].ToString() != Tools.TipoUtente.AMMINISTRATORE.ToString())
                {
                    NavigationMenu.Items[1].ChildItems[0].Enabled = false;
                    NavigationMenu.Items[1].ChildItems[0].Text = "";
                    NavigationMenu.Items[1].ChildItems[2].Enabled = false;
                    NavigationMenu.Items[1].ChildItems[2].Text = "";
                    NavigationMenu.Items[1].ChildItems[1].Enabled = true;
                }
                    
                lblNomeUtente.Text = Session["Utente"].ToString();
            }

            // The same hiding is applied on postbacks too, not only on first load.
            if(Session["TipoUtente"].ToString() != Tools.TipoUtente.AMMINISTRATORE.ToString())
            {
                NavigationMenu.Items[1].ChildItems[0].Enabled = false;
                NavigationMenu.Items[1].ChildItems[0].Text = "";
                NavigationMenu.Items[1].ChildItems[2].Enabled = false;
                NavigationMenu.Items[1].ChildItems[2].Text = "";
                NavigationMenu.Items[1].ChildItems[1].Enabled = true;
            }
        }
        protected void lbLogout_Click(object sender, EventArgs e)
        {
            Session.Abandon();
            Response.Redirect("../");
        }
    }
}
