using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace GenericApp.Code
{
    public static class Support
    {
        /// <summary>
        /// OAuth2 password grant: returns the access_token, "error" when the server refuses the
        /// user or password, and "error_connection" when the server can't be reached.
        /// </summary>
        public static async Task<string> GetToken(string url, string username, string password)
        {
            var form = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                { "grant_type", "password" },
                { "username", username },
                { "password", password }
            });
            using var client = new HttpClient();
            HttpResponseMessage response;
            try
            {
                response = await client.PostAsync(url, form);
            }
            catch (HttpRequestException)
            {
                return "error_connection";
            }
            if (!response.IsSuccessStatusCode)
                return "error";
            var token = (string)JObject.Parse(await response.Content.ReadAsStringAsync())["access_token"];
            return string.IsNullOrEmpty(token) ? "error" : token;
        }
    }
}
