/*
 * Tests WebService.Post and PostAsync against an HttpListener on a free loopback port that serves
 * a single exchange. The tests cover what is sent and which charset decodes the reply, the
 * header's first and a meta tag's when the header has none. They also cover what a failed
 * connection returns and that a cancelled token stops the post before any upload.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using MIDEVIO.Core.API.Infrastructure;
using MIDEVIO.Core.API.Services;
using Xunit;

namespace MIDEVIO.Tests
{
    public class WebServiceTests
    {
        /// <summary>
        /// Also used by PpmsServiceTests; the OS picks the port, then the probe releases it.
        /// </summary>
        internal static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>
        /// Answers one request with the given body bytes and Content-Type, and hands back the body
        /// it received.
        /// </summary>
        private static string PostOnce(string contentType, byte[] reply, Func<string, ApiResponse> post, out ApiResponse response)
        {
            string url = string.Format("http://127.0.0.1:{0}/api/", FreePort());
            using (HttpListener listener = new HttpListener())
            {
                listener.Prefixes.Add(url);
                listener.Start();
                // The listener answers exactly one request on a pool thread while post runs on
                // this one; Result then waits for the body it read.
                Task<string> served = Task.Run(() =>
                {
                    HttpListenerContext context = listener.GetContext();
                    string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                    context.Response.ContentType = contentType;
                    context.Response.OutputStream.Write(reply, 0, reply.Length);
                    context.Response.Close();
                    return body;
                });
                response = post(url);
                return served.Result;
            }
        }

        [Fact]
        public void PostSendsTheRequestAndReadsTheReplyInTheHeaderCharset()
        {
            Encoding gbk = Encoding.GetEncoding("gbk");
            // GBK bytes of 保存成功 would not decode as UTF-8, so an equal Message proves the header
            // charset was used; Status 1 reads as Success.
            byte[] reply = gbk.GetBytes("{\"Code\":\"SUCCESS\",\"Status\":1,\"Message\":\"保存成功\"}");
            ApiResponse response;

            string sent = PostOnce("application/json; charset=gbk", reply, url => new WebService().Post(new ApiRequest() { Method = "save", Content = "name" }, url), out response);

            Assert.Contains("\"Method\":\"save\"", sent);
            Assert.Equal(ApiResponse.ExecuteStatus.Success, response.Status);
            Assert.Equal("保存成功", response.Message);
        }

        [Fact]
        public void PostReadsTheCharsetOfAMetaTagWhenTheHeaderHasNone()
        {
            Encoding latin = Encoding.GetEncoding("iso-8859-1");
            // The header names no charset; é is one byte in ISO-8859-1, so the reply ends in café
            // only if the meta tag's charset is used.
            byte[] reply = latin.GetBytes("{\"Status\":1,\"Message\":\"<meta http-equiv='Content-Type' content='text/html; charset=iso-8859-1'>café\"}");
            ApiResponse response;

            PostOnce("application/json", reply, url => new WebService().Post(new ApiRequest() { Method = "m" }, url), out response);

            Assert.EndsWith("café", response.Message);
        }

        [Fact]
        public void PostToAClosedPortGivesTheUncaughtExceptionReply()
        {
            ApiRequest request = new ApiRequest() { Method = "m" };

            // Nothing listens on the freed port, so the connection fails and Post returns an error
            // reply holding the request instead of throwing.
            ApiResponse response = new WebService().Post(request, string.Format("http://127.0.0.1:{0}/api/", FreePort()));

            Assert.Equal(ApiResponse.ExecuteStatus.Error, response.Status);
            Assert.Equal(ApiService.ERROR_UNCATCHEDEXCEPTION, response.Code);
            Assert.Same(request, response.Content);
        }

        [Fact]
        public async Task CancelledPostAsyncGivesTheCancelledReplyWithoutUploading()
        {
            string url = string.Format("http://127.0.0.1:{0}/api/", FreePort());
            using (HttpListener listener = new HttpListener())
            {
                listener.Prefixes.Add(url);
                listener.Start();
                // The accept is pending before the post, so an upload, had one started, would
                // complete it.
                Task<HttpListenerContext> received = listener.GetContextAsync();

                // The token is already cancelled before PostAsync runs.
                ApiResponse response = await new WebService().PostAsync(new ApiRequest() { Method = "m" }, new CancellationToken(true), url);

                Assert.Equal(ApiResponse.ExecuteStatus.Error, response.Status);
                Assert.Equal(ApiService.ERROR_TASK_CANCELLED, response.Code);
                // received must not finish within 300 ms, showing no request reached the listener.
                Assert.NotSame(received, await Task.WhenAny(received, Task.Delay(300)));
            }
        }
    }
}
