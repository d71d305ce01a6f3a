// The stand-in phone's launcher: boots the phone (a tablet when DEVICE is "tablet") with its data in DEVICE_HOME,
// installs the Play Store stand-in, starts the app and carries out the commands typed on standard input.
using System;
using System.IO;
using System.Reflection;
using Android;

namespace Device
{
	public static class Program
	{
		/// <summary>The installed app's assembly.</summary>
		public const string App = "GallaZa";

		public static Phone Start(string home, bool tablet, out PlayStore store)
		{
			var phone = new Phone(Assembly.Load(App), home, tablet);
			store = PlayStore.Install(phone);
			return phone;
		}

		public static void Main()
		{
			var home = Environment.GetEnvironmentVariable("DEVICE_HOME")
				?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".gallaza-device");
			var phone = Start(home, Environment.GetEnvironmentVariable("DEVICE") == "tablet", out _);
			Console.Write(phone.Boot());
			string line;
			while (!phone.Ended && (line = Console.ReadLine()) != null && line.Trim() != "quit")
				Console.Write(phone.Execute(line));
		}
	}
}
