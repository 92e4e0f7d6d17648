/*
 * Defines the request envelope that clients send and ApiService dispatches, plus a generic variant
 * whose Content carries a typed ApiContent. In ApiRequest<T>, Content is backed by two stores, a T
 * field and the base object property. The setter leaves at most one of them non-null, so the
 * getter can prefer the typed value.
 */
using System;

namespace MIDEVIO.Core.API.Infrastructure
{
    /// <summary>
    /// API请求模型：提供业务数据并表明客户端的身份
    /// ​Key          ：基于约定的算法计算创建，⽽这个algorithm是保密的。通过这个Key可以唯⼀确定⼀个应⽤，阿⾥巴巴称为appkey
    /// ​Method       ：本次请求的业务名称，例如：login
    /// ​Timestamp    ：Api调⽤者所在系统的当前时间
    /// ​ApiVersion   ：调⽤者使⽤的API版本
    /// ​ClientVersion：调⽤者的版本
    /// ​Content      ：请求的内容部分，具体用处由API方法内部解释
    /// </summary>
    public class ApiRequest
    {
        /// <summary>
        /// 账户标识
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// API方法调用统一KEY
        /// </summary>
        public string Method { get; set; }

        /// <summary>
        /// 时间截
        /// </summary>
        public DateTime Timestamp { get; set; }

        /// <summary>
        /// API运行的版本
        /// </summary>
        public string ApiVersion { get; set; }

        /// <summary>
        /// 原调者运行的版本
        /// </summary>
        public string ClientVersion { get; set; }

        /// <summary>
        /// 请求内容
        /// </summary>
        public virtual object Content { get; set; }
    }

    public class ApiRequest<T> : ApiRequest
        where T : ApiContent
    {
        /// <summary>
        /// Starts as a new T, so a fresh request reports an empty T rather than null; Activator
        /// throws if T has no public parameterless constructor.
        /// </summary>
        private T _content=Activator.CreateInstance<T>();

        /// <summary>
        /// 请求内容
        /// </summary>
        public override object Content
        {
            get
            {
                // The typed value wins; base.Content is only reached after a null or a non-T value
                // has been assigned.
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
                    // Clearing both stores makes the getter return null.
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
                        // A value of any other type is kept unconverted in base.Content, and the
                        // getter returns it unchanged.
                        _content = default(T);
                        base.Content = value;
                    }
                }
            }
        }
    }
}
