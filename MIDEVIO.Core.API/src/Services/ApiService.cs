/*
 * Routes an incoming ApiRequest to a method found by reflection and turns failures into Error
 * replies carrying one of the code constants. ApiMapCollection.Register must first run on each
 * assembly that holds ApiBaseMethod subclasses. It fills the static ApiMaps with lower-cased keys
 * mapped to MethodInfo, and Process lower-cases request.Method to look them up. Process converts
 * the request to the target parameter type through a JSON round trip, creates an instance for
 * non-static methods, invokes the method and unwraps reflection exceptions. SerializerSettings is
 * shared with WebService for reading replies.
 */
using System;
using System.Collections.Generic;
using MIDEVIO.Core.API.Infrastructure;
using Newtonsoft.Json;
using System.Reflection;

namespace MIDEVIO.Core.API.Services
{
    /// <summary>
    /// 命令代理服务
    /// </summary>
    public sealed class ApiService
    {
        #region 常规错误代码

        /// <summary>
        /// 执行成功
        /// </summary>
        public const string SUCCESS = "SUCCESS";

        /// <summary>
        /// 方法未实现
        /// </summary>
        public const string ERROR_METHOD_NOTIMPL = "ERROR_METHOD_NOTIMPL";

        /// <summary>
        /// 未明确的方法调用
        /// </summary>
        public const string ERROR_METHOD_EMPTY = "ERROR_METHOD_EMPTY";

        /// <summary>
        /// 请求对象为空引用
        /// </summary>
        public const string ERROR_REQUEST_NULL = "ERROR_REQUEST_NULL";

        /// <summary>
        /// 发生了未捕获的异常
        /// </summary>
        public const string ERROR_UNCATCHEDEXCEPTION = "ERROR_UNCATCHEDEXCEPTION";

        /// <summary>
        /// 任务被取消
        /// </summary>
        public const string ERROR_TASK_CANCELLED="ERROR_TASK_CANCELLED";

        #endregion

        /// <summary>
        /// 映射表
        /// </summary>
        public static ApiMapCollection ApiMaps { get; private set; }

        /// <summary>
        /// 序列化/反序列化设置
        /// </summary>
        public static JsonSerializerSettings SerializerSettings { get; private set; }

        /// <summary>
        /// 静态初始化
        /// </summary>
        static ApiService()
        {
            // ApiMaps is a plain Dictionary shared for the process lifetime, so Register calls
            // should finish before requests from other threads are processed.
            ApiMaps = new ApiMapCollection();

            // Dates are written and read with the pattern yyyy-MM-dd HH:mm:ss, which has no
            // time-zone part. The conversion inside Process does not pass these settings.
            SerializerSettings = new JsonSerializerSettings()
            {
                Converters = new List<JsonConverter>()
                {
                    new Newtonsoft.Json.Converters.IsoDateTimeConverter(){DateTimeFormat="yyyy-MM-dd HH:mm:ss"}
                }
            };
        }

        /// <summary>
        /// 处理与响应请求
        /// </summary>
        public static ApiResponse Process(ApiRequest request)
        {
            if (request == null)
            {
                // ProcessException stores the request it receives, so this reply has Content null.
                return ProcessException(request, ERROR_REQUEST_NULL, "请求对象为空引用");
            }
            if (string.IsNullOrEmpty(request.Method))
            {
                return ProcessException(request, ERROR_METHOD_EMPTY, "未明确的方法调用");
            }

            // Register lower-cases keys too, so "Login" and "login" reach the same method.
            string method = request.Method.ToLower();
            ApiMapEntity apimap = null;
            if (ApiMaps.ContainsKey(method))
            {
                apimap = ApiMaps[method];
            }

            ApiResponse result = null;
            // An unknown key, or an entry without a MethodInfo, falls through to
            // ERROR_METHOD_NOTIMPL below.
            if (apimap != null && apimap.Method != null)
            {
                try
                {
                    // For entries added by Register, exactly one parameter exists, so index 0 is
                    // valid.
                    Type parametertype = apimap.Method.GetParameters()[0].ParameterType;
                    object parameter = request;

                    // A method taking a subclass such as ApiRequest<T> receives a copy
                    // deserialized into that type. A method taking plain ApiRequest receives the
                    // original object.
                    if (parametertype != typeof(ApiRequest))
                    {
                        parameter = JsonConvert.DeserializeObject(JsonConvert.SerializeObject(request), parametertype);
                    }

                    try
                    {
                        object owner = null;
                        if (!apimap.Method.IsStatic)
                        {
                            // Each call to an instance method gets a new object of the declaring
                            // type, which needs a public parameterless constructor.
                            owner = Activator.CreateInstance(apimap.Method.DeclaringType);
                        }
                        // If the method returns null, Process returns null.
                        result = apimap.Method.Invoke(owner, new object[] { parameter }) as ApiResponse;
                    }
                    catch (TargetInvocationException innerex)//处理内部异常
                    {
                        // Rethrowing the inner exception lets the handler below see the method's
                        // own exception, such as an ApiException, instead of the reflection
                        // wrapper.
                        throw innerex.InnerException != null ? innerex.InnerException : innerex;
                    }
                }
                catch (Exception ex)
                {
                    // An ApiException is recognised either directly or one level down through
                    // InnerException.
                    ApiException apiex = ex as ApiException;
                    if (apiex == null && ex.InnerException != null)
                    {
                        apiex = ex.InnerException as ApiException;
                    }
                    if (apiex != null)
                    {
                        // The error reply is an instance of the method's declared return type, so
                        // callers get the subclass they expect. Content is set to the original
                        // request.
                        result = Activator.CreateInstance(apimap.Method.ReturnType) as ApiResponse;
                        // An empty ApiException.Code falls back to ERROR_UNCATCHEDEXCEPTION.
                        result.Code = string.IsNullOrEmpty(apiex.Code) ? ERROR_UNCATCHEDEXCEPTION : apiex.Code;
                        result.Message = apiex.Message;
                        result.Status = ApiResponse.ExecuteStatus.Error;
                        result.Content = request;
                    }
                    else
                    {
                        result = Activator.CreateInstance(apimap.Method.ReturnType) as ApiResponse;
                        result.Code = ERROR_UNCATCHEDEXCEPTION;
                        result.Message = ex.Message;
                        result.Status = ApiResponse.ExecuteStatus.Error;
                        result.Content = request;
                    }
                }
            }
            else
            {
                // The message keeps request.Method in its original casing.
                result = ProcessException(request, ERROR_METHOD_NOTIMPL, String.Format("未实现此API: {0}", request.Method));
            }

            return result;
        }

