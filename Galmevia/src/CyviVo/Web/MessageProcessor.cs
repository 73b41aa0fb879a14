/*
 * Opens the queue named by the IntranetBannerQueue app setting and starts a thread that waits on
 * it.
 */
using System.Messaging;
using System.Threading;
using System.Configuration;

namespace CyviVo.Web
{
    public class MessageProcessor
    {
        protected System.Messaging.MessageQueue _intranetBannerQueue;
        protected System.Threading.Thread _msgQueueThread = null;

        public MessageProcessor()
        {
            string banner_queue_path = ConfigurationManager.AppSettings["IntranetBannerQueue"];
            _intranetBannerQueue = new System.Messaging.MessageQueue(banner_queue_path);
            // MessageLoop runs on this thread, so construction returns without waiting for a
            // message.
            _msgQueueThread = new System.Threading.Thread(new ThreadStart(MessageLoop));
            _msgQueueThread.Start();
        }

        public void MessageLoop()
        {
            // Receive blocks until one message arrives; its result is discarded and the thread
            // then ends.
            _intranetBannerQueue.Receive();

        }

    }
}
