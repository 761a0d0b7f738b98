using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using GameHost;
using Stubs;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// A host over a fresh data folder, with what the game printed.
	public sealed class Play : IDisposable
	{
		public readonly StringWriter Log = new StringWriter();
		public readonly Host Host;
		readonly string data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

		/// The game's own static values (numbers, flags, texts) as a fresh start has them, taken once: each Play
		/// starts the game anew, so nothing an earlier test left (a pause, a mode) carries over.
		static readonly List<KeyValuePair<FieldInfo, object>> freshStatics = typeof(Parameters).Assembly.GetTypes()
			.Where(t => t.Namespace == null && !t.ContainsGenericParameters)
			.SelectMany(t => { RuntimeHelpers.RunClassConstructor(t.TypeHandle); return t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic); })
			.Where(f => !f.IsLiteral && !f.IsInitOnly && (f.FieldType.IsPrimitive || f.FieldType.IsEnum || f.FieldType == typeof(string)))
			.Select(f => new KeyValuePair<FieldInfo, object>(f, f.GetValue(null))).ToList();

		public Play(string platform = "IPhonePlayer")
		{
			foreach (KeyValuePair<FieldInfo, object> f in freshStatics)
				f.Key.SetValue(null, f.Value);
			Settings.DataFolder = data;
			Settings.Platform = platform;
			Host = new Host(Log);
		}

		public string[] Lines { get { return Log.ToString().Split('\n').Select(l => l.TrimEnd('\r')).ToArray(); } }

		/// Runs commands one a line, as a user types them.
		public Play Run(string commands)
		{
			foreach (string line in commands.Split('\n'))
				Host.Run(line);
			return this;
		}

		/// Starts the program and waits for the login screen.
		public Play Start()
		{
			Host.Start();
			return Run("wait 12");
		}

		/// Starts the program and logs in with the given button (GuestLogin or FBLogin) into the lobby.
		public Play Login(string button = "GuestLogin")
		{
			return Start().Run("tap " + button + "\nwait 6");
		}

		public void Dispose()
		{
			if (Directory.Exists(data))
				Directory.Delete(data, true);
		}
	}
}
