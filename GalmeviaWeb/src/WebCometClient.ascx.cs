/*
 * On every load, posts MessageToSend as ASCII text to CometUrl with the given credentials, blocks
 * until the reply arrives, keeps it as MessageReceived and registers a postback call so the
 * rendered page posts straight back. That postback reloads the page and runs Page_Load again, so
 * the repeat comes from browser postbacks, not a code loop; after any failure nothing is
 * registered and the page stays put. SendToCometServer separately posts a local file to a fixed
 * localhost address.
 */
using System;
using System.Net;
using System.Text;
using System.Security.Cryptography; 
using System.Threading;
using System.Threading.Tasks;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Galmevia.Web
{
    public partial class WebCometClient : System.Web.UI.UserControl
    {
        /// <summary>
        /// A __doPostBack call that targets this control with an empty argument; it is built in
        /// Page_Load.
        /// </summary>
        protected string _postbackScript;
        Thread _cometThread = null;
        HttpWebRequest _request;
        string _receivedMessage;
        string _sendMessage;
        string _cometUrl;
        string _username;
        string _password;

        /// <summary>
        /// Null until a reply is read, and stays null if the request fails.
        /// </summary>
        public string MessageReceived
        {
            get
            {
                return _receivedMessage;
            }
        }
        /// <summary>
        /// Must be set before this control's Load; a null value throws inside cometMessageLoop's
        /// try, so no request is sent.
        /// </summary>
        public string MessageToSend
        {
            set
            {
                _sendMessage = value;
            }

            get
            {
                return _sendMessage;
            }
        }

        public string PostBackScript
        {
            get
            {
                return _postbackScript;
            }
        }

        public string CometUrl
        {
            get
            {
                return _cometUrl;
            }

            set
            {
                _cometUrl = value;
            }
        }

        /// <summary>
        /// Username and Password form the NetworkCredential attached to each request.
        /// </summary>
        public string Username
        {
            get
            {
                return _username;
            }

            set
            {
                _username = value;
            }
        }

        public string Password
        {
            get
            {
                return _password;
            }
            set
            {
                _password = value;
            }
        }
                
        protected void Page_Load(object sender, EventArgs e)
        {
            _postbackScript = this.Page.ClientScript.GetPostBackEventReference(this, string.Empty);

            // Run on a pool thread and waited for, so the reply and the postback script are in
            // place before the page renders; the catch keeps an escaping exception from ending
            // the process.
            Task.Run(() =>
            {
                try
                {
                    cometMessageLoop();
                }
                catch (Exception)
                { }
            }).Wait();
        }

        /// <summary>
        /// Emits the stored postback call as a script block, adding the script tags itself.
        /// </summary>
        protected void doPostBack()
        {
            this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(),
                "MessageReceived", _postbackScript, true);            
        }

        void cometMessageLoop()
        {
            try
            {
                _request = (HttpWebRequest)WebRequest.Create(_cometUrl);

                byte[] sendByte;
                // Encoding.ASCII replaces non-ASCII characters with '?', so the sent text can
                // differ from MessageToSend.
                sendByte = Encoding.ASCII.GetBytes(_sendMessage);

                // With chunking off, ContentLength must be set before GetRequestStream and must
                // equal the bytes written.
                _request.SendChunked = false;
                _request.KeepAlive = true;
                _request.Credentials = new NetworkCredential(_username, _password);
                _request.Method = "POST";
                _request.ContentType = "text/plain";
                _request.ContentLength = sendByte.Length;

                Thread.Sleep(100);

                Stream stream = _request.GetRequestStream();
                stream.Write(sendByte, 0, sendByte.Length);
                stream.Close();

                // GetResponse blocks until the server answers; with the Wait in Page_Load, this
                // holds back the page render until then.
                HttpWebResponse response = (HttpWebResponse)_request.GetResponse();
                StreamReader responseReader = new StreamReader(response.GetResponseStream());
                _receivedMessage = responseReader.ReadToEnd();

                responseReader.Close();

                // Uses the same type and key as doPostBack, so only the first registration on a
                // page is emitted.
                this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(),
                                    "MessageReceived", _postbackScript, true);
            }
            catch (Exception)
            { }
        }

        public void SendToCometServer()
        {
            Thread.Sleep(100);

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://localhost:1802");

            byte[] sendByte;
            using (Stream source = File.OpenRead(@"Data.xml"))
            {
                sendByte = new byte[source.Length];
                source.Read(sendByte, 0, (int)source.Length);
            }

            request.SendChunked = false;
            request.KeepAlive = true;
            request.Credentials = new NetworkCredential("server", "<password>");
            request.Method = "POST";
            request.ContentType = "application/xml";
            // The first three file bytes are skipped, so the length is three less; a file under
            // three bytes gives a negative length, which throws.
            request.ContentLength = sendByte.Length - 3;

            Stream stream = request.GetRequestStream();
            stream.Write(sendByte, 3, sendByte.Length - 3);
            stream.Close();

            try
            {
                // Only the response is guarded; failures opening the file or writing the body
                // reach the caller.
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                StreamReader responseReader = new StreamReader(response.GetResponseStream());
                responseReader.Close();
            }
            catch (Exception)
            { }
        }
    }
}
