// Stand-in for the licence server, which can't be had here: it prints the request and refuses every key.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Networking
{
    static class LicenseServer
    {
        internal static string Answer(string url, List<KeyValuePair<string, string>> fields)
        {
            Console.WriteLine("POST " + url + " " + string.Join("&", fields.Select(field => field.Key + "=" + field.Value)));
            return "{\"success\":false,\"message\":\"That license does not exist for the provided product.\"}";
        }
    }
}
