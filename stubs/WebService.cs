// Stand-in for the game's web service (the .asmx login service): accounts from stubs/data/accounts.txt, this machine's game server.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;

namespace Stubs
{
	public static class WebService
	{
		/// The XML answer of a service path: LoginCredential (its credentials read from the posted form), SetIPAddress or SetPort.
		public static string Answer(string path, string form)
		{
			string method = path.Split('?')[0].Split('/').Last();
			string text;
			if (method == "LoginCredential")
				text = Login(Param(form, "UserName"), Param(form, "Password"));
			else if (method == "SetIPAddress")
				text = "127.0.0.1";
			else if (method == "SetPort")
				text = Settings.GameServerPort.ToString();
			else
				text = "Unknown method";
			return "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<string xmlns=\"http://tempuri.org/\">" + text + "</string>";
		}

		static string Param(string form, string name)
		{
			foreach (string pair in form.Split('&'))
			{
				string[] kv = pair.Split('=', 2);
				if (kv[0] == name)
					return kv.Length == 2 ? WebUtility.UrlDecode(kv[1]) : "";
			}
			return "";
		}

		/// Each line of the accounts file: user name, password, and "dublicate" for an account already signed in elsewhere.
		static string Login(string user, string password)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "stubs-data", "accounts.txt");
			foreach (string line in File.ReadAllLines(file))
			{
				string[] f = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				if (f.Length >= 2 && string.Equals(f[0], user, StringComparison.OrdinalIgnoreCase) && f[1] == password)
					return f.Length > 2 && f[2] == "dublicate" ? "dublicate" : "Login Successfully";
			}
			return SecurityElement.Escape("Invalid UserName & Password");
		}
	}
}
