using System;
using System.Configuration;

namespace TV4Home.WebInterface.UI.WebService
{
    /// <summary>
    /// Accepts only the user name and password set in the appSettings WebServiceUserName and
    /// WebServicePassword.
    /// </summary>
    public class WebServiceProtection
    {
        public void Validate(string userName, string password)
        {
            if (userName != ConfigurationManager.AppSettings["WebServiceUserName"]
                || password != ConfigurationManager.AppSettings["WebServicePassword"])
            {
                throw new InvalidOperationException("Incorrect user name or password!");
            }
        }
    }
}
