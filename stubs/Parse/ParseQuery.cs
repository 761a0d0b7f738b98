// Stand-in for the Parse client SDK: a query over one class of the store.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Parse
{
	public class ParseQuery<T> where T : ParseObject
	{
		readonly string className;
		readonly List<KeyValuePair<string, object>> where;

		internal ParseQuery(string className, List<KeyValuePair<string, object>> where)
		{
			this.className = className;
			this.where = where;
		}

		/// A new query with one more condition; this one is unchanged.
		public ParseQuery<T> WhereEqualTo(string key, object value)
		{
			var more = new List<KeyValuePair<string, object>>(where);
			more.Add(new KeyValuePair<string, object>(key, value));
			return new ParseQuery<T>(className, more);
		}

		/// The matching objects, oldest first; past the end the enumerator's Current is null, as the SDK's is.
		public Task<IEnumerable<T>> FindAsync()
		{
			return Task.FromResult<IEnumerable<T>>(ParseStore.Find(className, where).Cast<T>().ToList().Select(o => o));
		}

		/// Faults with ObjectNotFound when no matching object has that id.
		public Task<T> GetAsync(string objectId)
		{
			ParseObject found = ParseStore.Find(className, where).FirstOrDefault(o => o.ObjectId == objectId);
			if (found == null)
				return Task.FromException<T>(new ParseException(ParseException.ErrorCode.ObjectNotFound, "No " + className + " object " + objectId + "."));
			return Task.FromResult((T)found);
		}
	}
}
