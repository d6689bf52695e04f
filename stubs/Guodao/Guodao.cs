// Stand-in for Guodao, the maker's utility library, which no registry serves.
// It holds only the members that migrate_common calls, doing their work for real.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;

namespace Guodao
{
    public static class StringExtension
    {
        public static bool IsEmpty(this string s)
        {
            return string.IsNullOrEmpty(s);
        }

        public static bool IsNotEmpty(this string s)
        {
            return !string.IsNullOrEmpty(s);
        }
    }

    public static class SequenceExtension
    {
        public static IEnumerable<TResult> Map<T, TResult>(this IEnumerable<T> source, Func<T, TResult> func)
        {
            return source.Select(func);
        }

        public static IEnumerable<T> Filter<T>(this IEnumerable<T> source, Func<T, bool> predicate)
        {
            return source.Where(predicate);
        }

        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
            {
                action(item);
            }
        }

        public static string Join<T>(this IEnumerable<T> source, string separator)
        {
            return string.Join(separator, source);
        }

        /// <summary>
        /// Distinct strings, in the order of their first appearance.
        /// </summary>
        public static List<string> ToUniqStringList(this IEnumerable<string> source)
        {
            return source.ToUniqStringList(false);
        }

        public static List<string> ToUniqStringList(this IEnumerable<string> source, bool ignoreCase)
        {
            return source.Distinct(ignoreCase ? StringComparer.OrdinalIgnoreCase : StringComparer.Ordinal).ToList();
        }
    }
}

namespace Guodao.IO
{
    public static class File
    {
        /// <summary>
        /// Creates the folder that the file goes into.
        /// </summary>
        public static void CreateFileDirectory(string filePath)
        {
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(filePath));
        }
    }
}

namespace Guodao.Net
{
    public static class RESTful
    {
        public static string PostJson(string url, string json)
        {
            return send(url, "POST", json);
        }

        public static string PutJson(string url, string json)
        {
            return send(url, "PUT", json);
        }

        public static string Get(string url)
        {
            using (var client = new WebClient { Encoding = Encoding.UTF8 })
            {
                return client.DownloadString(url);
            }
        }

        private static string send(string url, string method, string json)
        {
            using (var client = new WebClient { Encoding = Encoding.UTF8 })
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/json; charset=utf-8";
                return client.UploadString(url, method, json);
            }
        }
    }
}
