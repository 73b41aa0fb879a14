using System;
using System.IO;
using System.Net;
using System.Text;
using System.Configuration;
using System.Diagnostics;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Galmevia.Web
{
	/// <summary>
	/// Relays one browser request to the push server named by the CometServer setting and streams
	/// the reply back.
	/// </summary>
	public class CometProxy : Page
	{
		protected HtmlForm form1;

		private TraceSwitch _proxySwitch =
			new TraceSwitch("CometProxy", "CometProxy");

		protected void Page_Load(object sender, EventArgs e)
		{
			System.Diagnostics.Trace.WriteLineIf(_proxySwitch.TraceVerbose,
				"Entering CometProxy.Page_Load().");  

			// Get the incoming Comet message
			byte[] bytReq;
			using (Stream StreamIn = 
				Request.GetBufferlessInputStream())
			{
                // The buffer is sized from the stream's reported length. If Read returns 0 early,
                // the loop stops and any unread tail stays zero.
                bytReq = new byte[StreamIn.Length];
				int intTotal = 0;
				while (intTotal < bytReq.Length)
				{
					int intChunk = StreamIn.Read(bytReq, intTotal,
						bytReq.Length - intTotal);
					if (intChunk <= 0)
					{
						break;
					}
					intTotal += intChunk;
				}
			}		

			// Build HTTP request to the Comet server
			System.Diagnostics.Trace.WriteLineIf(_proxySwitch.TraceVerbose, 
				"Building HTTP request to Comet.");  
			string strComet = 
				ConfigurationManager.AppSettings["CometServer"]; 
			HttpWebRequest cometReq = 
				(HttpWebRequest)WebRequest.Create(strComet);
			cometReq.SendChunked = false;
			cometReq.KeepAlive = true;
			cometReq.Method = Request.HttpMethod;
			cometReq.ContentType = Request.ContentType;
			cometReq.UserAgent = Request.UserAgent;
			if (bytReq.Length > 0)
			{
                cometReq.ContentLength = bytReq.Length;
			}
			else
			{
				cometReq.ContentLength = 0;
			}

			// Add origin header
			bool bolOriginExists = false;
            System.Diagnostics.Trace.WriteLineIf(_proxySwitch.TraceVerbose,
                "Checking for Origin header.");
            for (int i = 0; i < Request.Headers.Count; i++)
			{
				// This is an exact, case-sensitive match on the key "Origin".
				if (Request.Headers.GetKey(i).Equals("Origin"))
				{
					bolOriginExists = true;
					break;
				}
			}
			if (bolOriginExists)
			{
                cometReq.Headers.Set("Origin",
                     Request.Headers["Origin"]);
			}
			else
			{
                // Without a client Origin, the full URL of this page is sent as the origin.
                cometReq.Headers.Add("Origin",
                   Request.Url.AbsoluteUri);

			}	

            System.Diagnostics.Trace.WriteLineIf(_proxySwitch.TraceVerbose,
                "Adding Origin header.");

            // Forward client request to Comet Server
            Stream sIn = null;
			// A body is written only when there is content and the method is not OPTIONS, so
			// preflight requests go out bodiless.
			if (cometReq.ContentLength > 0 && 
				!cometReq.Method.Equals("OPTIONS"))
			{
				sIn = cometReq.GetRequestStream();
				sIn.Write(bytReq, 0, bytReq.Length);
			}
			if (sIn != null)
			{
				sIn.Close();
			}
			System.Diagnostics.Trace.WriteLineIf(_proxySwitch.TraceVerbose,
				"Forwarding message: " +
				Encoding.ASCII.GetString(bytReq));

			// Read the outgoing Comet response
			// and forward to the client
			try
			{
				// Copy the headers
				Response.ClearHeaders();
				// GetResponse throws for error statuses, so control jumps to the catch and no
				// server headers are copied; the catch relays the status.
				HttpWebResponse cometRes =
				   (HttpWebResponse)cometReq.GetResponse();
				for (int i = 0; i < cometRes.Headers.Count; i++)
				{
					string strKey = 
					cometRes.Headers.GetKey(i);
					Response.AddHeader(strKey, 
						cometRes.Headers[strKey]);
				}

				System.Diagnostics.Trace.WriteLineIf(_proxySwitch.TraceVerbose, 
					"Added headers.");  
 
				// Copy the content
				Stream sCometOut = cometRes.GetResponseStream();
				String strMessageSize = 
					ConfigurationManager.AppSettings["MessageSize"];
				// MessageSize sets the read chunk. A missing setting converts to 0, and then no
				// content is copied.
				int argMessageSize = Convert.ToInt32(strMessageSize);
				byte[] bytRead = new byte[argMessageSize];
				int intRead =
					sCometOut.Read(bytRead, 0, argMessageSize);
				while (intRead > 0)
				{
					byte[] bytSend = new byte[intRead];
					// Only the bytes actually read are written, unchanged, so stale bytes from
					// earlier chunks never reach the output.
					Array.Copy(bytRead, bytSend, intRead);
					Response.BinaryWrite(bytSend);
					intRead = 
					sCometOut.Read(bytRead, 0, argMessageSize);
				}
				// Closed before Response.End, which ends the request by raising
				// ThreadAbortException, so the lines after it are skipped and the catch logs that
				// exception.
				sCometOut.Close();
				Response.End();
				System.Diagnostics.Trace.WriteLineIf(_proxySwitch.TraceVerbose, 
					"Sent Message.");  
			}
			catch (Exception argE)
			{
				System.Diagnostics.Trace.WriteLine("CometProxy Exception: " + 
					argE.ToString());
				// The push server's error status, or 502 when it gave none, reaches the client.
				if (argE is WebException)
				{
					HttpWebResponse errRes = ((WebException)argE).Response as HttpWebResponse;
					Response.StatusCode = errRes != null ? (int)errRes.StatusCode : (int)HttpStatusCode.BadGateway;
				}
			}

			// Tidy up
			System.Diagnostics.Trace.WriteLineIf(_proxySwitch.TraceVerbose,
				"Leaving CometProxy.Page_Load().");  
			System.Diagnostics.Trace.Flush();
			System.Diagnostics.Trace.Close();
		}
	}
}
