/*
 * Defines the reply envelope returned by API methods, ApiService and WebService, with
 * ExecuteStatus values of -1, 0 and 1. ApiResponse<T> repeats the ApiRequest<T> scheme: a typed T
 * field and the base object property back Content, and each assignment leaves at most one of them
 * non-null.
 */
using System;

namespace MIDEVIO.Core.API.Infrastructure
{
    /// <summary>
    /// API响应模型
    /// ​Code         ：API调用返回时，内部统一错误代码
    /// ​​Message    ：提示信息如果出现错误时，传出错误细节
    /// ​Status      ：API调用返回状态，有:Error、Fail、Success
    /// ​Content     ：返回多种格式或类型的响应数据。⼦类推荐覆盖此属性，声明强类型响应对象
    /// </summary>
    public class ApiResponse
    {
        /// <summary>
        /// 响应执行状态
        /// </summary>
        public enum ExecuteStatus
        {
            /// <summary>
            /// 异常
            /// </summary>
            Error = -1,

            /// <summary>
            /// 失败
            /// </summary>
            Fail = 0,

            /// <summary>
            /// 成功
            /// </summary>
            Success = 1
        }

        /// <summary>
        /// 结果代码
        /// </summary>
        public string Code { get; set; }
        
        /// <summary>
        /// 消息
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// 执行结果
        /// </summary>
        public ExecuteStatus Status { get; set; }

        /// <summary>
        /// 响应内容
        /// </summary>
        public virtual object Content { get; set; }
    }

    /// <summary>
    /// 强类型响应
    /// </summary>
    public class ApiResponse<T> : ApiResponse
        where T : ApiContent
    {
        /// <summary>
        /// Starts as a new T, so a response created with Activator, as the error paths in
        /// ApiService and WebService do, holds an empty T until Content is assigned.
        /// </summary>
        private T _content = Activator.CreateInstance<T>();

        /// <summary>
        /// 响应内容
        /// </summary>
        public override object Content
        {
            get
            {
                // The typed value is returned first; base.Content is only read once a null or
                // non-T value has cleared it.
                if (_content == null)
                {
                    return base.Content;
                }
                else
                {
                    return _content;
                }
            }
            set
            {
                if (value == null)
                {
                    _content = default(T);
                    base.Content = null;
                }
                else
                {
                    if (value is T)
                    {
                        _content = (T)value;
                        base.Content = null;
                    }
                    else
                    {
                        // The error paths assign the original request here. That value lands in
                        // base.Content and clears the typed field, so Content then holds the
                        // request rather than a T.
                        _content = default(T);
                        base.Content = value;
                    }
                }
            }
        }
    }
}
