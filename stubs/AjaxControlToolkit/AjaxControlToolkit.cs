// Sostituto (stand-in) dell'AjaxControlToolkit, che NuGet qui non serve: contiene solo i due
// controlli che usano le pagine, ToolkitScriptManager e ConfirmButtonExtender.
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    /// <summary>
    /// Lo ScriptManager del toolkit
    /// </summary>
    public class ToolkitScriptManager : ScriptManager
    {
    }

    /// <summary>
    /// Chiede al browser la conferma prima del click sul pulsante TargetControlID:
    /// Annulla ferma il postback, OK lo lascia proseguire (validatori compresi)
    /// </summary>
    public class ConfirmButtonExtender : Control
    {
        public string TargetControlID { get; set; }
        public string ConfirmText { get; set; }

        protected override void OnPreRender(System.EventArgs e)
        {
            base.OnPreRender(e);
            Button target = (Button)NamingContainer.FindControl(TargetControlID);
            target.OnClientClick = "if (!confirm('" + HttpUtility.JavaScriptStringEncode(ConfirmText) + "')) return false;";
        }
    }
}
