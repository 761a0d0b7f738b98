// Stand-in for the Parse client SDK and the game server's cloud functions, run on the local store.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Args = System.Collections.Generic.IDictionary<string, object>;

namespace Parse
{
	/// Each cloud function has the plainest effect its name and parameters say. The server's
	/// configuration (build number, progress tables, chip packages, a new user's values) is read
	/// from stubs-data/cloud.json beside the program.
	public static class ParseCloud
	{
		const string Success = "{\"update\":\"success\"}";
		const string Failed = "{\"update\":\"failed\"}";
		const string Guests = "GuestUsers";
		const string Users = "PasaUserVault";

		static readonly Dictionary<string, Func<Args, string>> functions = new Dictionary<string, Func<Args, string>>
		{
			{ "hello", hello },
			{ "checkBuildNumber", checkBuildNumber },
			{ "getProgressParameters", getProgressParameters },
			{ "getChipPackages", getChipPackages },
			{ "createGuestUser", createGuestUser },
			{ "createUser", createUser },
			{ "getLastTimeSpin", getLastTimeSpin },
			{ "getLastTimeSpin_guest", getLastTimeSpin_guest },
			{ "spinnerSpinned", spinnerSpinned },
			{ "spinnerSpinned_guest", spinnerSpinned_guest },
			{ "consumeSpin", consumeSpin },
			{ "purchaseSpin", purchaseSpin },
			{ "addToVault", addToVault },
			{ "addSilver", addSilver },
			{ "rewardSilver", rewardSilver },
			{ "rewardGold", rewardGold },
			{ "purchasePackage", purchasePackage },
			{ "mergeGuestWithFB", mergeGuestWithFB },
			{ "updateStat_achiev", updateStat_achiev }
		};

		/// Runs the function at once; the task is already complete, faulted with a ParseException on failure.
		public static Task<T> CallFunctionAsync<T>(string name, IDictionary<string, object> parameters)
		{
			try
			{
				if (name == null || !functions.TryGetValue(name, out Func<Args, string> function))
					throw new ParseException(ParseException.ErrorCode.ScriptFailed, "Invalid function: " + name);
				return Task.FromResult(ParseStore.Convert<T>(function(parameters ?? new Dictionary<string, object>())));
			}
			catch (ParseException e)
			{
				return Task.FromException<T>(e);
			}
			catch (Exception e)
			{
				return Task.FromException<T>(new ParseException(ParseException.ErrorCode.ScriptFailed, name + ": " + e.Message));
			}
		}

		static string hello(Args p)
		{
			return "Hello world!";
		}

		static string checkBuildNumber(Args p)
		{
			return "{\"build\":" + Config().GetProperty("build").GetRawText() + "}";
		}

		static string getProgressParameters(Args p)
		{
			return Config().GetProperty("progressParameters").GetRawText();
		}

		static string getChipPackages(Args p)
		{
			return "{\"ChipPackages\":" + Config().GetProperty("chipPackages").GetRawText() + "}";
		}

		/// The new object's id.
		static string createGuestUser(Args p)
		{
			return NewUser(Guests, "guid", Text(p, "guid")).ObjectId;
		}

		/// The new object's id.
		static string createUser(Args p)
		{
			return NewUser(Users, "userId", Text(p, "fbid")).ObjectId;
		}

		static string getLastTimeSpin(Args p)
		{
			return DaysSinceSpin(One(Users, "userId", Text(p, "userid")));
		}

		static string getLastTimeSpin_guest(Args p)
		{
			return DaysSinceSpin(One(Guests, "guid", Text(p, "guid")));
		}

		static string spinnerSpinned(Args p)
		{
			return Spinned(One(Users, "userId", Text(p, "userid")));
		}

		static string spinnerSpinned_guest(Args p)
		{
			return Spinned(One(Guests, "guid", Text(p, "guid")));
		}

		static string consumeSpin(Args p)
		{
			ParseObject user = ById(p, "userid");
			user["boughtSpin"] = false;
			return Save(user);
		}

		/// Pays quantity gold for one spin.
		static string purchaseSpin(Args p)
		{
			ParseObject user = ById(p, "userid");
			Pay(user, "Gold", Number(p, "quantity"));
			user["boughtSpin"] = true;
			return Save(user);
		}

		static string addToVault(Args p)
		{
			return Save(Add(ById(p, "userid"), "globalVault", Number(p, "quantity")));
		}

		static string addSilver(Args p)
		{
			return Save(Add(ById(p, "userid"), "Silver", Number(p, "quantity")));
		}

		/// Occasion 2 (a won bet) and 3 (a quarry trick) give their fixed amounts; a game win gives
		/// the SilverPoints entry of the number of victories (the last entry past the table's end).
		static string rewardSilver(Args p)
		{
			JsonElement table = Config().GetProperty("progressParameters");
			int occassion = Number(p, "occassion");
			string amount;
			if (occassion == 2)
				amount = table.GetProperty("SilverOnBetWin").GetString();
			else if (occassion == 3)
				amount = table.GetProperty("SilverOnQuarryTrick").GetString();
			else
			{
				JsonElement points = table.GetProperty("SilverPoints");
				int i = Math.Clamp(Number(p, "victory"), 1, points.GetArrayLength());
				amount = points[i - 1].GetProperty("silver" + i + "_points").GetString();
			}
			return Save(Add(ById(p, "id"), "Silver", int.Parse(amount, CultureInfo.InvariantCulture)));
		}

