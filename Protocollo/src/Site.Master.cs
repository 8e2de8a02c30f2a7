/*
 * Master page with an image and two content placeholders; its load handler does nothing.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Protocollo
{
    public class SiteMaster : MasterPage
    {
        protected ContentPlaceHolder HeadContent;
        protected Image Image1;
        protected ContentPlaceHolder MainContent;

        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
