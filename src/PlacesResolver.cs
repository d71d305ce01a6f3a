/*
 * Queries the Google Maps web APIs for place autocomplete, place details and reverse geocoding,
 * and returns Place models. Each request is built by GenerateUri and then sent by
 * GetJsonGoogleApiResult on one static HttpClient, which parses the body into a JObject.
 * Autocomplete returns places whose descriptions are known at once, while their coordinates arrive
 * through a separate details request per place. ReverseGeocode instead returns a place whose
 * location is already resolved. A null JSON result leads to a null return at each level.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Android.Content;
using Android.Gms.Maps.Model;
using Newtonsoft.Json.Linq;

namespace GallaZa
{
    public class PlacesResolver
    {
        private readonly string _key;
        /// <summary>
        /// Shared by every instance and built once in the static constructor, so the default
        /// Referer header applies to all requests.
        /// </summary>
        private static readonly HttpClient _http;

        static PlacesResolver()
        {
            _http = new HttpClient();
            _http.DefaultRequestHeaders.Referrer = new UriBuilder { Scheme = Uri.UriSchemeHttp, Host = "www.mapsapp.example" }.Uri;
        }

        public PlacesResolver(Context context)
        {
            // The apikey resource is stored reversed; reversing its characters gives the key that
            // is appended to requests made with addKey set.
            _key = new string(context.Resources.GetString(Resource.String.apikey).Reverse().ToArray());
        }

        /// <summary>
        /// Only the scheme, host and port of the base URI are used, and the path is fixed;
        /// GALLAZA_MAPS_API, when set, replaces the default base. E.g. placeApi "geocode", apiQuery
        /// "latlng=1,2", sensor true and addKey false give
        /// /maps/api/geocode/json?latlng=1,2&amp;sensor=true; ToLower is needed because
        /// bool.ToString gives "True".
        /// </summary>
        private Uri GenerateUri(string placeApi, string apiQuery, bool sensor, bool addKey)
        {
            var api = new Uri(Environment.GetEnvironmentVariable("GALLAZA_MAPS_API") ?? "https://maps.googleapis.com");
            return new UriBuilder
            {
                Scheme = api.Scheme,
                Host = api.Host,
                Port = api.Port,
                Path = string.Format("maps/api/{0}/json", placeApi),
                Query = string.Format("{0}&sensor={1}{2}", apiQuery, sensor.ToString().ToLower(), !addKey ? string.Empty : string.Format("&key={0}", _key))
            }.Uri;
        }

        /// <summary>
        /// Every failure, whether network, non-success status or unparsable body, is swallowed and
        /// returned as null, so callers must treat null as no result. Its continuations, and those
        /// of GetLocation, run off the UI thread, so a caller blocking there on a Location task
        /// still sees it complete.
        /// </summary>
        private async Task<JObject> GetJsonGoogleApiResult(string placeApi, string apiQuery, bool sensor, bool addKey)
        {
            try
            {
                // Dispatch HTTP request
                var httpResponse = await _http.GetAsync(GenerateUri(placeApi, apiQuery, sensor, addKey)).ConfigureAwait(false);

                httpResponse.EnsureSuccessStatusCode();

                // Get result from HTTP response
                return JObject.Parse(await httpResponse.Content.ReadAsStringAsync().ConfigureAwait(false));
            }
            catch(Exception)
            {
            }

            return null;
        }

        private async Task<LatLng> GetLocation(string reference)
        {
            // Dispatch HTTP request
            var jsonResult = await GetJsonGoogleApiResult("place/details", string.Format("reference={0}", reference), false, true).ConfigureAwait(false);

            // A status other than OK comes with no result, which gives null like a failed request.
            var location = jsonResult == null || jsonResult["result"] == null ? null : jsonResult["result"]["geometry"]["location"];

            return location == null ? null : new LatLng(location["lat"].Value<double>(), location["lng"].Value<double>());
        }

        private Place CreatePlace(JToken p)
        {
            var model = new Place();

            model.Description = p["description"].ToString();

            // The details request starts here and is not awaited, so Location is a pending task
            // that the caller awaits later, with one request per prediction.
            model.Location = GetLocation(p["reference"].ToString());

            return model;
        }

        public async Task<IEnumerable<Place>> Autocomplete(string address)
        {
            var jsonResult = await GetJsonGoogleApiResult("place/autocomplete", string.Format("input={0}", Uri.EscapeDataString(address ?? string.Empty)), false, true);

            // Select is deferred, so CreatePlace, and with it each details request, runs only when
            // the sequence is enumerated, and again on every further enumeration.
            return jsonResult == null ? null : jsonResult["predictions"].Select(CreatePlace);
        }

        public async Task<Place> ReverseGeocode(LatLng latLng, bool sensor)
        {
            Place placeResult = null;

            // InvariantCulture keeps the decimal separator a point on any device locale, e.g.
            // 51.5,-0.12; no key is sent to this endpoint, and the caller's sensor flag is passed
            // through.
            var jsonResult = await GetJsonGoogleApiResult("geocode", string.Format(CultureInfo.InvariantCulture, "latlng={0},{1}", latLng.Latitude, latLng.Longitude), sensor, false);

            // Parse json and return results
            if (jsonResult != null)
            {
                // Only the first result is used; an empty results array leaves placeResult null.
                var result = jsonResult["results"].FirstOrDefault();

                if (result != null)
                {
                    var geometry = result["geometry"]["location"];

                    placeResult = new Place
                    {
                        Location = new LatLng(geometry["lat"].Value<double>(), geometry["lng"].Value<double>()).ToCompletedTask(),
                        Description = result["formatted_address"].ToString()
                    };
                }
            }

            return placeResult;
        }
    }
}
