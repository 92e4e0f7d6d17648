using System;

namespace MIDEVIO.Core.API.Infrastructure
{
    /// <summary>
    /// API方法抛出的业务异常：Code 作为响应的结果代码，Message 作为响应的消息
    /// </summary>
    public class ApiException : Exception
    {
        /// <summary>
        /// 结果代码
        /// </summary>
        public string Code { get; private set; }

        /// <summary>
        /// An empty code is reported by ApiService.Process as ERROR_UNCATCHEDEXCEPTION.
        /// </summary>
        public ApiException(string code, string message)
            : base(message)
        {
            Code = code;
        }
    }
}
