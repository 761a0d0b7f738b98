// Stand-in for the Parse client SDK: sign-in with a Facebook user id and token.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Parse
{
	public static class ParseFacebookUtils
	{
		/// Finds or creates the "_User" object of that Facebook id; faults when the id or the token is empty.
		public static Task<ParseObject> LogInAsync(string userId, string accessToken, DateTime expiration)
		{
			if (string.IsNullOrEmpty(userId) || string.IsNullOrEmpty(accessToken))
				return Task.FromException<ParseObject>(new ParseException(ParseException.ErrorCode.OtherCause, "Facebook user id and access token are required."));
			var where = new List<KeyValuePair<string, object>> { new KeyValuePair<string, object>("facebookId", userId) };
			ParseObject user = ParseStore.Find("_User", where).FirstOrDefault() ?? new ParseObject("_User");
			user["facebookId"] = userId;
			user["expiration"] = expiration.ToUniversalTime().ToString("o");
			user.SaveAsync();
			return Task.FromResult(user);
		}
	}
}
