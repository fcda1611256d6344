/*
 * Enforces HTTP Basic authentication on WCF endpoints. As a configuration behavior extension, the
 * element returns itself as the endpoint behavior, and that behavior registers the same instance
 * as a dispatch message inspector. Each incoming request must carry an HTTP request property with
 * a non-empty Authorization header. The header is decoded into a user name and password and passed
 * to one static WebServiceProtection. Every failure is reported by throwing
 * InvalidOperationException or a decoding exception.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Text;
using System.Web.Script.Serialization;

namespace TV4Home.WebInterface.UI.WebService
{
    public class WebServiceJsonProtectionBehavior : BehaviorExtensionElement, IEndpointBehavior, IDispatchMessageInspector
    {
        /// <summary>
        /// Static, so every endpoint using this behavior validates against the same instance.
        /// </summary>
        private static WebServiceProtection protection = new WebServiceProtection();

        /// <summary>
        /// Returning this makes the configuration element and the behavior one object, so
        /// ApplyDispatchBehavior registers that same object as the inspector.
        /// </summary>
        protected override object CreateBehavior()
        {
            return this;
        }

        public override Type BehaviorType
        {
            get { return typeof(WebServiceJsonProtectionBehavior); }
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
            endpointDispatcher.DispatchRuntime.MessageInspectors.Add(this);
        }

        public object AfterReceiveRequest(ref Message request, IClientChannel channel, InstanceContext instanceContext)
        {
            // Requests without this HTTP property are rejected with an exception.
            HttpRequestMessageProperty httpRequest = request.Properties["httpRequest"] as HttpRequestMessageProperty;
            if (httpRequest == null)
            {
                throw new InvalidOperationException("HttpRequestMessageProperty 'httpRequest' property not found!");
            }
            if (String.IsNullOrEmpty(httpRequest.Headers["Authorization"]))
            {
                throw new InvalidOperationException("The 'Authorization' http-header is required!");
            }

            Authenticate(httpRequest.Headers["Authorization"]);

            // Null is returned as the correlation state because BeforeSendReply does nothing with
            // it.
            return null;
        }

        private static void Authenticate(string authHeader)
        {
            if (!authHeader.StartsWith("Basic "))
            {
                throw new InvalidOperationException("Only Basic Authentication is supported!");
            }

            // base-64 encoded username:password
            string base64 = authHeader.Remove(0, "Basic ".Length);
            // Convert.FromBase64String throws FormatException on malformed base-64, which
            // propagates out of the inspector.
            string headerValue = UTF8Encoding.UTF8.GetString(Convert.FromBase64String(base64));
            // A limit of 2 splits at the first colon only, so "user:pa:ss" gives "user" and
            // "pa:ss". A value with no colon yields one part and is rejected below.
            string[] userPass = headerValue.Split(new char[]{':'}, 2);
            if (userPass.Length != 2)
            {
                throw new InvalidOperationException("Incorrect 'Authorization' header!");
            }
            protection.Validate(userPass[0], userPass[1]);
        }

        public void BeforeSendReply(ref Message reply, object correlationState)
        {
        }


        #region IEndpointBehavior Members

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
        }

        public void Validate(ServiceEndpoint endpoint)
        {
        }

        #endregion
    }
}
