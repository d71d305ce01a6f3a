// Stand-in for GallaZa's socket.io route server, for running GallaZa on this machine: JSON text
// frames over a WebSocket, stops ordered by nearest neighbour and joined by straight lines.
using System.Globalization;
using System.Net;
using System.Net.WebSockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GallaZa.Servers
{
    public static class RouteServer
    {
        // A stop farther than this from every other stop cannot be reached (ZERO_RESULTS).
        public const double MaxLegMiles = 1000;
        // More stops than this, start included, is TOO_COMPLEX.
        public const int MaxStops = 25;
        public const double AverageMph = 30;
        // The time one step of the search takes, so that its progress can be seen.
        public const int StepMilliseconds = 400;
        public const string Copyright = "Route data: GallaZa stand-in route server";

        static readonly JsonSerializerOptions Relaxed = new() { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        const double EarthKm = 6371.0088, KmPerMile = 1.609344;

        public static double Km(double lat1, double lon1, double lat2, double lon2)
        {
            double r = Math.PI / 180, dLat = (lat2 - lat1) * r, dLon = (lon2 - lon1) * r;
            double a = Math.Pow(Math.Sin(dLat / 2), 2) + Math.Cos(lat1 * r) * Math.Cos(lat2 * r) * Math.Pow(Math.Sin(dLon / 2), 2);
            return 2 * EarthKm * Math.Asin(Math.Min(1, Math.Sqrt(a)));
        }

        record Stop(string Name, double Lat, double Lon);

        static double Miles(Stop a, Stop b) => Km(a.Lat, a.Lon, b.Lat, b.Lon) / KmPerMile;

        public static async Task Serve(WebSocket ws, CancellationToken ct)
        {
            var buffer = new byte[8192];
            var text = new MemoryStream();
            while (ws.State == WebSocketState.Open)
            {
                var res = await ws.ReceiveAsync(buffer, ct);
                if (res.MessageType == WebSocketMessageType.Close)
                {
                    await ws.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, null, ct);
                    break;
                }
                text.Write(buffer, 0, res.Count);
                if (!res.EndOfMessage) continue;
                JsonNode frame = null;
                try { frame = JsonNode.Parse(text.ToArray()); } catch (JsonException) { }
                text.SetLength(0);
                if (frame is JsonObject && (string)frame["type"] == "emit" && (string)frame["event"] == "calc")
                    await Calc(ws, frame, ct);
            }
        }

        static async Task Calc(WebSocket ws, JsonNode frame, CancellationToken ct)
        {
            string ns = (string)frame["ns"];
            List<Stop> stops;
            try
            {
                var loc = frame["args"][0]["locations"];
                stops = new[] { loc["start"] }.Concat(loc["extra"]?.AsArray() ?? new JsonArray())
                    .Select(s => new Stop((string)s["name"], (double)s["lat"], (double)s["lon"])).ToList();
            }
            catch (Exception) { stops = null; }

            int n = stops?.Count ?? 0;
            string reply = stops == null ? Status("INVALID_REQUEST")
                : n > MaxStops ? Status("TOO_COMPLEX")
                : n > 1 && Enumerable.Range(0, n).Any(i => Enumerable.Range(0, n).All(j => j == i || Miles(stops[i], stops[j]) > MaxLegMiles)) ? Status("ZERO_RESULTS")
                : null;

            if (reply == null)
            {
                var route = new List<int> { 0 };
                var left = Enumerable.Range(1, n - 1).ToList();
                while (left.Count > 0)
                {
                    int next = left.MinBy(i => Miles(stops[route[^1]], stops[i]));
                    route.Add(next);
                    left.Remove(next);
                    await Task.Delay(StepMilliseconds, ct);
                    await Send(ws, new { type = "event", ns, @event = "progress", args = new[] { (route.Count - 1) * 100 / (n - 1) + "%" } }, ct);
                }
                if (n == 1) await Send(ws, new { type = "event", ns, @event = "progress", args = new[] { "100%" } }, ct);

                var legs = route.Zip(route.Skip(1), (a, b) => (a: stops[a], b: stops[b], miles: Miles(stops[a], stops[b]))).ToList();
                double miles = legs.Sum(l => l.miles), minutes = Math.Round(miles / AverageMph * 60);
                var html = new StringBuilder("<ol>");
                foreach (var l in legs)
                    html.Append(CultureInfo.InvariantCulture, $"<li>{WebUtility.HtmlEncode(l.a.Name)} to {WebUtility.HtmlEncode(l.b.Name)}: {l.miles:0.0} miles</li>");
                html.Append(CultureInfo.InvariantCulture, $"</ol><p>Total: {miles:0.0} miles, about {minutes:0} minutes</p>");
                reply = JsonSerializer.Serialize(new
                {
                    status = "OK", route, directions = html.ToString(), copyrights = new[] { Copyright },
                    miles = Math.Round(miles, 1), minutes, polylines = legs.Select(l => Encode(l.a, l.b))
                }, Relaxed);
            }
            await Send(ws, new { type = "ack", id = frame["id"], args = new[] { reply } }, ct);
        }

        static string Status(string status) => JsonSerializer.Serialize(new { status }, Relaxed);

        static Task Send(WebSocket ws, object frame, CancellationToken ct) =>
            ws.SendAsync(JsonSerializer.SerializeToUtf8Bytes(frame, Relaxed), WebSocketMessageType.Text, true, ct);

        // Google's encoded polyline format, precision 1e-5.
        static string Encode(params Stop[] points)
        {
            var sb = new StringBuilder();
            long lastLat = 0, lastLon = 0;
            foreach (var p in points)
            {
                long lat = (long)Math.Round(p.Lat * 1e5, MidpointRounding.AwayFromZero), lon = (long)Math.Round(p.Lon * 1e5, MidpointRounding.AwayFromZero);
                Put(sb, lat - lastLat);
                Put(sb, lon - lastLon);
                (lastLat, lastLon) = (lat, lon);
            }
            return sb.ToString();
        }

        static void Put(StringBuilder sb, long v)
        {
            v = v < 0 ? ~(v << 1) : v << 1;
            for (; v >= 0x20; v >>= 5) sb.Append((char)((0x20 | (v & 0x1f)) + 63));
            sb.Append((char)(v + 63));
        }
    }
}
