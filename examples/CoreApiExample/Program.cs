// Example of the Core API part. It plays the API server itself: its own handler classes are
// registered with ApiService and served through ApiService.Process by an HttpListener on a
// 127.0.0.1 port. It then posts one request, built from its arguments, with WebService and
// prints the reply.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using MIDEVIO.Core.API.Infrastructure;
using MIDEVIO.Core.API.Services;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CoreApiExample
{
    /// <summary>
    /// Plain handler: answers with the content it was sent.
    /// </summary>
    public class EchoMethod : ApiBaseMethod
    {
        /// <summary>
        /// Register in Main is given this assembly; the attribute's name is what a request's Method
        /// must carry to reach this handler.
        /// </summary>
        [ApiMethod("echo")]
        public ApiResponse Echo(ApiRequest request)
        {
            // Content goes back unchanged, so whatever Main parsed from its second argument is
            // printed back after the JSON round trip.
            return new ApiResponse() { Code = ApiService.SUCCESS, Status = ApiResponse.ExecuteStatus.Success, Content = request.Content };
        }
    }

    public class GreetContent : ApiContent
    {
        /// <summary>
        /// Filled from the request's JSON: {"Name":"Li"} makes greet answer "Hello, Li".
        /// </summary>
        public string Name { get; set; }
    }

    public class GreetReply : ApiContent
    {
        public string Greeting { get; set; }
    }

    /// <summary>
    /// Typed handler: needs a Name, and throws an ApiException without one.
    /// </summary>
    public class GreetMethod : ApiBaseMethod
    {
        public const string ERROR_NAME_EMPTY = "ERROR_NAME_EMPTY";

        [ApiMethod("greet")]
        public ApiResponse<GreetReply> Greet(ApiRequest<GreetContent> request)
        {
            // as yields null for content of another type, which the check below treats like a
            // missing Name.
            GreetContent content = request.Content as GreetContent;
            if (content == null || string.IsNullOrEmpty(content.Name))
            {
                // Process turns this into an Error reply with ERROR_NAME_EMPTY as Code and this
                // text as Message, as ApiServiceTests shows for its coded handler.
                throw new ApiException(ERROR_NAME_EMPTY, "Name is empty");
            }
            return new ApiResponse<GreetReply>()
            {
                Code = ApiService.SUCCESS,
                Status = ApiResponse.ExecuteStatus.Success,
                Content = new GreetReply() { Greeting = "Hello, " + content.Name }
            };
        }
    }

    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("usage: CoreApiExample.exe METHOD CONTENT [HOSTURL]");
                Console.WriteLine("  METHOD: echo or greet; CONTENT: JSON or plain text, e.g. {\"Name\":\"Li\"}");
                return 1;
            }
            // Must run before the server thread answers anything, or Process would reply
            // ERROR_METHOD_NOTIMPL for echo and greet.
            ApiService.ApiMaps.Register(typeof(Program).Assembly);

            HttpListener listener = new HttpListener();
            // HttpListener prefixes need the trailing slash; the same URL is the default target of
            // the post below.
            string localHost = string.Format("http://127.0.0.1:{0}/api/", FreePort());
            listener.Prefixes.Add(localHost);
            listener.Start();
            // A background thread, so the blocked GetContext call cannot keep the process alive
            // once Main returns.
            new Thread(() => Serve(listener)) { IsBackground = true }.Start();

            object content = args[1];
            try
            {
                // JSON text becomes a JToken and travels as structured JSON: {"Name":"Li"} goes as
                // an object greet can read, while hello fails to parse and stays a string.
                content = JToken.Parse(args[1]);
            }
            catch (JsonReaderException)
            {
                // Not JSON: sent as plain text.
            }
            ApiRequest request = new ApiRequest() { Method = args[0], Timestamp = DateTime.Now, Content = content };
            // With a third argument the request goes to that server instead; the local listener is
            // started either way.
            ApiResponse response = new WebService().Post(request, args.Length > 2 ? args[2] : localHost);

            Console.WriteLine("Status: {0}", response.Status);
            Console.WriteLine("Code: {0}", response.Code);
            Console.WriteLine("Message: {0}", response.Message);
            Console.WriteLine("Content: {0}", JsonConvert.SerializeObject(response.Content));
            // Stopping the listener ends the loop in Serve.
            listener.Stop();
            return 0;
        }

        /// <summary>
        /// Port 0 asks the OS for an unused port; the probe is stopped again so HttpListener can
        /// bind it.
        /// </summary>
        private static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>
        /// Answers each posted request through ApiService.Process until the listener stops.
        /// </summary>
        private static void Serve(HttpListener listener)
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    // Blocks until a request arrives; once Main stops the listener it throws
                    // HttpListenerException, ending the thread.
                    context = listener.GetContext();
                }
                catch (HttpListenerException)
                {
                    return;
                }
                string body;
                using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    body = reader.ReadToEnd();
                }
                // The same SerializerSettings read the request and write the reply. An empty body
                // gives a null request, which Process answers with an ERROR_REQUEST_NULL reply, as
                // ApiServiceTests checks.
                ApiRequest request = JsonConvert.DeserializeObject<ApiRequest>(body, ApiService.SerializerSettings);
                byte[] reply = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(ApiService.Process(request), ApiService.SerializerSettings));
                context.Response.ContentType = "application/json; charset=utf-8";
                context.Response.OutputStream.Write(reply, 0, reply.Length);
                // Close sends the reply and ends this exchange; the loop then waits for the next
                // request.
                context.Response.Close();
            }
        }
    }
}
