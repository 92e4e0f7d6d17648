/*
 * Tests ApiService.Process against the handlers of TestMethods, which the static constructor
 * registers once for the whole class. Each test builds an ApiRequest, runs it through Process and
 * checks the reply. Untyped content is converted for a generic handler, each error path gives
 * Status Error with its own Code and the request as Content, and exception messages become the
 * reply's Message.
 */
using System;
using MIDEVIO.Core.API.Infrastructure;
using MIDEVIO.Core.API.Services;
using Xunit;

namespace MIDEVIO.Tests
{
    public class NameContent : ApiContent
    {
        public string Name { get; set; }
    }

    public class TestMethods : ApiBaseMethod
    {
        /// <summary>
        /// Registered as Test.Greet but called as test.greet below, so this test also shows that
        /// method lookup ignores case.
        /// </summary>
        [ApiMethod("Test.Greet")]
        public ApiResponse<NameContent> Greet(ApiRequest<NameContent> request)
        {
            NameContent content = (NameContent)request.Content;
            return new ApiResponse<NameContent>() { Code = ApiService.SUCCESS, Status = ApiResponse.ExecuteStatus.Success, Content = new NameContent() { Name = "Hello " + content.Name } };
        }

        /// <summary>
        /// A static handler; the theory's test.coded row shows it is registered and called like the
        /// instance ones.
        /// </summary>
        [ApiMethod("test.coded")]
        public static ApiResponse Coded(ApiRequest request)
        {
            throw new ApiException("ERROR_TEST", "coded failure");
        }

        [ApiMethod("test.uncoded")]
        public ApiResponse Uncoded(ApiRequest request)
        {
            // With no code, the reply falls back to ERROR_UNCATCHEDEXCEPTION, as the theory
            // expects.
            throw new ApiException(null, "uncoded failure");
        }

        [ApiMethod("test.crash")]
        public ApiResponse Crash(ApiRequest request)
        {
            throw new InvalidOperationException("crashed");
        }
    }

    public class ApiServiceTests
    {
        static ApiServiceTests()
        {
            // Runs once before the first test of the class; the handler map is static, so this one
            // registration serves every test.
            ApiService.ApiMaps.Register(typeof(ApiServiceTests).Assembly);
        }

        [Fact]
        public void RegisteredTypedHandlerAnswersThroughProcess()
        {
            // The content arrives untyped, as it does from JSON, and reaches the handler as a T.
            ApiRequest request = new ApiRequest() { Method = "test.greet", Content = Newtonsoft.Json.Linq.JObject.Parse("{\"Name\":\"Li\"}") };

            ApiResponse response = ApiService.Process(request);

            Assert.IsType<ApiResponse<NameContent>>(response);
            Assert.Equal(ApiResponse.ExecuteStatus.Success, response.Status);
            Assert.Equal("Hello Li", ((NameContent)response.Content).Name);
        }

        [Theory]
        [InlineData(null, ApiService.ERROR_REQUEST_NULL)]
        [InlineData("", ApiService.ERROR_METHOD_EMPTY)]
        [InlineData("test.missing", ApiService.ERROR_METHOD_NOTIMPL)]
        [InlineData("test.coded", "ERROR_TEST")]
        [InlineData("test.uncoded", ApiService.ERROR_UNCATCHEDEXCEPTION)]
        [InlineData("test.crash", ApiService.ERROR_UNCATCHEDEXCEPTION)]
        public void ErrorRepliesCarryTheirCode(string method, string code)
        {
            // The null row sends no request at all, to reach ERROR_REQUEST_NULL.
            ApiRequest request = method == null ? null : new ApiRequest() { Method = method };

            ApiResponse response = ApiService.Process(request);

            Assert.Equal(ApiResponse.ExecuteStatus.Error, response.Status);
            Assert.Equal(code, response.Code);
            // Error replies carry the request itself as Content; for the null row both are null.
            Assert.Same(request, response.Content);
        }

        [Fact]
        public void HandlerExceptionMessagesReachTheReply()
        {
            Assert.Equal("coded failure", ApiService.Process(new ApiRequest() { Method = "test.coded" }).Message);
            Assert.Equal("crashed", ApiService.Process(new ApiRequest() { Method = "test.crash" }).Message);
        }
    }
}