        /// <summary>
        /// Builds a plain ApiResponse because no target method, and so no return type, has been
        /// resolved.
        /// </summary>
        private static ApiResponse ProcessException(ApiRequest request, string code, string message)
        {
            ApiResponse response = new ApiResponse()
            {
                Code = code,
                Status = ApiResponse.ExecuteStatus.Error,
                Message = message,
                Content = request
            };
            return response;
        }
    }

    /// <summary>
    /// 命令映射集合
    /// </summary>
    public class ApiMapCollection : Dictionary<string, ApiMapEntity>
    {
        /// <summary>
        /// Every type in the assembly is scanned; a null assembly is ignored.
        /// </summary>
        public void Register(Assembly assembly)
        {
            if (assembly == null)
            {
                return;
            }

            Type sourcetype = typeof(ApiRequest);
            Type returntype = typeof(ApiResponse);
            Type methodtype = typeof(ApiBaseMethod);
            foreach (Type type in assembly.GetTypes())
            {
                if (!type.IsAbstract && type.IsClass && type.IsSubclassOf(methodtype))
                {
                    // Only public methods are candidates, whether static or instance.
                    foreach (MethodInfo method in type.GetMethods(BindingFlags.Static | BindingFlags.Instance | BindingFlags.Public))
                    {
                        //判断参数和返回值
                        ParameterInfo[] parameters = method.GetParameters();
                        // A candidate needs exactly one parameter of type ApiRequest or a
                        // subclass, and a return type of ApiResponse or a subclass. Any other
                        // method is skipped silently, even when it carries the attribute.
                        if (parameters.Length != 1)
                        {
                            continue;
                        }
                        if (parameters[0].ParameterType != sourcetype && !parameters[0].ParameterType.IsSubclassOf(sourcetype))
                        {
                            continue;
                        }
                        if (method.ReturnType != returntype && !method.ReturnType.IsSubclassOf(returntype))
                        {
                            continue;
                        }

                        // When two methods resolve to the same key, the later one in scan order
                        // overwrites the entry's Method, so the last registration wins.
                        // Re-registering the same assembly only rewrites existing entries.
                        foreach (ApiMethodAttribute methodanno in method.GetCustomAttributes(typeof(ApiMethodAttribute), false))
                        {
                            // Example: [ApiMethod] on a method named Login gives the key "login",
                            // while [ApiMethod("User.Get")] gives "user.get".
                            string apikey = (methodanno.ApiKey ?? method.Name).ToLower();
                            ApiMapEntity entity = null;
                            if (ContainsKey(apikey))
                            {
                                entity = this[apikey];
                            }
                            else
                            {
                                entity = new ApiMapEntity();
                                Add(apikey, entity);
                            }
                            entity.ApiKey = apikey;
                            entity.Method = method;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 命令映射
    /// </summary>
    public class ApiMapEntity
    {
        public string ApiKey { get; set; }

        /// <summary>
        /// This is the method Process invokes; a null value makes Process reply with
        /// ERROR_METHOD_NOTIMPL.
        /// </summary>
        public MethodInfo Method { get; set; }
    }
}
