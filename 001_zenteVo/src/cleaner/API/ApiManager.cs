using System;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using cleaner.Constants;
using cleaner.Models;

namespace cleaner.API
{
    /// <summary>
    /// Calls the licensing service at ApiRoutes.BaseUrl (or the base address given) and reads its
    /// JSON answers into the models. A failed request or a non-success answer gives null and
    /// leaves the reason in LastError; nothing is thrown to the caller.
    /// </summary>
    public class ApiManager
    {
        private readonly HttpClient _client;

        public string? LastError { get; private set; }

        public ApiManager(string baseUrl = ApiRoutes.BaseUrl)
        {
            _client = new HttpClient { BaseAddress = new Uri(baseUrl), Timeout = TimeSpan.FromSeconds(30) };
        }

        public async Task<T?> GetAsync<T>(string path) where T : class
        {
            return await SendAsync<T>(new HttpRequestMessage(HttpMethod.Get, path));
        }

        public async Task<T?> PostAsync<T>(string path, object body) where T : class
        {
            var request = new HttpRequestMessage(HttpMethod.Post, path)
            {
                Content = new StringContent(JsonSerializer.Serialize(body), Encoding.UTF8, "application/json")
            };
            return await SendAsync<T>(request);
        }

        private async Task<T?> SendAsync<T>(HttpRequestMessage request) where T : class
        {
            LastError = null;
            try
            {
                using var response = await _client.SendAsync(request);
                string json = await response.Content.ReadAsStringAsync();
                if (!response.IsSuccessStatusCode)
                {
                    LastError = ErrorMessage(json) ?? response.ReasonPhrase;
                    return null;
                }
                return JsonSerializer.Deserialize<T>(json);
            }
            catch (Exception ex)
            {
                LastError = ex.Message;
                return null;
            }
        }

        private static string? ErrorMessage(string json)
        {
            try
            {
                return JsonSerializer.Deserialize<ApiError>(json)?.message;
            }
            catch
            {
                return null;
            }
        }
    }
}
