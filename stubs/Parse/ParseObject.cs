// Stand-in for the Parse client SDK: one stored object (class name, id, times and fields).
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Parse
{
	public class ParseObject
	{
		internal readonly string ClassName;
		internal readonly Dictionary<string, object> Fields = new Dictionary<string, object>();
		/// Keys set since the object was read or saved; a save writes only these, as the SDK does.
		readonly HashSet<string> changed = new HashSet<string>();

		internal ParseObject(string className)
		{
			ClassName = className;
		}

		public string ObjectId { get; internal set; }
		public DateTime? CreatedAt { get; internal set; }
		public DateTime? UpdatedAt { get; internal set; }

		/// A missing key throws KeyNotFoundException.
		public object this[string key]
		{
			get { return Fields[key]; }
			set
			{
				Fields[key] = value;
				changed.Add(key);
			}
		}

		public bool ContainsKey(string key)
		{
			return Fields.ContainsKey(key);
		}

		/// Converts the stored value, e.g. a stored long to int or a number to string.
		public T Get<T>(string key)
		{
			return ParseStore.Convert<T>(this[key]);
		}

		/// Writes the changed keys (all of them for a new object) to the store; the task is already complete.
		public Task SaveAsync()
		{
			try
			{
				ParseStore.Save(this, changed);
				changed.Clear();
				return Task.CompletedTask;
			}
			catch (ParseException e)
			{
				return Task.FromException(e);
			}
		}

		public static ParseQuery<ParseObject> GetQuery(string className)
		{
			return new ParseQuery<ParseObject>(className, new List<KeyValuePair<string, object>>());
		}
	}
}
