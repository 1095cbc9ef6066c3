using System;
using System.Net.Http;

namespace BCPrint
{
    public static class InternetTime
    {
        /// <summary>
        /// Return a DateTimeOffset object representing the current date and time reported by a web server, or null if there is no connectivity.
        /// </summary>
        public static DateTimeOffset? GetCurrentTime()
        {
            // Any failure below, including no network or a timeout, returns null rather than
            // throwing.
            using (var client = new HttpClient())
            {
                try
                {
                    // Get only headers for Response Content. This will be a small amount of data compared to full content.
                    var response = client.GetAsync(Common.CommonTools.GetRegistrySetting("TimeServer", @"https://google.com"), HttpCompletionOption.ResponseHeadersRead).Result;
                    // Date is also null when the server sends no Date header.
                    return response.Headers.Date;
                }
                catch
                {
                    return null;
                }
            }
        }
    }
}
