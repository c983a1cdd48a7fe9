// Stand-in for NGUI (UI library, not available here): Localization reads Resources/Localization.csv
// (header KEY,<language>,...; one row per key) and UILocalize puts its key's text on its label.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Localization
{
	static TextAsset mAsset;
	static string[] mLanguages = new string[0];
	static readonly Dictionary<string, string[]> mDictionary = new Dictionary<string, string[]>();
	static string mLanguage;

	/// <summary>The languages named in the file's header.</summary>
	public static string[] knownLanguages { get { Load(); return mLanguages; } }

	/// <summary>The column Get reads; setting it re-localizes every active UILocalize (OnLocalize).</summary>
	public static string language
	{
		get
		{
			Load();
			if (mLanguage == null && mLanguages.Length > 0) mLanguage = mLanguages[0];
			return mLanguage;
		}
		set
		{
			if (mLanguage == value) return;
			mLanguage = value;
			Engine.Broadcast("OnLocalize");
		}
	}

	/// <summary>The text of key in the current language; a missing key (or empty text) gives the key.</summary>
	public static string Get(string key)
	{
		if (string.IsNullOrEmpty(key)) return key;
		Load();
		string[] row;
		int col = Array.IndexOf(mLanguages, language);
		if (col >= 0 && mDictionary.TryGetValue(key, out row) && col < row.Length && row[col].Length > 0) return row[col];
		return key;
	}

	public static bool Exists(string key) { Load(); return mDictionary.ContainsKey(key); }

	static void Load()
	{
		TextAsset asset = Resources.Load<TextAsset>("Localization");
		if (asset == mAsset) return;
		mAsset = asset;
		mDictionary.Clear();
		mLanguages = new string[0];
		if (asset == null) return;
		List<List<string>> rows = ReadCsv(asset.text);
		if (rows.Count == 0) return;
		mLanguages = rows[0].GetRange(1, rows[0].Count - 1).ToArray();
		for (int i = 1; i < rows.Count; i++)
		{
			List<string> r = rows[i];
			if (r.Count < 2 || r[0].Length == 0) continue;
			mDictionary[r[0]] = r.GetRange(1, r.Count - 1).ConvertAll(s => s.Replace("\\n", "\n")).ToArray();
		}
	}

	/// <summary>Comma-separated rows; a field in double quotes may hold commas, line breaks and "" for a quote.</summary>
	static List<List<string>> ReadCsv(string text)
	{
		var rows = new List<List<string>>();
		var row = new List<string>();
		var field = new StringBuilder();
		bool quoted = false;
		for (int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			if (quoted)
			{
				if (c != '"') field.Append(c);
				else if (i + 1 < text.Length && text[i + 1] == '"') { field.Append('"'); i++; }
				else quoted = false;
			}
			else if (c == '"') quoted = true;
			else if (c == ',') { row.Add(field.ToString()); field.Length = 0; }
			else if (c == '\n' || c == '\r')
			{
				if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n') i++;
				row.Add(field.ToString()); field.Length = 0;
				if (row.Count > 1 || row[0].Length > 0) rows.Add(row);
				row = new List<string>();
			}
			else field.Append(c);
		}
		row.Add(field.ToString());
		if (row.Count > 1 || row[0].Length > 0) rows.Add(row);
		return rows;
	}
}

/// <summary>Sets its label's text from its key: on Start, on enable, when the key is set and when the language changes.</summary>
public class UILocalize : MonoBehaviour
{
	[SerializeField] string mKey;
	bool mStarted;

	public string key { get { return mKey; } set { mKey = value; OnLocalize(); } }
	public string value
	{
		set { UILabel label = GetComponent<UILabel>(); if (label != null) label.text = value; }
	}

	void OnEnable() { if (mStarted) OnLocalize(); }
	void Start() { mStarted = true; OnLocalize(); }
	void OnLocalize()
	{
		if (string.IsNullOrEmpty(mKey))
		{
			UILabel label = GetComponent<UILabel>();
			if (label != null) mKey = label.text;
		}
		if (!string.IsNullOrEmpty(mKey)) value = Localization.Get(mKey);
	}
}
