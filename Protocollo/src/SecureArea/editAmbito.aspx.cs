/*
 * Administrator page that lists Ambito records and inserts, updates or deletes one. The query
 * string id decides the mode: on first load with an id the form is filled and the save button is
 * relabelled, and btnSalva_Click later reads that label to choose update over insert. Every
 * successful change redirects back to editAmbito.aspx without an id, which reloads the grid and
 * returns the form to insert mode.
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
    public class editAmbito : System.Web.UI.Page
    {
        protected AjaxControlToolkit.ToolkitScriptManager ToolkitScriptManager1;
        protected TextBox tbAmbito;
        protected Label lblMsg;
        protected TextBox tbDescr;
        protected Button btnSalva;
        protected GridView GridView1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Pagina riservata agli amministratori: il menu ne nasconde soltanto la voce
            if (Session["TipoUtente"].ToString() != Tools.TipoUtente.AMMINISTRATORE.ToString())
                Response.Redirect("../default.aspx");

            // FillFields and Fill run only on first load. Later postbacks keep the text boxes and
            // grid contents through ViewState.
            if (!Page.IsPostBack)
            {
                if (Request.QueryString["id"] != null)
                {
                    FillFields();
                    btnSalva.Text = "Modifica";
                }

                Fill();
            }
        }

        private void FillFields()
        {
            DynamicAmbito da = BLL_Protocollo.GetAmbitoById(Request.QueryString["id"].ToString());
            tbAmbito.Text = da.Ambito;
            tbDescr.Text = da.Ambito_descrizione;
        }

        private void Fill()
        {
            List<DynamicAmbito> list = BLL_Protocollo.GetAmbiti();
            GridView1.DataSource = list;
            GridView1.DataBind();
        }

        protected void Modifica_Click(object sender, ImageClickEventArgs e)
        {
            string id = ((ImageButton)sender).CommandArgument;
            Response.Redirect("editAmbito.aspx?id=" + id);
        }

        protected void Delete_Click(object sender, ImageClickEventArgs e)
        {
            string id = ((ImageButton)sender).CommandArgument;
            // A negative result from the business layer means failure. The message stays on this
            // page and the grid is not rebound.
            if (BLL_Protocollo.DeleteAmbito(id) < 0)
            {
                lblMsg.Text = MESSAGES.ERRORS_MSG.CANCELLAZIONE_DATI;
                lblMsg.Visible = true;
                return;
            }
            Response.Redirect("editAmbito.aspx");
        }

        protected void btnSalva_Click(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(tbAmbito.Text))
            {
                // The button text is the only mode flag. It is set to Modifica on first load and
                // kept across the postback: Modifica updates the record named by the query string
                // id, and anything else inserts.
                if (btnSalva.Text == "Modifica")
                {
                    if (BLL_Protocollo.UpdateAmbito(new DynamicAmbito()
                    {
                        Ambito = tbAmbito.Text,
                        Ambito_descrizione = tbDescr.Text,
                        ID = Request.QueryString["id"].ToString()
                    }) < 0)
                    {
                        lblMsg.Text = MESSAGES.ERRORS_MSG.SALVATAGGIO_DATI;
                        lblMsg.Visible = true;
                        return;
                    }
                }
                else
                {
                    // A new record gets a fresh GUID string as its ID.
                    if (BLL_Protocollo.InsertAmbito(new DynamicAmbito()
                    {
                        Ambito = tbAmbito.Text,
                        Ambito_descrizione = tbDescr.Text,
                        ID = Guid.NewGuid().ToString()
                    }) < 0)
                    {
                        lblMsg.Text = MESSAGES.ERRORS_MSG.SALVATAGGIO_DATI;
                        lblMsg.Visible = true;
                        return;
                    }
                }
            }
            else
            {
                // Only an empty Ambito is rejected; the description may be blank.
                lblMsg.Text = MESSAGES.WARNINGS_MSG.EMPTY_CONTENT;
                lblMsg.Visible = true;
                return;
            }

            Response.Redirect("editAmbito.aspx");
        }

    }
}
