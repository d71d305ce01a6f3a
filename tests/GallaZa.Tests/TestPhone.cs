using System.Net;
using System.Net.Sockets;
using Android;
using Device;
using GallaZa;
using GallaZa.Servers;
using Microsoft.AspNetCore.Builder;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace GallaZa.Tests
{
	/// <summary>The stand-in phone with the app, as the device's console starts it, and the stand-in servers on a free
	/// loopback port, which the app is pointed at.</summary>
	sealed class TestPhone : IDisposable
	{
		static WebApplication _servers;
		public static string ServersAddress { get; private set; }

		public readonly Phone Phone;
		public readonly PlayStore Store;
		public readonly string Home;

		public TestPhone(string home = null, bool tablet = false, bool servers = true)
		{
			// The servers start only once per process and are shared, so every later instance
			// reuses the same address.
			if (_servers == null)
			{
				var port = FreePort();
				_servers = StandInServers.StartAsync(port).GetAwaiter().GetResult();
				ServersAddress = "http://127.0.0.1:" + port;
			}
			Environment.SetEnvironmentVariable("GALLAZA_MAPS_API", ServersAddress);
			Environment.SetEnvironmentVariable("GALLAZA_CALC_SERVER", servers ? ServersAddress : "http://127.0.0.1:" + FreePort());
			// Without a given home, each phone gets a fresh temporary directory; passing an
			// earlier Home boots with that phone's saved data.
			Home = home ?? Directory.CreateTempSubdirectory("gallaza-").FullName;
			Phone = Device.Program.Start(Home, tablet, out Store);
		}

		internal static int FreePort()
		{
			// Binding to port 0 lets the system pick an unused loopback port, which is read back
			// and then freed.
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			var port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		public string Boot() => Phone.Boot();

		/// <summary>Runs the commands and gives what the phone printed for them.</summary>
		public string Run(params string[] commands) => string.Concat(commands.Select(Phone.Execute));

		public string Screen => Phone.Execute("screen");

		/// <summary>The app's own database, as it stands on the phone.</summary>
		public DataAccess Database()
		{
			var database = new DataAccess();
			database.Database.CreateTablesAsync<DbSetting, DbLocation, DbLinePoint, DbDirection>().Wait();
			return database;
		}

		/// <summary>Stops stored through the app's DataAccess, as an earlier run leaves them.</summary>
		public void StoreStops(params string[] places)
		{
			var database = Database();
			// Each name is looked up in Places, so it must be one of its keys; the index goes in
			// as the fourth argument, so StoreStops(Downing, Tower) stores Downing with 0 and
			// Tower with 1.
			for (var i = 0; i < places.Length; i++)
				database.StoreLocation(places[i], Places[places[i]].Item1, Places[places[i]].Item2, i).Wait();
		}

		public void Setting(string key, object value) => Database().SetSetting(key, value).Wait();

		public static readonly Dictionary<string, Tuple<double, double>> Places = new()
		{
			["10 Downing Street, London, England, SW1A 2AA, United Kingdom"] = Tuple.Create(51.503396, -0.12764),
			["Tower of London, London, England, EC3N 4AB, United Kingdom"] = Tuple.Create(51.508112, -0.075949),
			["21 New Globe Walk, London, England, SE1 9DT, United Kingdom"] = Tuple.Create(51.508076, -0.097194),
			["Bennelong Point, Sydney, NSW, 2000, Australia"] = Tuple.Create(-33.856784, 151.215297),
		};

		public const string Downing = "10 Downing Street, London, England, SW1A 2AA, United Kingdom";
		public const string Tower = "Tower of London, London, England, EC3N 4AB, United Kingdom";
		public const string Globe = "21 New Globe Walk, London, England, SE1 9DT, United Kingdom";
		public const string Sydney = "Bennelong Point, Sydney, NSW, 2000, Australia";

		/// <summary>
		/// Only the phone is stopped; the shared servers stay up for later instances.
		/// </summary>
		public void Dispose() => Phone.Stop();
	}
}
