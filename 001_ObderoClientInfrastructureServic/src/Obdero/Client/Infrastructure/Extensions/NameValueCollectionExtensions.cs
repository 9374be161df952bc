/*
 * Builds URL query strings from a NameValueCollection and adds typed values to one as strings.
 * ToQueryString writes key=value pairs joined by '&', one pair per value, so a key with values 1
 * and 2 gives "k=1&k=2". Values are URL-encoded and keys are written as they are. The Add helpers
 * convert values with ToString and ignore inputs with nothing to send, so callers can pass
 * optional parameters without checking them first.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text;
using System.Web;

namespace Obdero.Client.Infrastructure.Extensions
{
    public static class NameValueCollectionExtensions
    {
        public static string ToQueryString(this NameValueCollection queryParameters)
        {
            var countQueryParameters = queryParameters.Count;
            if (countQueryParameters == 0)
            {
                return "";
            }

            var sb = new StringBuilder();
            var keys = queryParameters.AllKeys;
            for (var i = 0; i < countQueryParameters; i++)
            {
                var key = keys[i];
                
                var values = queryParameters.GetValues(key);
                if (values == null)
                {
                    continue;
                }
                
                foreach (var value in values)
                {
                    // A null or empty key writes only the encoded value, so "x y" becomes "x+y"
                    // with no "=".
                    if (!string.IsNullOrEmpty(key))
                    {
                        sb.Append(key).Append('=');
                    }
                    sb.Append(HttpUtility.UrlEncode(value)).Append('&');
                }
            }

            if (sb.Length == 0)
            {
                return "";
            }

            // Drops the trailing '&' left by the loop.
            return sb.ToString(0, sb.Length - 1);
        }

        public static void AddRange<TValueDataType>(
            this NameValueCollection collection,
            string parameterName,
            IEnumerable<TValueDataType> values)
        {
            // Null or empty input adds nothing, so the key is absent rather than present with no
            // value.
            if (values == null || values.Any() == false)
            {
                return;
            }

            foreach (var value in values)
            {
                // Resolves to the instance method Add(string, string), which takes precedence over
                // the extension below, so there is no recursion.
                collection.Add(parameterName, value.ToString());
            }
        }

        public static void Add<TValueDataType>(
            this NameValueCollection collection,
            string                   parameterName,
            TValueDataType           value)
        {
            // A blank name or a null value, including a Nullable with no value, is ignored.
            if (string.IsNullOrWhiteSpace(parameterName) || value == null)
            {
                return;
            }

            collection.Add(parameterName, value.ToString());
        }
    }
}
