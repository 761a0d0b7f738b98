using System;
using System.IO;
using System.Linq;
using GameHost;
using Stubs;
using UnityEngine;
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

		public Play(string platform = "IPhonePlayer")
		{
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

		/// A made object with a script, its engine-type fields filled as a scene's would be.
		public static T Make<T>(string name) where T : MonoBehaviour
		{
			var g = new GameObject(name);
			T script = g.AddComponent<T>();
			Host.Fill(script);
			return script;
		}

		public void Dispose()
		{
			if (Directory.Exists(data))
				Directory.Delete(data, true);
		}
	}
}
