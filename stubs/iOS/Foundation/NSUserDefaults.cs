// Stand-in for Foundation.NSUserDefaults: the app's settings, kept in Home/Library/Preferences/defaults.json.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Foundation
{
	public class NSUserDefaults : NSObject
	{
		static NSUserDefaults standard;
		static readonly object gate = new object();
		readonly string file;
		readonly JsonObject values;

		NSUserDefaults(string file)
		{
			this.file = file;
			try { values = File.Exists(file) ? JsonNode.Parse(File.ReadAllText(file)) as JsonObject : null; }
			catch (JsonException) { values = null; }
			values = values ?? new JsonObject();
		}

		static string FilePath { get { return Path.Combine(Sandbox.Library, "Preferences", "defaults.json"); } }

		/// <summary>Read from the file at first use, and again when the sandbox home has changed.</summary>
		public static NSUserDefaults StandardUserDefaults
		{
			get
			{
				lock (gate)
				{
					var path = FilePath;
					if (standard == null || standard.file != path) standard = new NSUserDefaults(path);
					return standard;
				}
			}
		}

		/// <summary>Drops the object in memory: the next use reads the file again, as after a restart.</summary>
		public static void ResetStandardUserDefaults() { lock (gate) standard = null; }

		void Set(string key, JsonNode value)
		{
			if (key == null) throw new ArgumentNullException(nameof(key));
			lock (gate) { values[key] = value; Save(); }
		}

		JsonValue Get(string key)
		{
			lock (gate) return key != null && values.TryGetPropertyValue(key, out var v) ? v as JsonValue : null;
		}

		void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			var tmp = file + ".tmp";
			File.WriteAllText(tmp, values.ToJsonString(new JsonSerializerOptions { WriteIndented = true, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
			File.Move(tmp, file, true);
		}

		public void SetString(string value, string defaultName)
		{
			if (value == null) RemoveObject(defaultName); else Set(defaultName, JsonValue.Create(value));
		}
		public void SetInt(nint value, string defaultName) { Set(defaultName, JsonValue.Create((long)value)); }
		public void SetBool(bool value, string defaultName) { Set(defaultName, JsonValue.Create(value)); }

		public void RemoveObject(string defaultName)
		{
			lock (gate) { if (values.Remove(defaultName)) Save(); }
		}

		/// <summary>A string for a string or number value (as the phone does), else null.</summary>
		public string StringForKey(string defaultName)
		{
			var v = Get(defaultName);
			if (v == null) return null;
			switch (v.GetValueKind())
			{
				case JsonValueKind.String: return v.GetValue<string>();
				case JsonValueKind.Number: return v.GetValue<double>().ToString(CultureInfo.InvariantCulture);
				default: return null;
			}
		}

		public nint IntForKey(string defaultName) { return (nint)Number(defaultName); }

		/// <summary>True for true, a non-zero number, or a string "YES"/"true"/non-zero number.</summary>
		public bool BoolForKey(string defaultName)
		{
			var v = Get(defaultName);
			if (v == null) return false;
			if (v.GetValueKind() == JsonValueKind.True) return true;
			if (v.GetValueKind() == JsonValueKind.String)
			{
				var s = v.GetValue<string>().Trim();
				if (s.Equals("yes", StringComparison.OrdinalIgnoreCase) || s.Equals("true", StringComparison.OrdinalIgnoreCase)) return true;
			}
			return Number(defaultName) != 0;
		}

		double Number(string key)
		{
			var v = Get(key);
			if (v == null) return 0;
			switch (v.GetValueKind())
			{
				case JsonValueKind.Number: return v.GetValue<double>();
				case JsonValueKind.True: return 1;
				case JsonValueKind.String:
					double d;
					return double.TryParse(v.GetValue<string>().Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0;
				default: return 0;
			}
		}

		/// <summary>Every change is already on disk; true as on the phone.</summary>
		public bool Synchronize() { return true; }
	}
}
