/*
 * Marks a method for ApiMapCollection.Register, which uses ApiKey, or the method name when ApiKey
 * is null, lower-cased, as the lookup key.
 */
using System;

namespace MIDEVIO.Core.API.Infrastructure
{
    /// <summary>
    /// API方法标识属性
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public class ApiMethodAttribute : Attribute
    {
        /// <summary>
        /// API方法调用统一KEY
        /// </summary>
        public string ApiKey { get; private set; }
        
        public ApiMethodAttribute(string apikey)
        {
            ApiKey = apikey;
        }

        /// <summary>
        /// Leaves ApiKey null, so the method is registered under its own name.
        /// </summary>
        public ApiMethodAttribute()
            : this(null)
        {
        }
    }
}
