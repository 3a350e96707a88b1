/*
 * Result envelope for web calls: an error code and message, plus Data in the generic form.
 */
namespace rentaLix.ServiceConfiguration
{
    public class WebServiceResult : IWebServiceResult
    {
        public int ErrorCode { get; set; }
        public string ErrorMessage { get; set; }
        /// <summary>
        /// Success means ErrorCode is exactly 0; 404 or -1 both give false.
        /// </summary>
        public bool IsSuccess => ErrorCode == 0;
    }

    public class WebServiceResult<TData> : WebServiceResult, IWebServiceResult<TData>
    {
        public TData? Data { get; set; }
    }
}