		static string rewardGold(Args p)
		{
			return Save(Add(ById(p, "id"), "Gold", Number(p, "quantity")));
		}

		/// Pays the package's price in gold (commodity 1) or silver and adds its chips to the vault.
		static string purchasePackage(Args p)
		{
			string id = Text(p, "ID");
			JsonElement package = Config().GetProperty("chipPackages").EnumerateArray()
				.FirstOrDefault(e => e.GetProperty("ID").GetString() == id);
			if (package.ValueKind != JsonValueKind.Object)
				throw new ParseException(ParseException.ErrorCode.ScriptFailed, "No chip package " + id + ".");
			ParseObject user = ById(p, "objId");
			string commodity = package.GetProperty("Commodity").GetString() == "1" ? "Gold" : "Silver";
			Pay(user, commodity, int.Parse(package.GetProperty("CommodityQuantity").GetString(), CultureInfo.InvariantCulture));
			Add(user, "globalVault", int.Parse(package.GetProperty("NumberOfChips").GetString(), CultureInfo.InvariantCulture));
			return Save(user);
		}

		/// Moves the guest's progress to the Facebook user: a new user takes all of it, an existing
		/// one gets the guest's chips, silver and gold added. The guest object is then removed.
		static string mergeGuestWithFB(Args p)
		{
			ParseObject guest = One(Guests, "guid", Text(p, "guid"));
			if (guest == null)
				return Success;
			ParseObject user = One(Users, "userId", Text(p, "fbid"));
			if (user == null)
			{
				user = new ParseObject(Users);
				foreach (KeyValuePair<string, object> f in guest.Fields.Where(f => f.Key != "guid"))
					user[f.Key] = f.Value;
				user["userId"] = Text(p, "fbid");
			}
			else
			{
				foreach (string key in new[] { "globalVault", "Silver", "Gold" })
					Add(user, key, guest.ContainsKey(key) ? guest.Get<int>(key) : 0);
			}
			Save(user);
			ParseStore.Delete(guest);
			return Success;
		}

		static string updateStat_achiev(Args p)
		{
			ParseObject user = ById(p, "userid");
			user["Statistics"] = Text(p, "stats");
			user["Achievements"] = Text(p, "achiev");
			return Save(user);
		}

		static JsonElement Config()
		{
			string path = Path.Combine(AppContext.BaseDirectory, "stubs-data", "cloud.json");
			var options = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip };
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path), options))
				return doc.RootElement.Clone();
		}

		static ParseObject NewUser(string className, string idKey, string id)
		{
			var user = new ParseObject(className);
			user[idKey] = id;
			foreach (JsonProperty f in Config().GetProperty("newUser").EnumerateObject())
				user[f.Name] = Facebook.MiniJSON.Json.ToObject(f.Value);
			Save(user);
			return user;
		}

		/// {"update", "days"}: days since the last spin, or since the user was created if there was
		/// none; "failed" and 0 days when no such user is stored (yet).
		static string DaysSinceSpin(ParseObject user)
		{
			if (user == null)
				return "{\"update\":\"failed\",\"days\":\"0\"}";
			DateTime since = user.ContainsKey("lastTimeSpinned")
				? DateTime.Parse(user.Get<string>("lastTimeSpinned"), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind)
				: user.CreatedAt.Value;
			double days = (DateTime.UtcNow - since.ToUniversalTime()).TotalDays;
			return "{\"update\":\"success\",\"days\":\"" + days.ToString("0.####", CultureInfo.InvariantCulture) + "\"}";
		}

		/// Not faulting for an unknown user: the callers send a failed call again five seconds later, without end.
		static string Spinned(ParseObject user)
		{
			if (user == null)
				return Failed;
			user["lastTimeSpinned"] = DateTime.UtcNow.ToString("o");
			return Save(user);
		}

		static ParseObject One(string className, string key, string value)
		{
			var where = new List<KeyValuePair<string, object>> { new KeyValuePair<string, object>(key, value) };
			return ParseStore.Find(className, where).FirstOrDefault();
		}

		static ParseObject ById(Args p, string key)
		{
			string id = Text(p, key);
			return ParseStore.FindById(id)
				?? throw new ParseException(ParseException.ErrorCode.ObjectNotFound, "No object " + id + ".");
		}

		static ParseObject Add(ParseObject user, string key, int amount)
		{
			user[key] = (user.ContainsKey(key) ? user.Get<int>(key) : 0) + amount;
			return user;
		}

		static void Pay(ParseObject user, string key, int price)
		{
			if ((user.ContainsKey(key) ? user.Get<int>(key) : 0) < price)
				throw new ParseException(ParseException.ErrorCode.ScriptFailed, "Not enough " + key + ".");
			Add(user, key, -price);
		}

		static string Save(ParseObject o)
		{
			Task saved = o.SaveAsync();
			if (saved.IsFaulted)
				throw saved.Exception.InnerException;
			return Success;
		}

		static string Text(Args p, string key)
		{
			return p.TryGetValue(key, out object v) && v != null ? System.Convert.ToString(v, CultureInfo.InvariantCulture) : null;
		}

		static int Number(Args p, string key)
		{
			return System.Convert.ToInt32(p[key], CultureInfo.InvariantCulture);
		}
	}
}
