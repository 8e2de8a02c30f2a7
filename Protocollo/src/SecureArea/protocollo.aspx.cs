/*
 * Form for registering a new protocol record. On first load it computes the next number for the
 * Ambito and shows the current time; administrators pick the Ambito from a dropdown, and other
 * users get the one from the session. Saving first uploads the attached file. It then inserts the
 * record with a new GUID and the number shown in the label, and reloads the page so that the next
 * number is computed.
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
    public class protocollo : System.Web.UI.Page
    {
        protected Label lblMsg;
        protected Panel pnlAmbitoAdmin;
        protected DropDownList ddListAmbiti;
        protected DropDownList ddEntrata;
        protected Label lblNumero;
        protected FileUpload FileUpload1;
        protected RequiredFieldValidator RequiredFieldValidator4;
        protected Label lblData;
        protected TextBox tbOggetto;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox tbDestinatario;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected TextBox tbMittente;
        protected RequiredFieldValidator RequiredFieldValidator3;
        protected TextBox tbNote;
        protected Button btnSalva;
        protected AjaxControlToolkit.ConfirmButtonExtender btnSalva_ConfirmButtonExtender;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                if (Session["TipoUtente"].ToString() == Tools.TipoUtente.AMMINISTRATORE.ToString())
                {
                    FillAmbiti();
                    pnlAmbitoAdmin.Visible = true;
                    // The number is computed for the first Ambito bound to the dropdown and
                    // recomputed when the selection changes.
                    lblNumero.Text = FillNumero(ddListAmbiti.SelectedValue);
                }
                else
                {
                    // Non-administrators are tied to the Ambito stored at login.
                    lblNumero.Text = FillNumero(Session["Ambito"].ToString());
                }

                // The label shows when the form was opened, to minute precision.
                lblData.Text = DateTime.Now.ToString("dd/MM/yyyy HH:mm");
            }
        }

        private string FillNumero(string ambito)
        {
            return BLL_Protocollo.CreateNum(ambito);
        }
        private void FillAmbiti()
        {
            List<DynamicAmbito> list = BLL_Protocollo.GetAmbiti();
            ddListAmbiti.DataSource = list;

            ddListAmbiti.DataTextField = "Ambito";
            ddListAmbiti.DataValueField = "Ambito";

            ddListAmbiti.DataBind();
        }

        protected void ddListAmbiti_SelectedIndexChanged(object sender, EventArgs e)
        {
            lblNumero.Text = FillNumero(ddListAmbiti.SelectedValue);
        }

        protected void btnSalva_Click(object sender, EventArgs e)
        {
            string uploadfile;
            // The insert happens only when UploadFile returns a non-empty string; otherwise
            // nothing is saved.
            if(Tools.UploadFile(Server.MapPath("../files/"), FileUpload1, out uploadfile) != "")
            {
                DynamicProtocollo dp = new DynamicProtocollo();
                if(Session["TipoUtente"].ToString() == Tools.TipoUtente.AMMINISTRATORE.ToString())
                {
                    dp.Ambito = ddListAmbiti.SelectedValue;
                }
                else
                {
                    dp.Ambito = Session["Ambito"].ToString();
                }
                dp.Destinatario = tbDestinatario.Text.ToUpper();
                dp.FilePath = FileUpload1.FileName;
                dp.ID = Guid.NewGuid().ToString();
                dp.Mittente = tbMittente.Text.ToUpper();
                dp.Note = tbNote.Text.ToUpper();
                // The saved number is the one computed when the page or the Ambito selection last
                // loaded, read back from the label's view state.
                dp.Numero = lblNumero.Text.ToUpper();
                dp.Oggetto = tbOggetto.Text.ToUpper();
                dp.Utente = Session["Utente"].ToString();
                // Convert.ToBoolean accepts only True or False text, ignoring case, so the
                // dropdown values must be those strings.
                dp.entrata = Convert.ToBoolean(ddEntrata.SelectedValue);

                // Redirecting to this page on success resets the form and computes a fresh number.
                if (BLL_Protocollo.InsertProtocollo(dp) >= 0)
                    Response.Redirect("protocollo.aspx");
                else
                    lblMsg.Text = "Si è verificato un errore in fase di salvataggio";
            }
            else
            {
                lblMsg.Text = "Si è verificato un errore in fase di salvataggio";
            }
        }
    }
}
