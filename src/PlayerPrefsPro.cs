/*
 * Saves and loads objects in Unity PlayerPrefs as System.Text.Json text, with every key prefixed
 * by the name given to Init. SetClass and GetClass go through ClassToString and StringToClass,
 * which share one options object so that fields are included and the four Obscured types appear as
 * plain values. ClassToBytes and BytesToClass wrap the same text in a one-property JSON object.
 * Call Init before any key is used; until then keys carry no prefix.
 */
using UnityEngine;
using System;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;

using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// PlayerPrefs for whole classes: a class is kept as JSON text of its public fields (nested classes,
/// arrays and Obscured values as their plain values). Keys are kept under the name given to Init.
/// </summary>
public static class PlayerPrefsPro
{
	static string prefix = string.Empty;

	/// <summary>
	/// Without IncludeFields, System.Text.Json reads and writes only public properties, and the
	/// saved classes would lose their fields.
	/// </summary>
	static readonly JsonSerializerOptions options = new JsonSerializerOptions
	{
		IncludeFields = true,
		Converters = { new ObscuredConverter<ObscuredInt, int>(v => v, v => v), new ObscuredConverter<ObscuredByte, byte>(v => v, v => v),
			new ObscuredConverter<ObscuredFloat, float>(v => v, v => v), new ObscuredConverter<ObscuredString, string>(v => v, v => v) }
	};

	/// <summary>
	/// Uses the implicit conversions to serialize an Obscured value as its plain type, so the JSON
	/// holds a field's value, for example 5, rather than the key and hidden fields.
	/// </summary>
	class ObscuredConverter<TObscured, TPlain> : JsonConverter<TObscured>
	{
		readonly Func<TObscured, TPlain> toPlain;
		readonly Func<TPlain, TObscured> fromPlain;
		public ObscuredConverter(Func<TObscured, TPlain> toPlain, Func<TPlain, TObscured> fromPlain) { this.toPlain = toPlain; this.fromPlain = fromPlain; }
		public override TObscured Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions o) { return fromPlain(JsonSerializer.Deserialize<TPlain>(ref reader, o)); }
		public override void Write(Utf8JsonWriter writer, TObscured value, JsonSerializerOptions o) { JsonSerializer.Serialize(writer, toPlain(value), o); }
	}

	public static void Init(string name)
	{
		prefix = name + ".";
	}

	public static bool HasKey(string key)
	{
		return PlayerPrefs.HasKey(prefix + key);
	}

	public static void SetClass<T>(string key, T obj)
	{
		PlayerPrefs.SetString(prefix + key, ClassToString(obj));
	}

	public static T GetClass<T>(string key)
	{
		// A missing key gives an empty string, which JsonSerializer rejects with an exception, so
		// check HasKey first.
		return StringToClass<T>(PlayerPrefs.GetString(prefix + key));
	}

	public static string ClassToString<T>(T obj)
	{
		return JsonSerializer.Serialize(obj, options);
	}

	public static T StringToClass<T>(string text)
	{
		return JsonSerializer.Deserialize<T>(text, options);
	}

	/// <summary>The class under its key, as UTF-8 JSON bytes (for the cloud save).</summary>
	public static byte[] ClassToBytes<T>(string key, T obj)
	{
		// JsonSerializer.Serialize(key) quotes and escapes the key, so key "save" with an object
		// whose level field is 3 gives the bytes of {"save":{"level":3}}.
		return Encoding.UTF8.GetBytes("{" + JsonSerializer.Serialize(key) + ":" + ClassToString(obj) + "}");
	}

	public static T BytesToClass<T>(string key, byte[] data)
	{
		using (JsonDocument doc = JsonDocument.Parse(data))
		{
			// GetProperty throws KeyNotFoundException when the key is absent. The same options are
			// passed here, so Obscured fields are rebuilt as in StringToClass.
			return doc.RootElement.GetProperty(key).Deserialize<T>(options);
		}
	}

	public static void SetLong(string key, long value)
	{
		// Stored as text because PlayerPrefs has no 64-bit integer.
		PlayerPrefs.SetString(prefix + key, value.ToString());
	}

	public static long GetLong(string key)
	{
		long value;
		// A missing or unparsable value gives 0.
		return long.TryParse(PlayerPrefs.GetString(prefix + key), out value) ? value : 0;
	}
}
