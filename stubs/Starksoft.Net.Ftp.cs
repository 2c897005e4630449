// Replacement for the Starksoft.Net.Ftp client (no package of it is served here): the members
// PageCheker calls, handing each command on to System.Net.FtpWebRequest.
using System;
using System.IO;
using System.Net;

namespace Starksoft.Net.Ftp
{
	public enum TransferType
	{
		Ascii,
		Binary
	}

	public enum TransferMode
	{
		Passive,
		Active
	}

	public enum FileAction
	{
		Create
	}

	public class FtpClient
	{
		string host;
		int port;
		NetworkCredential credential;
		string current = "/";

		public TransferType FileTransferType = TransferType.Binary;
		public TransferMode DataTransferMode = TransferMode.Passive;

		public FtpClient(string host, int port)
		{
			this.host = host;
			this.port = port;
		}

		/// <summary>ログインし、作業ディレクトリを確かめる</summary>
		public void Open(string user, string password)
		{
			credential = new NetworkCredential(user, password);
			request("", WebRequestMethods.Ftp.PrintWorkingDirectory).Close();
		}

		public bool Exists(string path)
		{
			try {
				request(path, WebRequestMethods.Ftp.ListDirectory).Close();
				return true;
			} catch(WebException ex) {
				FtpWebResponse res = ex.Response as FtpWebResponse;
				if(res != null && res.StatusCode == FtpStatusCode.ActionNotTakenFileUnavailable) return false;
				throw;
			}
		}

		public void MakeDirectory(string path)
		{
			request(path, WebRequestMethods.Ftp.MakeDirectory).Close();
		}

		/// <summary>
		/// ChangeDirectory here only records the path that later relative paths are resolved
		/// against and sends nothing to the server, so a missing directory gives no error.
		/// Starksoft's client sends CWD and fails on a missing directory.
		/// </summary>
		public void ChangeDirectory(string path)
		{
			current = resolve(path).TrimEnd('/') + "/";
		}

		public void PutFile(string localPath, string remoteFile, FileAction action)
		{
			FtpWebRequest req = create(remoteFile, WebRequestMethods.Ftp.UploadFile);
			byte[] data = File.ReadAllBytes(localPath);
			using(Stream s = req.GetRequestStream()) {
				s.Write(data, 0, data.Length);
			}
			req.GetResponse().Close();
		}

		public void Close()
		{
			credential = null;
		}

		string resolve(string path)
		{
			return path.StartsWith("/") ? path : current + path;
		}

		FtpWebRequest create(string path, string method)
		{
			FtpWebRequest req = (FtpWebRequest)WebRequest.Create(new UriBuilder("ftp", host, port, resolve(path)).Uri);
			req.Method = method;
			req.Credentials = credential;
			req.UseBinary = FileTransferType == TransferType.Binary;
			req.UsePassive = DataTransferMode == TransferMode.Passive;
			req.KeepAlive = false;
			req.Proxy = null;
			return req;
		}

		FtpWebResponse request(string path, string method)
		{
			return (FtpWebResponse)create(path, method).GetResponse();
		}
	}
}
