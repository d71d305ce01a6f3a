using System.Net;
using System.Text;
using System.Text.Json;

namespace GallaZa.Tests
{
	/// <summary>A Places API on a free loopback port whose one suggestion is the given place, with a details lookup that
	/// answers after the given delay: its coordinates, or NOT_FOUND with no result where it has none.</summary>
	sealed class PlacesApi : IDisposable
	{
		readonly HttpListener _listener = new HttpListener();

		public string Address { get; } = "http://127.0.0.1:" + TestPhone.FreePort() + "/";

		public PlacesApi(string description, Tuple<double, double> location, int detailsDelay = 0)
		{
			_listener.Prefixes.Add(Address);
			_listener.Start();
			Task.Run(async () =>
			{
				while (_listener.IsListening)
				{
					var context = await _listener.GetContextAsync();
					_ = Task.Run(async () =>
					{
						object answer = new { status = "OK", predictions = new[] { new { description, reference = "0" } } };
						if (context.Request.Url.AbsolutePath.Contains("details"))
						{
							await Task.Delay(detailsDelay);
							answer = location == null ? (object)new { status = "NOT_FOUND" }
								: new { status = "OK", result = new { geometry = new { location = new { lat = location.Item1, lng = location.Item2 } } } };
						}
						var body = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(answer));
						context.Response.ContentType = "application/json";
						await context.Response.OutputStream.WriteAsync(body);
						context.Response.Close();
					});
				}
			});
			Environment.SetEnvironmentVariable("GALLAZA_MAPS_API", Address);
		}

		public void Dispose() => _listener.Close();
	}
}
