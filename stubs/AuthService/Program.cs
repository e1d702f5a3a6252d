/*
 * Stand-in for the sign-in service: a plain OAuth token endpoint on 127.0.0.1, not the real
 * service. It grants tokens for any non-empty user name and password (password grant) and
 * exchanges a refresh token it issued for a new pair (refresh-token grant), as RFC 6749 describes.
 * Usage: mono AuthService.exe <port>
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Web;

namespace AuthService
{
    internal static class Program
    {
        private static readonly HashSet<string> RefreshTokens = new HashSet<string>();

        private static void Main(string[] args)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", args[0]));
            listener.Start();
            Console.WriteLine("Token endpoint listening on http://127.0.0.1:{0}/token", args[0]);

            while (true)
            {
                var context = listener.GetContext();
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    body = reader.ReadToEnd();
                }

                int status;
                string reply = Answer(context.Request.HttpMethod, context.Request.Headers["Authorization"], HttpUtility.ParseQueryString(body), out status);
                Console.WriteLine("{0} {1} -> {2}", context.Request.HttpMethod, context.Request.RawUrl, status);

                var bytes = Encoding.UTF8.GetBytes(reply);
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private static string Answer(string method, string authorization, System.Collections.Specialized.NameValueCollection form, out int status)
        {
            status = 400;
            // Any header beginning "Basic " is accepted and the client id and secret in it are
            // never checked, whereas RFC 6749 has the server authenticate the client.
            if (authorization == null || !authorization.StartsWith("Basic "))
            {
                return "{\"error\":\"invalid_client\"}";
            }

            string grantType = form["grant_type"];
            bool granted = false;
            if (method == "POST" && grantType == "password")
            {
                granted = !string.IsNullOrEmpty(form["username"]) && !string.IsNullOrEmpty(form["password"]);
            }
            else if (method == "POST" && grantType == "refresh_token")
            {
                granted = form["refresh_token"] != null && RefreshTokens.Remove(form["refresh_token"]);
            }

            if (!granted)
            {
                // An unknown grant_type also gets invalid_grant here; RFC 6749 names
                // unsupported_grant_type for that case.
                return "{\"error\":\"invalid_grant\"}";
            }

            string refreshToken = NewToken();
            RefreshTokens.Add(refreshToken);
            status = 200;
            return string.Format("{{\"access_token\":\"{0}\",\"refresh_token\":\"{1}\",\"token_type\":\"Bearer\",\"expires_in\":3600}}", NewToken(), refreshToken);
        }

        private static string NewToken()
        {
            return Guid.NewGuid().ToString("N");
        }
    }
}
