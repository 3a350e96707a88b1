namespace rentaLix.ServiceConfiguration
{
    /// <summary>
    /// Generic result that adds a typed Data payload to WebServiceResult.
    /// </summary>
    public class WebServiceResult<TData> : WebServiceResult, IWebServiceResult<TData>
    {
        public TData? Data { get; set; }
    }
}
