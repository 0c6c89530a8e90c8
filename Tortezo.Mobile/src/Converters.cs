/*
 * Four IConverter implementations turn a JToken into a value: a nullable color from hex text, a
 * plain ToObject conversion to the requested type, a Property list, or a string list.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Tortezo.Mobile.Components;
using System.Collections.Generic;

namespace Tortezo.Mobile
{
	public class ColorConverter : IConverter
	{
		public object ConvertJToken(Type type, JToken token)
		{
			Xamarin.Forms.Color? color;
			color = null;
			var str = token.ToString();
			if (!string.IsNullOrWhiteSpace(str))
				try
				{
					color = Xamarin.Forms.Color.FromHex(str);
				}
				catch (Exception)
				{
				}
			// Blank text, or text that makes FromHex throw, leaves color null, so the caller gets
			// null rather than an exception.
			return color;
		}
	}

	public class DefaultConverter : IConverter
	{
		public object ConvertJToken(Type type, JToken token)
		{
			return token.ToObject(type);
		}
	}

	public class ObjectConverter : IConverter
	{
		public object ConvertJToken(Type type, JToken token)
		{
			string str = token.ToString();
			if (!string.IsNullOrEmpty(str))
			{
				// Empty token text yields null; otherwise the text is parsed as a Property list
				// through PropertiesJsonConverter.
				return JsonConvert.DeserializeObject<List<Property>>(str, new PropertiesJsonConverter());
			}
			return null;
		}
	}

	public class StringListConverter : IConverter
	{
		public object ConvertJToken(Type type, JToken token)
		{
			return JsonConvert.DeserializeObject<List<string>>(token.ToString());
		}
	}
}
