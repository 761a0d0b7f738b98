// Stand-in for the Parse client SDK: the backend's objects, kept in one JSON file in the data folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using Records = System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, object>>;

namespace Parse
{
	/// The file Stubs.Settings.DataFile("parse.json") holds { class: { objectId: { "createdAt", "updatedAt", fields... } } }.
	/// It is read on every call, so a change made outside, or a new data folder, is seen at once.
	internal static class ParseStore
	{
		/// <summary>
		/// Keeps the backend's objects in one local JSON file, read whole and rewritten whole under
		/// one lock on every call, where the Parse SDK sends its queries and saves to a remote
		/// server.
		/// </summary>
		const string IdChars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
		static readonly object gate = new object();

		internal static List<ParseObject> Find(string className, IList<KeyValuePair<string, object>> where)
		{
			lock (gate)
			{
				Dictionary<string, Records> data = Load();
				if (!data.TryGetValue(className, out Records records))
					return new List<ParseObject>();
				return records.Select(r => Make(className, r.Key, r.Value))
					.Where(o => where.All(w => o.ContainsKey(w.Key) && Same(o[w.Key], w.Value)))
					.OrderBy(o => o.CreatedAt)
					.ToList();
			}
		}

		/// The object with that id in any class, or null.
		internal static ParseObject FindById(string objectId)
		{
			lock (gate)
			{
				foreach (KeyValuePair<string, Records> c in Load())
				{
					if (objectId != null && c.Value.TryGetValue(objectId, out Dictionary<string, object> record))
						return Make(c.Key, objectId, record);
				}
				return null;
			}
		}

		internal static void Save(ParseObject o, ICollection<string> keys)
		{
			lock (gate)
			{
				Dictionary<string, Records> data = Load();
				if (!data.TryGetValue(o.ClassName, out Records records))
					data[o.ClassName] = records = new Records();
				DateTime now = DateTime.UtcNow;
				Dictionary<string, object> record;
				if (o.ObjectId == null)
				{
					o.ObjectId = NewId(data);
					o.CreatedAt = now;
					records[o.ObjectId] = record = new Dictionary<string, object> { ["createdAt"] = now.ToString("o") };
					keys = o.Fields.Keys;
				}
				else if (!records.TryGetValue(o.ObjectId, out record))
				{
					throw new ParseException(ParseException.ErrorCode.ObjectNotFound, "No " + o.ClassName + " object " + o.ObjectId + ".");
				}
				foreach (string key in keys)
					record[key] = o.Fields[key];
				o.UpdatedAt = now;
				record["updatedAt"] = now.ToString("o");
				Write(data);
			}
		}

		internal static void Delete(ParseObject o)
		{
			lock (gate)
			{
				Dictionary<string, Records> data = Load();
				if (data.TryGetValue(o.ClassName, out Records records) && records.Remove(o.ObjectId))
					Write(data);
			}
		}

		/// A stored value as the type asked for: a long as int, a number as string, "true" as bool, ...
		internal static T Convert<T>(object value)
		{
			if (value is T same)
				return same;
			if (value == null)
				return default(T);
			Type type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
			return (T)System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}

		static bool Same(object stored, object wanted)
		{
			if (IsNumber(stored) && IsNumber(wanted))
				return System.Convert.ToDouble(stored) == System.Convert.ToDouble(wanted);
			return Equals(stored, wanted);
		}

		static bool IsNumber(object v)
		{
			return v is int || v is long || v is double || v is float || v is short || v is byte || v is decimal;
		}

		static ParseObject Make(string className, string objectId, Dictionary<string, object> record)
		{
			var o = new ParseObject(className) { ObjectId = objectId };
			foreach (KeyValuePair<string, object> f in record)
			{
				if (f.Key == "createdAt")
					o.CreatedAt = Time(f.Value);
				else if (f.Key == "updatedAt")
					o.UpdatedAt = Time(f.Value);
				else
					o.Fields[f.Key] = f.Value;
			}
			return o;
		}

		static DateTime? Time(object text)
		{
			return text is string s ? DateTime.Parse(s, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind) : (DateTime?)null;
		}

		/// Ten letters and digits, from the settings' seed and the number of stored objects, so a run repeats.
		static string NewId(Dictionary<string, Records> data)
		{
			for (int n = data.Values.Sum(r => r.Count); ; n++)
			{
				var random = new Random(unchecked(Stubs.Settings.Seed * 7919 + n));
				string id = new string(Enumerable.Range(0, 10).Select(i => IdChars[random.Next(IdChars.Length)]).ToArray());
				if (!data.Values.Any(r => r.ContainsKey(id)))
					return id;
			}
		}

		static Dictionary<string, Records> Load()
		{
			var data = new Dictionary<string, Records>();
			string path = Stubs.Settings.DataFile("parse.json");
			string text = File.Exists(path) ? File.ReadAllText(path) : "";
			if (text.Trim().Length == 0)
				return data;
			using (JsonDocument doc = JsonDocument.Parse(text))
			{
				foreach (JsonProperty c in doc.RootElement.EnumerateObject())
				{
					var records = data[c.Name] = new Records();
					foreach (JsonProperty r in c.Value.EnumerateObject())
						records[r.Name] = (Dictionary<string, object>)Facebook.MiniJSON.Json.ToObject(r.Value);
				}
			}
			return data;
		}

		static void Write(Dictionary<string, Records> data)
		{
			string path = Stubs.Settings.DataFile("parse.json");
			File.WriteAllText(path + ".tmp", JsonSerializer.Serialize(data, new JsonSerializerOptions { WriteIndented = true }));
			File.Move(path + ".tmp", path, true);
		}
	}
}
