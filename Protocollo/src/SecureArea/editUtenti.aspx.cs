/*
 * Administrator page listing all users in a grid. Each row's edit button opens editUtente.aspx
 * with the user's id, and its delete button removes the user. A successful delete redirects to
 * this page to rebind the list, while a negative result shows an error.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;
using Dynamic;

namespace Protocollo.SecureArea
{
    public class editUtenti : System.Web.UI.Page
    {
        protected AjaxControlToolkit.ToolkitScriptManager ToolkitScriptManager1;
        protected Label lblMsg;
        protected LinkButton LinkButton1;
        protected GridView gvAnagrafiche;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Pagina riservata agli amministratori: il menu ne nasconde soltanto la voce
            if (Session["TipoUtente"].ToString() != Tools.TipoUtente.AMMINISTRATORE.ToString())
                Response.Redirect("../default.aspx");

            if (!Page.IsPostBack)
            {
                FillUtenti();
            }
        }

        private void FillUtenti()
        {
            List<DynamicUser> list = BLL_Utenti.GetUtenti();
            gvAnagrafiche.DataSource = list;
            gvAnagrafiche.DataBind();
        }

        protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {
            string id = ((ImageButton)sender).CommandArgument;
            Response.Redirect("editUtente.aspx?id=" + id);
        }

        protected void ImageButton2_Click(object sender, ImageClickEventArgs e)
        {
            string id = ((ImageButton)sender).CommandArgument;
            // The button's ImageUrl is passed to DeleteUtente together with the id, so the delete
            // call receives whatever image URL the row button carries.
            string imgUrl = ((ImageButton)sender).ImageUrl;
            if (BLL_Utenti.DeleteUtente(id, imgUrl) < 0)
            {
                lblMsg.Text = MESSAGES.ERRORS_MSG.CANCELLAZIONE_DATI;
                return;
            }
            Response.Redirect("editUtenti.aspx");
        }
    }
}
