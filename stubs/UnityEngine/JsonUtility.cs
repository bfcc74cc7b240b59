// Stand-in for the Unity engine's JsonUtility (the engine is not here): JSON through Newtonsoft.Json, with Unity's
// rules: the public fields and the [SerializeField] non-public fields are written (base class first), never properties,
// static, readonly, [NonSerialized] or delegate fields; a list read from JSON replaces the one already there. A field
// holding another UnityEngine.Object is written as that object's name and read from a string naming it (see
// Host.Load: a ScriptableObject or game component type name gives the scene's shared one, any other name a blank
// placeholder so named).
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using StandInHost;

namespace UnityEngine
{
	public static class JsonUtility
	{
		private static readonly JsonSerializerSettings s_settings = new JsonSerializerSettings
		{
			ContractResolver = new FieldResolver(),
			ObjectCreationHandling = ObjectCreationHandling.Replace
		};

		public static string ToJson(object a_object, bool a_prettyPrint = false)
		{
			return JsonConvert.SerializeObject(a_object, a_prettyPrint ? Formatting.Indented : Formatting.None, s_settings);
		}

		/// <summary>
		/// No text (a file that could not be read) gives null, as nothing to read.
		/// </summary>
		public static T FromJson<T>(string a_json)
		{
			if (string.IsNullOrEmpty(a_json))
			{
				return default(T);
			}
			return JsonConvert.DeserializeObject<T>(a_json, s_settings);
		}

		public static void FromJsonOverwrite(string a_json, object a_objectToOverwrite)
		{
			JsonConvert.PopulateObject(a_json, a_objectToOverwrite, s_settings);
		}

		/// <summary>
		/// Whether Unity would serialize the field.
		/// </summary>
		internal static bool IsSerialized(FieldInfo a_field)
		{
			return (a_field.IsPublic || a_field.IsDefined(typeof(SerializeField), false)) && !a_field.IsStatic && !a_field.IsInitOnly
				&& !a_field.IsDefined(typeof(NonSerializedAttribute), false) && !typeof(Delegate).IsAssignableFrom(a_field.FieldType);
		}

		/// <summary>
		/// The element type of an array or List, else null.
		/// </summary>
		internal static Type ElementType(Type a_type)
		{
			if (a_type.IsArray)
			{
				return a_type.GetElementType();
			}
			return a_type.IsGenericType && a_type.GetGenericTypeDefinition() == typeof(List<>) ? a_type.GetGenericArguments()[0] : null;
		}

		private sealed class FieldResolver : DefaultContractResolver
		{
			private readonly ReferenceConverter m_reference = new ReferenceConverter();

			protected override IList<JsonProperty> CreateProperties(Type a_type, MemberSerialization a_memberSerialization)
			{
				List<JsonProperty> t_properties = new List<JsonProperty>();
				for (Type t_type = a_type; t_type != null && t_type != typeof(object); t_type = t_type.BaseType)
				{
					List<JsonProperty> t_level = new List<JsonProperty>();
					foreach (FieldInfo t_field in t_type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (!IsSerialized(t_field))
						{
							continue;
						}
						JsonProperty t_property = CreateProperty(t_field, a_memberSerialization);
						t_property.Readable = true;
						t_property.Writable = true;
						Type t_element = ElementType(t_field.FieldType);
						if (typeof(Object).IsAssignableFrom(t_field.FieldType))
						{
							t_property.Converter = m_reference;
						}
						else if (t_element != null && typeof(Object).IsAssignableFrom(t_element))
						{
							t_property.ItemConverter = m_reference;
						}
						t_level.Add(t_property);
					}
					t_properties.InsertRange(0, t_level);
				}
				return t_properties;
			}
		}

		private sealed class ReferenceConverter : JsonConverter
		{
			public override bool CanConvert(Type a_type)
			{
				return typeof(Object).IsAssignableFrom(a_type);
			}

			public override void WriteJson(JsonWriter a_writer, object a_value, JsonSerializer a_serializer)
			{
				a_writer.WriteValue(((Object)a_value)?.name);
			}

			public override object ReadJson(JsonReader a_reader, Type a_type, object a_existing, JsonSerializer a_serializer)
			{
				if (a_reader.TokenType == JsonToken.String)
				{
					return Host.Resolve((string)a_reader.Value, a_type);
				}
				a_reader.Skip();
				return null;
			}
		}
	}
}
