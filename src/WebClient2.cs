/*
 * Gives every request made by this WebClient the Timeout field's value in milliseconds; the
 * default of 100000 is 100 seconds.
 */
using System;
using System.Net;

namespace kawagarasu
{
	/// <summary>
	/// リクエストごとにタイムアウト(ミリ秒)を設定できるWebClient
	/// </summary>
	public class WebClient2 : WebClient
	{
		public int Timeout = 100000;

		protected override WebRequest GetWebRequest(Uri address)
		{
			WebRequest request = base.GetWebRequest(address);
			request.Timeout = Timeout;
			return request;
		}
	}
}
