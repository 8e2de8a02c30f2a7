/*
 * Lists every protocol record, highest number first, in a paged grid with a view filter and a
 * free-text search. The full list, the current filtered list and the page index live in session,
 * so each postback rebinds from them without reloading. A null filteredList means the full list is
 * shown. Both the dropdown filter and the search rebuild filteredList from the full list, so each
 * replaces the other rather than combining with it. Non-administrators see the grid without its
 * column 11.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;
using Dynamic;

namespace Protocollo.SecureArea
{
    public class editProtocollo : System.Web.UI.Page
    {
        // Stato della pagina in sessione: ogni utente ha il proprio elenco, filtro e pagina
        private int page_index { get { return Session["editProtocollo.page_index"] == null ? 0 : (int)Session["editProtocollo.page_index"]; } set { Session["editProtocollo.page_index"] = value; } }
        /// <summary>
        /// The list is reloaded from the business layer on each first load of the page, so records
        /// added meanwhile appear only then.
        /// </summary>
        private List<DynamicProtocollo> list { get { return (List<DynamicProtocollo>)Session["editProtocollo.list"]; } set { Session["editProtocollo.list"] = value; } }
        private List<DynamicProtocollo> filteredList { get { return (List<DynamicProtocollo>)Session["editProtocollo.filteredList"]; } set { Session["editProtocollo.filteredList"] = value; } }

        protected AjaxControlToolkit.ToolkitScriptManager ToolkitScriptManager1;
        protected TextBox tbSearch;
        protected ImageButton ImageButton2;
        protected DropDownList ddVisualizza;
        protected GridView gvProtocollo;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                list = BLL_Protocollo.GetProtocollo();
                // Sorting by Numero_int descending puts the highest number first. The filters
                // below keep this order because Where preserves sequence.
                list = list.OrderByDescending(a => a.Numero_int).ToList();
                // A new visit clears any earlier filter but keeps page_index from session, so the
                // grid reopens on the last page viewed.
                filteredList = null;
                FillGrid(list, page_index);
            }
        }

        private void FillGrid(List<DynamicProtocollo> _list, int pageIndex)
        {
            // PageIndex is set before DataBind so the bind renders that page.
            gvProtocollo.PageIndex = pageIndex;
            gvProtocollo.DataSource = _list;
            gvProtocollo.DataBind();
            if(Session["TipoUtente"].ToString() != Tools.TipoUtente.AMMINISTRATORE.ToString())
            {
                // Columns[11] is the twelfth column in markup order. It is hidden again on each
                // bind for non-administrators.
                gvProtocollo.Columns[11].Visible = false;
            }
        }

        protected void gvProtocollo_Sorting(object sender, GridViewSortEventArgs e)
        {
            // Rebinds the active list at the stored page: the filtered list if one is set,
            // otherwise the full list. No reordering is done here.
            if (filteredList == null)
                FillGrid(list, page_index);
            else
                FillGrid(filteredList, page_index);
        }

        protected void gvProtocollo_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                ImageButton imb = (ImageButton)e.Row.FindControl("ImageButton1");
                // DataBinder.Eval reads FilePath by name. A null path leaves the button without a
                // client click handler.
                object filePath = DataBinder.Eval(e.Row.DataItem, "FilePath");
                if (filePath != null)
                {
                    // JavaScriptStringEncode escapes quotes and backslashes in the path, so the
                    // path stays inside the OpenFile string literal.
                    imb.Attributes.Add("onclick", String.Format("OpenFile(\"{0}\")", HttpUtility.JavaScriptStringEncode(filePath.ToString())));
                }
            }
        }

        protected void ddVisualizza_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ddVisualizza.SelectedValue == "Tutto")
            {
                filteredList = null;
                FillGrid(list, page_index);
            }
            else if (ddVisualizza.SelectedValue == "Ultimo mese E/U")
            {
                // The last-month views mean the current calendar month and year of the server
                // clock, not the last thirty days. A record from the same month a year earlier
                // fails the year check.
                filteredList = list.Where(a => a.Data.Month == DateTime.Now.Month && a.Data.Year == DateTime.Now.Year).ToList();
                FillGrid(filteredList, page_index);
            }
            else if (ddVisualizza.SelectedValue == "Entrata")
            {
                filteredList = list.Where(a => a.entrata).ToList();
                FillGrid(filteredList, page_index);
            }
            else if (ddVisualizza.SelectedValue == "Uscita")
            {
                filteredList = list.Where(a => !a.entrata).ToList();
                FillGrid(filteredList, page_index);
            }
            else if (ddVisualizza.SelectedValue == "Ultimo mese Entrata")
            {
                filteredList = list.Where(a => a.Data.Month == DateTime.Now.Month && a.Data.Year == DateTime.Now.Year && a.entrata).ToList();
                FillGrid(filteredList, page_index);
            }
            else if (ddVisualizza.SelectedValue == "Ultimo mese Uscita")
            {
                filteredList = list.Where(a => a.Data.Month == DateTime.Now.Month && a.Data.Year == DateTime.Now.Year && !a.entrata).ToList();
                FillGrid(filteredList, page_index);
            }
        }

        protected void ImageButton2_Click(object sender, ImageClickEventArgs e)
        {
            if (!String.IsNullOrEmpty(tbSearch.Text))
            {
                // Fields are upper-cased before Contains so that matching ignores case.
                // Data.ToString() is not upper-cased, so date matching relies on the digits and
                // separators of the current-culture format.
                string search = tbSearch.Text.ToUpper();
                filteredList = list.Where(a =>
                    (a.Ambito.ToUpper().Contains(search))
                    || (a.Data.ToString().Contains(search))
                    || (a.Destinatario.ToUpper().Contains(search))
                    || (a.Mittente.ToUpper().Contains(search))
                    || (a.Numero.ToUpper().Contains(search))
                    || (a.Oggetto.ToUpper().Contains(search))
                    || (a.Utente.ToUpper().Contains(search))
                ).ToList();

                FillGrid(filteredList, page_index);
            }
            else
            {
                // An empty search clears the filter, including one chosen with the dropdown.
                filteredList = null;
                FillGrid(list, page_index);
            }
        }

        protected void imbMod_Click(object sender, ImageClickEventArgs e)
        {
            string id = ((ImageButton)sender).CommandArgument;
            Response.Redirect("modProtocollo.aspx?id=" + id);
        }

        protected void gvProtocollo_PageIndexChanging(object sender, GridViewPageEventArgs e)
        {
            // The new page is stored before rebinding, so later filters, sorts and visits reuse
            // it.
            page_index = e.NewPageIndex;
            if (filteredList == null)
                FillGrid(list, page_index);
            else
                FillGrid(filteredList, page_index);
        }
    }
}
