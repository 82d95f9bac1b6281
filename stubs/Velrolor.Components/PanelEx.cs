// Stand-in for PanelEx of the Velrolor.Components web-control library, which no registry serves.
// Error.aspx declares one; the page uses nothing of it beyond its being a panel control.
namespace Velrolor.Components
{
	public class PanelEx : System.Web.UI.WebControls.Panel
	{
	}
}
