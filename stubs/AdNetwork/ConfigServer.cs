// Stand-in for the ads config server: an HttpListener on this machine that answers every GET with
// config.json, kept in this folder and copied beside the program.
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;

namespace AdNetwork
{
    public static class ConfigServer
    {
        static HttpListener s_listener;

        /// <summary>Listens on the host and port of url (the one the ad settings name), once.</summary>
        public static void Start(string url)
        {
            if (s_listener != null)
                return;
            s_listener = new HttpListener();
            s_listener.Prefixes.Add(new Uri(url).GetLeftPart(UriPartial.Authority) + "/");
            s_listener.Start();
            Task.Run(() =>
            {
                while (true)
                {
                    HttpListenerContext context = s_listener.GetContext();
                    byte[] body = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "config.json"));
                    context.Response.ContentType = "application/json";
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            });
        }
    }
}
