/*
 * Administrator form for editing an existing protocol record named by the query string id. First
 * load fills labels and text boxes from the record and keeps its file path in a hidden field.
 * Non-administrators, or a request without an id, are sent back to the default page. Saving
 * rebuilds the record from the form, uploading a new file only when one was chosen and otherwise
 * reusing the hidden path, then returns to the list.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;
using Dynamic;

namespace Protocollo.SecureArea
{
    public class modProtocollo : System.Web.UI.Page
    {
        protected Label lblMsg;
        protected Panel pnlAmbitoAdmin;
        protected Label lblAmbito;
        protected Label lblNumero;
        protected ImageButton imbFile;
        protected HiddenField hfFilePath;
        protected FileUpload FileUpload1;
        protected Label lblData;
        protected TextBox tbOggetto;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox tbDestinatario;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected TextBox tbMittente;
        protected RequiredFieldValidator RequiredFieldValidator3;
        protected TextBox tbNote;
        protected Button btnSalva;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                if (Session["TipoUtente"].ToString() == Tools.TipoUtente.AMMINISTRATORE.ToString() && Request.QueryString["id"] != null)
                {
                    DynamicProtocollo dp = BLL_Protocollo.GetProtocolloById(Request.QueryString["id"].ToString());
                    FillFields(dp);
                    pnlAmbitoAdmin.Visible = true;
                }
                else
                {
                    Response.Redirect("../default.aspx");
                }
            }
        }

        private void FillFields(DynamicProtocollo dp)
        {
            lblNumero.Text = dp.Numero;
            // The date is shown with two-digit day and month, a four-digit year and 24-hour time.
            lblData.Text = dp.Data.ToString("dd/MM/yyyy HH:mm");
            lblAmbito.Text = dp.Ambito;
            tbDestinatario.Text = dp.Destinatario;
            tbMittente.Text = dp.Mittente;
            tbNote.Text = dp.Note;
            tbOggetto.Text = dp.Oggetto;
            // The hidden field carries the current path into the save postback, where it is reused
            // when no new file is uploaded.
            hfFilePath.Value = dp.FilePath;

            if (!String.IsNullOrEmpty(dp.FilePath))
            {
                imbFile.Visible = true;
                // JavaScriptStringEncode keeps quotes in the path from breaking the OpenFile call.
                imbFile.Attributes.Add("onclick", String.Format("OpenFile(\"{0}\")", HttpUtility.JavaScriptStringEncode(dp.FilePath)));
            }
            else
            {
                imbFile.Visible = false;
            }
        }

        protected void btnSalva_Click(object sender, EventArgs e)
        {
            // FileName is empty when no file was picked, which selects the branch that keeps the
            // old path.
            if (!String.IsNullOrEmpty(FileUpload1.FileName))
            {
                string uploadfile;
                // An empty string from UploadFile is treated as failure. On success the record
                // stores the client file name, not the uploadfile output.
                if (Tools.UploadFile(Server.MapPath("../files/"), FileUpload1, out uploadfile) != "")
                {
                    // Numero and Ambito come from labels, so they keep the values loaded on first
                    // load. Text fields are upper-cased, and Utente becomes the current session
                    // user.
                    if (BLL_Protocollo.UpdateProtocollo(new DynamicProtocollo()
                    {
                        Ambito = lblAmbito.Text,
                        Destinatario = tbDestinatario.Text.ToUpper(),
                        FilePath = FileUpload1.FileName,
                        ID = Request.QueryString["id"].ToString(),
                        Mittente = tbMittente.Text.ToUpper(),
                        Note = tbNote.Text.ToUpper(),
                        Numero = lblNumero.Text.ToUpper(),
                        Oggetto = tbOggetto.Text.ToUpper(),
                        Utente = Session["Utente"].ToString()
                    }) < 0)
                    {
                        lblMsg.Text = "Si è verificato un errore in fase di salvataggio";
                        return;
                    }
                }
                else
                {
                    lblMsg.Text = "Si è verificato un errore in fase di salvataggio";
                    return;
                }
            }
            else
            {
                if (BLL_Protocollo.UpdateProtocollo(new DynamicProtocollo()
                {
                    Ambito = lblAmbito.Text,
                    Destinatario = tbDestinatario.Text.ToUpper(),
                    FilePath = hfFilePath.Value,
                    ID = Request.QueryString["id"].ToString(),
                    Mittente = tbMittente.Text.ToUpper(),
                    Note = tbNote.Text.ToUpper(),
                    Numero = lblNumero.Text.ToUpper(),
                    Oggetto = tbOggetto.Text.ToUpper(),
                    Utente = Session["Utente"].ToString()
                }) < 0)
                {
                    lblMsg.Text = "Si è verificato un errore in fase di salvataggio";
                    return;
                }
            }
            // Reached only after a successful update.
            Response.Redirect("editProtocollo.aspx");
        }
    }
}
