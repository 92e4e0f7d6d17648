namespace MIDEVIO.Core.API.Infrastructure
{
    /// <summary>
    /// Api调用基类
    /// </summary>
    public abstract class ApiBaseMethod
    {

    }
}
