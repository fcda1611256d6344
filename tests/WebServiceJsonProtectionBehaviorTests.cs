/*
 * Checks how the JSON protection behavior handles the Authorization header by giving it a bare
 * message that carries only an HTTP request property. Correct Basic credentials must return null.
 * A missing header, a lowercase scheme, a value without a colon or a wrong password must throw.
 */
using System;
using System.ServiceModel.Channels;
using System.Text;
using TV4Home.WebInterface.UI.WebService;
using Xunit;

public class WebServiceJsonProtectionBehaviorTests
{
    static object Call(string authorization)
    {
        HttpRequestMessageProperty httpRequest = new HttpRequestMessageProperty();
        if (authorization != null)
        {
            httpRequest.Headers["Authorization"] = authorization;
        }
        // The property is stored under "httpRequest", and channel and context are passed as null.
        Message request = Message.CreateMessage(MessageVersion.None, "");
        request.Properties["httpRequest"] = httpRequest;
        return new WebServiceJsonProtectionBehavior().AfterReceiveRequest(ref request, null, null);
    }

    static string Basic(string userPass, string scheme = "Basic ")
    {
        return scheme + Convert.ToBase64String(Encoding.UTF8.GetBytes(userPass));
    }

    [Fact]
    public void RightCredentialsPassWithColonInPassword()
    {
        // A colon after the first one must stay part of the password.
        Assert.Null(Call(Basic("user:pass:word")));
    }

    [Fact]
    public void RefusesMissingOrWrongCredentials()
    {
        foreach (string authorization in new[] { null, Basic("user:pass:word", "basic "), Basic("userpassword"), Basic("user:wrong") })
        {
            Assert.Throws<InvalidOperationException>(() => Call(authorization));
        }
    }
}
