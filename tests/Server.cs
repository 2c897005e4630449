/*
 * Serves in-memory pages over HTTP on a free loopback port from a background thread. Put registers
 * a body, a content type and optional Basic credentials per path. The serving thread reads both
 * tables under the same lock Put takes, so pages can be added while requests run.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Tests
{
	/// <summary>
	/// A web server on 127.0.0.1 serving what the test puts in it; a page may ask for Basic authentication.
	/// </summary>
	public class Server : IDisposable
	{
		HttpListener listener = new HttpListener();
		Dictionary<string, KeyValuePair<string, byte[]>> pages = new Dictionary<string, KeyValuePair<string, byte[]>>();
		Dictionary<string, string> auth = new Dictionary<string, string>();
		public string Root;

		public Server()
		{
			// Port 0 gives a free port, which is released at once and then used for the
			// HttpListener prefix.
			TcpListener l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			Root = "http://127.0.0.1:" + port + "/";
			listener.Prefixes.Add(Root);
			listener.Start();
			new Thread(serve) { IsBackground = true }.Start();
		}

		public string Put(string path, string body, string contentType = "text/html; charset=utf-8", string userPass = null)
		{
			lock(pages) {
				// The body is encoded as Shift_JIS when the content type names it, otherwise as
				// UTF-8. userPass is base64-encoded into the exact Authorization header value a
				// request must send.
				pages["/" + path] = new KeyValuePair<string, byte[]>(contentType, contentType.Contains("shift_jis") ? Encoding.GetEncoding("shift_jis").GetBytes(body) : Encoding.UTF8.GetBytes(body));
				if(userPass != null) auth["/" + path] = "Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes(userPass));
			}
			return Root + path;
		}

		void serve()
		{
			while(listener.IsListening) {
				HttpListenerContext c;
				try {
					// GetContext throws once Dispose closes the listener, which ends the thread.
					c = listener.GetContext();
				} catch(Exception) {
					return;
				}
				KeyValuePair<string, byte[]> page;
				string need;
				lock(pages) {
					pages.TryGetValue(c.Request.Url.AbsolutePath, out page);
					auth.TryGetValue(c.Request.Url.AbsolutePath, out need);
				}
				// Authentication is checked before existence, so a protected path always answers
				// 401 without the right header. An unregistered path has a default entry with a
				// null Value, which gives 404.
				if(need != null && c.Request.Headers["Authorization"] != need) {
					c.Response.StatusCode = 401;
					c.Response.AddHeader("WWW-Authenticate", "Basic realm=\"test\"");
				} else if(page.Value == null) {
					c.Response.StatusCode = 404;
				} else {
					c.Response.ContentType = page.Key;
					c.Response.ContentLength64 = page.Value.Length;
					c.Response.OutputStream.Write(page.Value, 0, page.Value.Length);
				}
				c.Response.Close();
			}
		}

		public void Dispose()
		{
			listener.Close();
		}
	}
}
