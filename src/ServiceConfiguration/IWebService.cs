/*
 * Declares async POST and GET calls that take an action and an object-data string and return typed
 * results.
 */
using Mopups.Pages;
using Newtonsoft.Json;
using fentaTo.AppResource;
using rentaLix.Helpers;

namespace rentaLix.ServiceConfiguration
{
    public interface IWebService
    {
        Task<WebServiceResult<T>> PostAsync<T>(string action, string objectdata);
        Task<WebServiceResult<T>> GetAsync<T>(string action, string objectdata);
    }
}
