using System.Net.Http.Headers;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace rentaLix.ServiceConfiguration
{
    /// <summary>
    /// Sends each call to Constants.BaseUrl + action and reads the {ErrorCode, ErrorMessage, Data}
    /// envelope. A failed call (no connection, an HTTP error, a body that is not the envelope)
    /// comes back as ErrorCode -1 with the reason as ErrorMessage, never as an exception.
    /// </summary>
    public class WebService : IWebService
    {
        static readonly HttpClient client = new HttpClient();
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings { DateParseHandling = DateParseHandling.None, FloatParseHandling = FloatParseHandling.Decimal };

        public Task<WebServiceResult<T>> PostAsync<T>(string action, string objectdata)
        {
            return SendAsync<T>(HttpMethod.Post, action, objectdata);
        }

        public Task<WebServiceResult<T>> GetAsync<T>(string action, string objectdata)
        {
            return SendAsync<T>(HttpMethod.Get, action, objectdata);
        }

        async Task<WebServiceResult<T>> SendAsync<T>(HttpMethod method, string action, string objectdata)
        {
            try
            {
                using var request = new HttpRequestMessage(method, Constants.BaseUrl + action);
                if (method == HttpMethod.Post && !string.IsNullOrEmpty(objectdata))
                    request.Content = new StringContent(objectdata, Encoding.UTF8, "application/json");
                string token = Preferences.Get("access_token", string.Empty);
                if (!string.IsNullOrEmpty(token))
                    request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);

                using var response = await client.SendAsync(request);
                // Over a phone's network the answer never comes back inside the call that asked for
                // it; from this machine's own server it can, so the rest goes on as the phone's does.
                await Task.Yield();
                response.EnsureSuccessStatusCode();
                // Data is read on its own so that a failure's null Data keeps its ErrorCode even
                // where T is a value type.
                var envelope = JsonConvert.DeserializeObject<WebServiceResult<JToken>>(await response.Content.ReadAsStringAsync(), settings);
                if (envelope == null)
                    return new WebServiceResult<T> { ErrorCode = -1, ErrorMessage = "Empty response" };
                var result = new WebServiceResult<T> { ErrorCode = envelope.ErrorCode, ErrorMessage = envelope.ErrorMessage };
                if (envelope.Data != null && envelope.Data.Type != JTokenType.Null)
                    result.Data = envelope.Data.ToObject<T>();
                return result;
            }
            catch (Exception ex)
            {
                return new WebServiceResult<T> { ErrorCode = -1, ErrorMessage = ex.Message };
            }
        }
    }
}
