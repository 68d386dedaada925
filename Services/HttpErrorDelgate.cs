namespace Services
{
    /// <summary>
    /// 网络请求错误
    /// </summary>
    public delegate void HttpErrorDelgate(string err);
}
