/*
 * Administrator form that creates or edits a user account. On first load the level dropdown gets
 * the TipoUtente enum names and the Ambito dropdown gets the stored Ambito records; an id in the
 * query string switches to edit mode and loads that user. The mode flag and the user object are
 * kept in ViewState, so the save postback updates the same loaded user. In create mode a new user
 * with a GUID id is built and saved only when CheckLogin finds no match for its userid and
 * password.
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
    public class editUtente : System.Web.UI.Page
    {
        // Utente e modalità nel ViewState: ogni pagina aperta ha i propri
        internal DynamicUser du { get { return (DynamicUser)ViewState["du"]; } set { ViewState["du"] = value; } }
        /// <summary>
        /// A missing ViewState entry reads as false, so create mode is the default. Keeping du in
        /// ViewState requires DynamicUser to be serializable.
        /// </summary>
        internal bool edit { get { return ViewState["edit"] != null && (bool)ViewState["edit"]; } set { ViewState["edit"] = value; } }
        /// <summary>
        /// listLevel is not persisted; it exists only during the first-load request that builds it.
        /// </summary>
        internal List<string> listLevel;

        protected Label lblMsg;
        protected Label lblTitolo;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox tbNome;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected TextBox tbCognome;
        protected TextBox tbEmail;
        protected RequiredFieldValidator RequiredFieldValidator3;
        protected TextBox tbUserID;
        protected RequiredFieldValidator RequiredFieldValidator4;
        protected TextBox tbPassword;
        protected DropDownList ddAmbito;
        protected DropDownList ddLevel;
        protected Button btnAvanti0;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Pagina riservata agli amministratori: il menu ne nasconde soltanto la voce
            if (Session["TipoUtente"].ToString() != Tools.TipoUtente.AMMINISTRATORE.ToString())
                Response.Redirect("../default.aspx");

            if (!Page.IsPostBack)
            {
                FillLevel();
                if (Session["TipoUtente"].ToString() == Tools.TipoUtente.AMMINISTRATORE.ToString())
                {
                    FillAmbito();
                }

                if (String.IsNullOrEmpty(Request.QueryString["id"]))
                {
                    edit = false;
                    lblTitolo.Text = "Nuova anagrafica";
                }
                else
                {
                    edit = true;
                    lblTitolo.Text = "Modifica anagrafica";
                    // FillData runs after both dropdowns are bound, which FillFields needs in
                    // order to select the stored level and Ambito.
                    FillData();
                }
            }
        }

        private void FillAmbito()
        {
            List<DynamicAmbito> list = BLL_Protocollo.GetAmbiti();
            ddAmbito.DataSource = list;

            ddAmbito.DataTextField = "Ambito";
            ddAmbito.DataValueField = "Ambito";

            ddAmbito.DataBind();
        }

        private void FillData()
        {
            if (!edit)
                du = new DynamicUser();
            else
            {
                btnAvanti0.Text = "Modifica";
                // A null result leaves the form empty and shows the extraction error.
                du = BLL_Utenti.GetUtenteById(Request.QueryString["id"].ToString());
                if (du != null)
                    FillFields();
                else
                    lblMsg.Text = MESSAGES.ERRORS_MSG.ESTRAZIONE_DATI;
            }
        }

        private void FillFields()
        {
            tbNome.Text = du.nome;
            tbCognome.Text = du.cognome;
            tbEmail.Text = du.email;
            tbPassword.Text = du.password;
            tbUserID.Text = du.userid;
            // Setting SelectedValue to a value missing from the bound items throws. The user's
            // level must therefore be an enum name, and the Ambito an existing Ambito.
            ddLevel.SelectedValue = du.level;
            ddAmbito.SelectedValue = du.ambito;
        }

        private void FillLevel()
        {
            listLevel = new List<string>();

            // Level names are the enum member names, which other pages compare with Session
            // TipoUtente.
            foreach (string s in Enum.GetNames(typeof(Tools.TipoUtente)))
            {
                listLevel.Add(s);
            }

            ddLevel.DataSource = listLevel;
            ddLevel.DataBind();
        }

        protected void btnAvanti_Click(object sender, EventArgs e)
        {
            CollectData();
        }

        private void CollectData()
        {
            // Edit mode keeps du from ViewState, so its id_user and any field not on the form
            // survive. Only create mode builds a new object.
            if (!edit)
            {
                du = new DynamicUser();
                du.id_user = Guid.NewGuid().ToString();
            }

            du.cognome = tbCognome.Text;
            du.email = tbEmail.Text;
            du.level = ddLevel.SelectedValue;
            du.nome = tbNome.Text;
            du.password = tbPassword.Text;
            du.userid = tbUserID.Text;
            du.ambito = ddAmbito.SelectedValue;

            if (!edit)
            {
                string description;
                // CheckLogin doubles as a duplicate check: a new account is refused only when an
                // existing user has this exact userid and password pair. The description output is
                // ignored.
                DynamicUser res = BLL_Utenti.CheckLogin(du.userid, du.password, out description);
                if (res == null)
                    SaveData();
                else
                {
                    lblMsg.Text = "Username e password già in uso.";
                }
            }
            else
                UpdateData();
        }

        private void SaveData()
        {
            // A non-negative result counts as success, and redirecting to the list ends this
            // request.
            if (BLL_Utenti.InsertUtente(du) >= 0)
                Response.Redirect("editUtenti.aspx");
            else
                lblMsg.Text = MESSAGES.ERRORS_MSG.SALVATAGGIO_DATI;
        }

        private void UpdateData()
        {
            if (BLL_Utenti.UpdateUtente(du) >= 0)
                Response.Redirect("editUtenti.aspx");
            else
                lblMsg.Text = MESSAGES.ERRORS_MSG.SALVATAGGIO_DATI;
        }
    }
}
