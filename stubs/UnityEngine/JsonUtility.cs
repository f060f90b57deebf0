// Stand-in for UnityEngine.JsonUtility: public fields, [NonSerialized] ones skipped.
using System;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
	public static class JsonUtility
	{
		/// <summary>
		/// Public properties are serialized too here, while Unity's JsonUtility writes fields only.
		/// </summary>
		static JsonSerializerOptions options = new JsonSerializerOptions
		{
			IncludeFields = true,
			TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { SkipNonSerialized } }
		};

		static void SkipNonSerialized(JsonTypeInfo info)
		{
			for(int i = info.Properties.Count - 1; i >= 0; i--)
			{
				if(info.Properties[i].AttributeProvider is FieldInfo field && field.IsDefined(typeof(NonSerializedAttribute))) info.Properties.RemoveAt(i);
			}
		}

		public static string ToJson(object obj)
		{
			return JsonSerializer.Serialize(obj, obj.GetType(), options);
		}

		public static T FromJson<T>(string json)
		{
			return JsonSerializer.Deserialize<T>(json, options);
		}
	}
}
