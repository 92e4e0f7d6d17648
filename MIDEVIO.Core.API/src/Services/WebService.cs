/*
 * Acts as the client side of the API. It serializes an ApiRequest to JSON, POSTs it with WebClient
 * to a given host or the default _apiHost, and deserializes the reply into the requested
 * ApiResponse type. Every Post and PostAsync overload funnels into PostAsyncCore. The synchronous
 * ones block on the task's Result, and the token-less ones pass CancellationToken.None. Network,
 * parsing and cancellation failures come back as Error responses rather than exceptions, so
 * callers check Status and Code. AnalyzeResponseEncoding picks the text encoding for the reply
 * bytes.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using MIDEVIO.Core.API.Infrastructure;
using System.Net;
using Newtonsoft.Json;
using System.Text.RegularExpressions;
using System.Threading;

namespace MIDEVIO.Core.API.Services
{
    /// <summary>
    /// WEB调用服务
    /// </summary>
    public sealed class WebService
    {
        private const string H_USERAGENT = "User-Agent";
        private const string H_REFERER = "Referer";
        /// <summary>
        /// Also read from the reply headers and matched against http-equiv in HTML meta tags.
        /// </summary>
        private const string H_CONTENTTYPE = "Content-Type";

        /// <summary>
        /// 是否对Json进行加密
        /// </summary>
        public bool CryptoJson { get; set; }
        
        /// <summary>
        /// 实施呼叫的API地址
        /// </summary>
        private static string _apiHost="http://api.service.example/api";

        /// <summary>
        /// 提交给后台
        /// </summary>
        public ApiResponse Post(ApiRequest request, string apihost=null)
        {
            return Post<ApiRequest, ApiResponse>(request, apihost);
        }

        /// <summary>
        /// 提交到服务器
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        public TResponse Post<TRequest,TResponse>(TRequest request, string apihost = null)
            where TRequest:ApiRequest
            where TResponse : ApiResponse
        {
            // Blocks the calling thread until the background task ends. PostAsyncCore catches
            // exceptions, so Result normally yields a response.
            return PostAsync<TRequest, TResponse>(request, apihost).Result;
        }

        /// <summary>
        /// 异步提交给后台
        /// </summary>
        public Task<ApiResponse> PostAsync(ApiRequest request,CancellationToken token, string apihost=null)
        {
            return PostAsync<ApiRequest, ApiResponse>(request, token, apihost);
        }

        /// <summary>
        /// 异步提交给后台
        /// </summary>
        public Task<TResponse> PostAsync<TRequest,TResponse>(TRequest request, CancellationToken token, string apihost = null)
            where TRequest : ApiRequest
            where TResponse : ApiResponse
        {
            // The synchronous WebClient call runs on a thread-pool task. PostAsyncCore checks the
            // token before the upload and aborts a running upload when it is cancelled, so a
            // cancelled call returns the Error reply with ERROR_TASK_CANCELLED.
            return Task.Factory.StartNew<TResponse>(() =>
                {
                    return PostAsyncCore<TRequest, TResponse>(request, token, apihost);
                }
            );
        }
        

        /// <summary>
        /// 异步提交给后台
        /// </summary>
        public Task<ApiResponse> PostAsync(ApiRequest request, string apihost = null)
        {
            return PostAsync<ApiRequest, ApiResponse>(request, apihost);
        }

        /// <summary>
        /// 异步提交给后台
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        public Task<TResponse> PostAsync<TRequest,TResponse>(TRequest request, string apihost = null)
            where TRequest : ApiRequest
            where TResponse : ApiResponse
        {
            // With CancellationToken.None the call cannot be cancelled, so only network or parsing
            // failures produce Error replies.
            return PostAsync<TRequest,TResponse>(request, CancellationToken.None, apihost);
        }

        /// <summary>
        /// 提供给后台
        /// </summary>
        /// <typeparam name="TResponse"></typeparam>
        private TResponse PostAsyncCore<TRequest, TResponse>(TRequest request, CancellationToken token, string apihost = null)
            where TRequest : ApiRequest
            where TResponse : ApiResponse
        {
            // Each call creates its own WebClient. The token registration hooks CancelAsync to
            // that client and is disposed together with it when the call returns.
            using (WebClient client = new WebClient())
            using (token.Register(client.CancelAsync))
            {
                
                // The body is sent as UTF-8 JSON, and no-cache asks intermediaries not to answer
                // from a stored reply.
                client.Headers.Set("Cache-Control", "no-cache");
                client.Headers.Set(H_CONTENTTYPE, "application/json; charset=utf-8");

                TResponse response = default(TResponse);
                try
                {
                    // A token already cancelled skips the network call and goes to the
                    // cancellation handler.
                    token.ThrowIfCancellationRequested();
                    // The request uses default Json.NET settings, while the reply is read with
                    // ApiService.SerializerSettings.
                    string json = JsonConvert.SerializeObject(request);
                    byte[] data = Encoding.UTF8.GetBytes(json);
                    
                    // apihost falls back to _apiHost only when null; an empty string is passed on
                    // as it is.
                    data = client.UploadData(apihost ?? _apiHost, data);
                    // A charset named in the reply headers or HTML meta tags decides the decoding,
                    // and UTF-8 is used when neither names one.
                    json = (AnalyzeResponseEncoding(client, data) ?? Encoding.UTF8).GetString(data);
                    response = JsonConvert.DeserializeObject<TResponse>(json, ApiService.SerializerSettings);
                }
                catch (Exception ex) when (ex is OperationCanceledException || token.IsCancellationRequested)
                {
                    // The filter sends any exception here once the token is cancelled, including a
                    // WebException from an aborted upload, so the code is ERROR_TASK_CANCELLED.
                    response = Activator.CreateInstance<TResponse>();
                    response.Status = ApiResponse.ExecuteStatus.Error;
                    response.Message = ex.Message;
                    // ApiResponse<T> keeps the request in base.Content, so Content returns the
                    // request rather than a T.
                    response.Content = request;
                    response.Code = ApiService.ERROR_TASK_CANCELLED;
                }
                catch (Exception ex)
                {
                    // Every other failure lands here, including HTTP error statuses, invalid JSON,
                    // or an unknown charset name rejected by Encoding.GetEncoding.
                    response = Activator.CreateInstance<TResponse>();
                    response.Status = ApiResponse.ExecuteStatus.Error;
                    response.Message = ex.Message;
                    response.Content = request;
                    response.Code = ApiService.ERROR_UNCATCHEDEXCEPTION;
                }
                
                return response;
            }

        }

        /// <summary>
        /// 分析响应的编码格式
        /// </summary>
        private Encoding AnalyzeResponseEncoding(WebClient client, byte[] data)
        {
            // Returns null when no charset is found, leaving the caller to choose UTF-8.
            Encoding result = null;
            // Example: "application/json; charset=utf-8" splits into "application/json" and "
            // charset=utf-8". The second part trims and splits on '=' into charset and utf-8,
            // which gives UTF-8.
            string[] headcontenttype = (client.ResponseHeaders[H_CONTENTTYPE] ?? string.Empty).Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string keypair in headcontenttype)
            {
                string[] keypairs = keypair.Trim().Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                if (keypairs.Length == 2)
                {
                    // Only the exact lower-case key charset is matched.
                    if (keypairs[0].Trim() == "charset")
                    {
                        result = Encoding.GetEncoding(keypairs[1].Trim());
                        break;
                    }
                }
            }
            if (result == null)
            {
                // For HTML bodies, the bytes are decoded with Encoding.Default only to search for
                // meta tags.
                string downloadText = Encoding.Default.GetString(data);
                // Group 1 captures each meta tag's attribute text, which is then read as
                // name="value" or name='value' pairs.
                Regex metaregex = new Regex(@"<meta([^>]*)>");
                MatchCollection metamatchs = metaregex.Matches(downloadText);
                Regex doublequoteregex = new Regex(@"([^ =]+)=""([^""]+)""");
                Regex singlequoteregex = new Regex(@"([^ =]+)='([^']+)'");
                foreach (Match metamatch in metamatchs)
                {
                    string content = metamatch.Groups[1].Value.Trim();
                    MatchCollection doublequotematchs = doublequoteregex.Matches(content);
                    string keyvalue = string.Empty;
                    string charset = string.Empty;
                    foreach (Match match in doublequotematchs)
                    {
                        // A later pair with the same name overwrites an earlier one, and
                        // single-quoted pairs are read after double-quoted ones.
                        if (match.Groups[1].Value.Equals("http-equiv", StringComparison.CurrentCultureIgnoreCase))
                        {
                            keyvalue = match.Groups[2].Value.Trim();
                        }
                        else if (match.Groups[1].Value.Equals("content", StringComparison.CurrentCultureIgnoreCase))
                        {
                            charset = match.Groups[2].Value.Trim();
                        }
                    }
                    MatchCollection singlequotematchs = singlequoteregex.Matches(content);
                    foreach (Match match in singlequotematchs)
                    {
                        if (match.Groups[1].Value.Equals("http-equiv", StringComparison.CurrentCultureIgnoreCase))
                        {
                            keyvalue = match.Groups[2].Value.Trim();
                        }
                        else if (match.Groups[1].Value.Equals("content", StringComparison.CurrentCultureIgnoreCase))
                        {
                            charset = match.Groups[2].Value.Trim();
                        }
                    }
                    // Only the http-equiv="Content-Type" form counts; for example,
                    // content="text/html; charset=gb2312" yields gb2312. A tag written as <meta
                    // charset="..."> has no http-equiv and is skipped.
                    if (keyvalue.Equals(H_CONTENTTYPE, StringComparison.CurrentCultureIgnoreCase))
                    {
                        string[] charsets = charset.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string chs in charsets)
                        {
                            string[] charslice = chs.Trim().Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                            if (charslice.Length == 2)
                            {
                                if (charslice[0].Trim().Equals("charset"))
                                {
                                    result = Encoding.GetEncoding(charslice[1].Trim());
                                    break;
                                }
                            }
                        }
                    }
                    // The first meta tag that names a charset ends the scan.
                    if (result != null)
                    {
                        break;
                    }
                }
            }
            return result;
        }
    }
}
