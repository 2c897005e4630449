/*
 * Starts a python3 module as a local server on a free loopback port for one test and kills it on
 * Dispose. Its stdout and stderr are gathered in Output for error messages.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Tests
{
	/// <summary>
	/// A Debian python3 server module (pyftpdlib, aiosmtpd) run on 127.0.0.1 for one test; Output gathers what it prints.
	/// </summary>
	public class Python : IDisposable
	{
		Process process;
		StringBuilder output = new StringBuilder();
		public int Port;

		public Python(string args)
		{
			// Binding to port 0 lets the OS pick a free port. The listener is then stopped so
			// python3 can bind that port, which replaces PORT in args.
			TcpListener l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			Port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			// The -u flag keeps Python unbuffered, so lines reach Output as soon as they are
			// printed.
			ProcessStartInfo psi = new ProcessStartInfo("/usr/bin/python3", "-u -m " + args.Replace("PORT", Port.ToString()));
			psi.UseShellExecute = false;
			psi.RedirectStandardOutput = true;
			psi.RedirectStandardError = true;
			process = Process.Start(psi);
			// The output events arrive on other threads, so appends and reads share a lock.
			process.OutputDataReceived += (s, e) => { lock(output) output.AppendLine(e.Data); };
			process.ErrorDataReceived += (s, e) => { lock(output) output.AppendLine(e.Data); };
			process.BeginOutputReadLine();
			process.BeginErrorReadLine();
			// Polls for a connection up to 100 times, 100 ms apart (about 10 seconds), before
			// failing with the gathered output.
			for(int i = 0; i < 100; i++) {
				try {
					new TcpClient("127.0.0.1", Port).Close();
					return;
				} catch(SocketException) {
					Thread.Sleep(100);
				}
			}
			throw new Exception("python3 -m " + args + " did not start: " + Output);
		}

		public string Output {
			get { lock(output) return output.ToString(); }
		}

		public void Dispose()
		{
			process.Kill();
			process.WaitForExit();
		}
	}
}
