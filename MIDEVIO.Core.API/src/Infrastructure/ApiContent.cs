namespace MIDEVIO.Core.API.Infrastructure
{
    /// <summary>
    /// API请求内容基类
    /// </summary>
    public class ApiContent
    {
    }
}
