// Stand-in for Google's Places and Geocoding web API and for GallaZa's socket.io route server, for
// running GallaZa on this machine.
using System.Globalization;
using System.Net;
using System.Net.WebSockets;
using System.Text.Json;

namespace GallaZa.Servers
{
    public record Place(string Address, double Lat, double Lng);

    public static class StandInServers
    {
        // A reverse geocode answers with the nearest place no farther than this.
        public const double MaxGeocodeKm = 5;

        static readonly Lazy<Place[]> Gazetteer = new(() => JsonSerializer.Deserialize<Place[]>(
            File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "gazetteer.json")),
            new JsonSerializerOptions(JsonSerializerOptions.Web) { ReadCommentHandling = JsonCommentHandling.Skip }));

        public static async Task<WebApplication> StartAsync(int port)
        {
            var builder = WebApplication.CreateSlimBuilder();
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            builder.WebHost.ConfigureKestrel(k => k.Listen(IPAddress.Loopback, port));
            var app = builder.Build();
            var places = Gazetteer.Value;

            app.MapGet("/maps/api/place/autocomplete/json", (HttpRequest r) =>
            {
                // A missing input matches every place here and no key is checked, while Google
                // answers INVALID_REQUEST without input and REQUEST_DENIED without a key.
                string input = r.Query["input"];
                var hits = places.Select((p, i) => new { description = p.Address, reference = i.ToString(CultureInfo.InvariantCulture) })
                    .Where(p => p.description.Contains(input ?? "", StringComparison.OrdinalIgnoreCase)).ToArray();
                return Results.Json(new { status = hits.Length > 0 ? "OK" : "ZERO_RESULTS", predictions = hits });
            });

            // The result holds only geometry, while Google's place details also carry the address
            // and other fields.
            app.MapGet("/maps/api/place/details/json", (HttpRequest r) =>
                int.TryParse(r.Query["reference"], NumberStyles.None, CultureInfo.InvariantCulture, out var i) && i < places.Length
                    ? Results.Json(new { status = "OK", result = new { geometry = Geometry(places[i]) } })
                    : Results.Json(new { status = "NOT_FOUND" }));

            app.MapGet("/maps/api/geocode/json", (HttpRequest r) =>
            {
                var ll = r.Query["latlng"].ToString().Split(',');
                if (ll.Length != 2 || !double.TryParse(ll[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var lat)
                    || !double.TryParse(ll[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var lng))
                    return Results.Json(new { status = "INVALID_REQUEST", results = Array.Empty<object>() });
                // Only the one nearest place within MaxGeocodeKm is answered, while Google's
                // reverse geocode gives several results of different precision for a point.
                var near = places.MinBy(p => RouteServer.Km(lat, lng, p.Lat, p.Lng));
                return near != null && RouteServer.Km(lat, lng, near.Lat, near.Lng) <= MaxGeocodeKm
                    ? Results.Json(new { status = "OK", results = new[] { new { formatted_address = near.Address, geometry = Geometry(near) } } })
                    : Results.Json(new { status = "ZERO_RESULTS", results = Array.Empty<object>() });
            });

            app.UseWebSockets();
            app.Map("/socket.io", async ctx =>
            {
                if (!ctx.WebSockets.IsWebSocketRequest) { ctx.Response.StatusCode = 400; return; }
                using var ws = await ctx.WebSockets.AcceptWebSocketAsync();
                try { await RouteServer.Serve(ws, ctx.RequestAborted); }
                catch (Exception e) when (e is WebSocketException or OperationCanceledException) { }
            });

            await app.StartAsync();
            return app;
        }

        static object Geometry(Place p) => new { location = new { lat = p.Lat, lng = p.Lng } };
    }
}
