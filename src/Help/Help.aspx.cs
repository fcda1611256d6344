/*
 * Code-behind for the main help page, whose load handler is empty.
 */
using System;

namespace TV4Home.WebInterface.UI.Help
{
    public class Help : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
