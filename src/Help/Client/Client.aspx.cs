/*
 * Code-behind for a help page; its load handler does nothing.
 */
using System;

namespace TV4Home.WebInterface.UI.Help.Client
{
    public class Client : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
