using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Tortezo.Mobile {
	public static class UriExtensions {

		/// <summary>
		/// Builds a key/value map from the query string. Pairs without exactly one '=' are dropped,
		/// a repeated key throws ArgumentException from Add, and values are not URL-decoded.
		/// </summary>
		public static Dictionary<string, string> GetParameters(this Uri uri) {
			Dictionary<string, string> parameters = new Dictionary<string, string>();

			// Go through the Query and split each detail into key/values
			// e.g. ?lat=123&long=987
			var query = uri.Query;
			if (!string.IsNullOrWhiteSpace(query)) {
				// Remove the Question mark at the beginning as it causes the
				// query parameter names to have the "?" to be included in the first found parameter
				query = query.Replace("?", "");
				foreach (var current in query.Split('&')) {
					var details = current.Split('=');
					if (details.Length.Equals(2)) {
                        parameters.Add(details[0], details[1]);
                    }
				}
			}

			return parameters;
		}

		public static string GetParameter(this Uri uri, string parameterName, string defaultValue) {
			string result = defaultValue;
			var parameters = uri.GetParameters();
			if (parameters.ContainsKey(parameterName)) {
				result = parameters[parameterName];
			}

			return result;
		}

		/// <summary>
		/// The raw value is parsed as JSON, so strings must be quoted in the link. For example
		/// ?id=5 gives int 5, but ?name=abc throws instead of returning the default.
		/// </summary>
		public static T GetParameter<T>(this Uri uri, string parameterName, T defaultValue) {
			T result = defaultValue;
			var parameters = uri.GetParameters();
			if (parameters.ContainsKey(parameterName)) {
				result = JsonConvert.DeserializeObject<T>(parameters[parameterName]);
			}

			return result;
		}
	}
}
