// Part of the stand-ins: the HTTP listener they serve on, each request on a thread of its own, until it is disposed.
using System;
using System.Net;
using System.Threading;

namespace Stubs.Http
{
    public abstract class HttpStubHost : IDisposable
    {
        protected readonly HttpListener listener = new HttpListener();
        private Thread acceptThread;
        private volatile bool stopping;

        protected HttpStubHost(string prefix)
        {
            Prefix = prefix.EndsWith("/", StringComparison.Ordinal) ? prefix : prefix + "/";
            listener.Prefixes.Add(Prefix);
        }

        /// <summary>The address the requests are served under, ending with '/'.</summary>
        public string Prefix { get; }

        /// <summary>Starts listening; <paramref name="name"/> names the thread that takes the requests.</summary>
        protected void Listen(string name)
        {
            listener.Start();
            acceptThread = new Thread(AcceptLoop) { IsBackground = true, Name = name };
            acceptThread.Start();
        }

        public void Dispose()
        {
            if (stopping)
                return;
            stopping = true;
            listener.Close();
            acceptThread?.Join(TimeSpan.FromSeconds(5));
        }

        /// <summary>Answers one request.</summary>
        protected abstract void Serve(HttpListenerContext context);

        private void AcceptLoop()
        {
            while (!stopping)
            {
                try
                {
                    var context = listener.GetContext();
                    ThreadPool.QueueUserWorkItem(_ => Serve(context));
                }
                catch (Exception) when (stopping)
                {
                    return;
                }
                catch (HttpListenerException)
                {
                }
            }
        }
    }
}
