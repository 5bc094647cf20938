/*
 * Talks to the user API server: reads the user's details and edits one field of the user's info.
 * Each request carries the user's ID and access token in its headers; a reply that can't be had or
 * read gives null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Threading.Tasks;
using RALVEBEX.Common;

namespace RALVEBEX.Utils
{
    public static class RequestServiceManager
    {
        /// <summary>
        /// One client is shared by every request of this class rather than created per call.
        /// </summary>
        static readonly HttpClient client = new HttpClient();

        public static Task<UserDetailsResponse> SendGetUserDetailsAsync(string userId, string accessToken)
        {
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, $"{StaticConfigs.httpDN}/user/api/v1/user/details");
            return SendAsync(request, userId, accessToken);
        }

        /// <summary>
        /// The pair becomes a form-urlencoded body with one field, so ("details", "hello") is sent
        /// as details=hello; the reply is read with the same shape as the details request.
        /// </summary>
        public static Task<UserDetailsResponse> SendEditUserInfo(string userId, string accessToken, (string field, string value) info)
        {
            HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Put, $"{StaticConfigs.httpDN}/user/api/v1/user/info");
            request.Content = new FormUrlEncodedContent(new[] { new KeyValuePair<string, string>(info.field, info.value) });
            return SendAsync(request, userId, accessToken);
        }

        static async Task<UserDetailsResponse> SendAsync(HttpRequestMessage request, string userId, string accessToken)
        {
            // The login travels in the custom userId and Access-Token headers, added without
            // format checks on their values; the result of each add is not checked.
            request.Headers.TryAddWithoutValidation("userId", userId);
            request.Headers.TryAddWithoutValidation("Access-Token", accessToken);
            try
            {
                // The status code is not looked at: any body is handed to the JSON reader, so an
                // error reply that still has this JSON shape comes back as a normal object.
                using (HttpResponseMessage response = await client.SendAsync(request))
                using (Stream stream = await response.Content.ReadAsStreamAsync())
                {
                    DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(UserDetailsResponse));
                    return ser.ReadObject(stream) as UserDetailsResponse;
                }
            }
            catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException || e is SerializationException)
            {
                // Network failures, timeouts (seen as TaskCanceledException) and unreadable JSON
                // give null, so callers must check for null; any other exception propagates.
                return null;
            }
        }
    }
}
