/*
 * Keeps one SQLite database file on external storage for settings, saved locations, route
 * directions and route line points, and offers async reads and writes over it. A caller builds an
 * instance and then awaits Initialize or SetupDatabase to create the tables. SetupDatabase also
 * seeds default settings and stores the context that PurgeOlderLocations needs to read its limits,
 * so it must run before any call that purges. Each location carries current, recent and favourite
 * flags. Storing, promoting or demoting a location changes those flags or replaces its row, and a
 * purge then trims each list and deletes rows left with no flag.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Maps.Model;
using Android.OS;
using Android.Preferences;
using SQLite;

namespace GallaZa
{
	public class DataAccess : IDisposable
	{
		/// <summary>
		/// Null until SetupDatabase assigns it; only PurgeOlderLocations reads it.
		/// </summary>
		private ContextWrapper _context;
		private readonly SQLiteAsyncConnection _conn;

		public DataAccess()
		{
			// Every instance opens the same file in the root of external storage.
			_conn = new SQLiteAsyncConnection(Path.Combine(
				Android.OS.Environment.ExternalStorageDirectory.Path, "GallaZa.db"
				), false);
		}

		public SQLiteAsyncConnection Database { get { return _conn; } }

		/// <summary>
		/// Creates only the purchase table and returns the instance so the call can be chained
		/// after construction.
		/// </summary>
		public async Task<DataAccess> Initialize()
		{
			await _conn.CreateTableAsync<DbPurchase>();
			return this;
		}

		public void Dispose()
		{
			// The connection is shared with every DataAccess on the same file; holding its lock
			// keeps other statements off it while it closes.
			using (_conn.GetConnection().Lock())
				_conn.CloseAsync().Wait();
		}

		/// <summary>
		/// Each property runs a fresh query on every read; a missing or empty setting yields 0,
		/// false or null through the typed getters below.
		/// </summary>
		public Task<int> VersionSetting { get { return GetIntSetting(Settings.Version); } }
		public Task<int> CreditsSetting { get { return GetIntSetting(Settings.Credits); } }
		public Task<bool> DirtySetting { get { return GetBoolSetting(Settings.Dirty); } }
		public Task<string> DirectionsSetting { get { return GetSetting(Settings.Directions); } }
		public Task<string> CopyrightsSetting { get { return GetSetting(Settings.Copyrights); } }
		public Task<double> MilesSetting { get { return GetDoubleSetting(Settings.Miles);} }
		public Task<double> MinutesSetting { get { return GetDoubleSetting(Settings.Minutes);} }

		/// <summary>
		/// Current locations are ordered by their slot number, ascending; the other lists use the
		/// default ordering with the highest Id first.
		/// </summary>
		public Task<List<DbLocation>> CurrentLocations { get { return GetOrderedLocations(l => l.IsCurrent, q => q.OrderBy(l => l.CurrentIndex)); } }
		public Task<List<DbLocation>>  RecentLocations { get { return GetOrderedLocations(l => l.IsRecent); } }
		public Task<List<DbLocation>> FavouriteLocations { get { return GetOrderedLocations(l => l.IsFavourite); } }
		public Task<List<DbLocation>> UnusedLocations { get { return GetOrderedLocations(l => l.IsCurrent == false && l.IsRecent == false && l.IsFavourite == false); } }

		public Task<List<DbDirection>> AllDirections { get { return _conn.Table<DbDirection>().ToListAsync(); } }
		public Task<List<DbLinePoint>> AllLinePoints { get { return _conn.Table<DbLinePoint>().ToListAsync(); } }


		/// <summary>
		/// Default settings are written only for keys that have no row yet, so values already
		/// stored are never overwritten. Any SQLiteException ends setup silently, which can leave
		/// some defaults unwritten.
		/// </summary>
		public async Task SetupDatabase(ContextWrapper context)
		{
			_context = context;
			
			try
			{
				// Create the tables.
				await _conn.CreateTablesAsync<DbSetting, DbLocation, DbLinePoint, DbDirection>();
				var packageInfo = _context.PackageManager.GetPackageInfo(_context.PackageName, PackageInfoFlags.MatchDefaultOnly);
				await Task.WhenAll(
					SetSettingIfNotSet(Settings.Version, packageInfo.VersionCode),
					SetSettingIfNotSet(Settings.Credits, 10),
					SetSettingIfNotSet(Settings.Dirty, true),
					SetSettingIfNotSet(Settings.Directions, String.Empty),
					SetSettingIfNotSet(Settings.Copyrights, String.Empty),
					SetSettingIfNotSet(Settings.Miles, 0),
					SetSettingIfNotSet(Settings.Minutes, 0)
				);
			}
			catch (SQLiteException) { }
		}


		private async Task SetSettingIfNotSet(string key, object value) 
		{
			if (await IsSetting(key) == false) {
				await SetSetting(key, value);
			}
		}


		private Task<DbSetting> GetRawSetting(string key)
		{
			return _conn.Table<DbSetting>().Where(s => s.Key == key).FirstOrDefaultAsync();
		}
		public async Task<bool> IsSetting(string key)
		{
			var setting = await GetRawSetting(key);
			return setting != null;
		}
		public async Task<string> GetSetting(string key)
		{
			var setting = await GetRawSetting(key);
			return setting == null ? null : setting.Value;
		}
		public async Task<int> GetIntSetting(string key)
		{
			var setting = await GetSetting(key);
			// Values go in through ToString and come back through Convert, so text that does not
			// parse raises FormatException here rather than returning 0.
			return String.IsNullOrEmpty(setting) ? 0 : Convert.ToInt32(setting);
		}
		public async Task<double> GetDoubleSetting(string key)
		{
			var setting = await GetSetting(key);
			return String.IsNullOrEmpty(setting) ? 0 : Convert.ToDouble(setting);
		}
		public async Task<bool> GetBoolSetting(string key)
		{
			var setting = await GetSetting(key);
			return String.IsNullOrEmpty(setting) ? false : Convert.ToBoolean(setting);
		}
		/// <summary>
		/// Works as an upsert: it rewrites the Value of an existing row or inserts a new row for
		/// the key. A SQLiteException is swallowed and leaves the stored value as it was.
		/// </summary>
		public async Task SetSetting(string key, object value)
		{
			try
			{
				var setting = await GetRawSetting(key);
				if (setting != null)
				{
					setting.Value = value.ToString();
					await _conn.UpdateAsync(setting);
				}
				else
				{
					await _conn.InsertAsync(new DbSetting { Key = key, Value = value.ToString() });
				}
			}
			catch (SQLiteException) { }
		}


		/// <summary>
		/// The filter and the ordering are both applied to the table query before ToListAsync runs
		/// it.
		/// </summary>
		private Task<List<DbLocation>> GetOrderedLocations(Expression<Func<DbLocation, bool>> filter, Func<AsyncTableQuery<DbLocation>, AsyncTableQuery<DbLocation>> orderFunc)
		{
			var query = _conn.Table<DbLocation>().Where(filter);
			return orderFunc(query).ToListAsync();
		}
		private Task<List<DbLocation>> GetOrderedLocations(Expression<Func<DbLocation, bool>> filter)
		{
			return GetOrderedLocations(filter, q => q.OrderByDescending(l => l.Id));
		}
		private Task<List<DbLocation>> FindLocations(Expression<Func<DbLocation, bool>> filter)
		{
			return _conn.Table<DbLocation>().Where(filter).ToListAsync();
		}
		/// <summary>
		/// Loads every match and then keeps the first one in memory; returns null when nothing
		/// matches.
		/// </summary>
		private async Task<DbLocation> FindLocation(Expression<Func<DbLocation, bool>> filter)
		{
			var matches = await FindLocations(filter);
			return matches.FirstOrDefault();
		}
		public Task<DbLocation> FindLocation(string description)
		{
			return FindLocation(l => l.Description == description);
		}
		/// <summary>
		/// Coordinates must match exactly as doubles.
		/// </summary>
		public Task<DbLocation> FindLocation(double latitude, double longitude)
		{
			return FindLocation(l => l.Latitude == latitude && l.Longitude == longitude);
		}
		/// <summary>
		/// Only current locations are searched, so a recent or favourite row with a stale index is
		/// never returned.
		/// </summary>
		public Task<DbLocation> FindLocation(int index)
		{
			return FindLocation(l => l.IsCurrent && l.CurrentIndex == index);
		}



		/// <summary>
		/// Whatever occupies the slot is cleared or deleted first. An existing row found by
		/// description or by coordinates is then deleted and reinserted with its other flags kept,
		/// while a new row starts as recent. If a SQLiteException occurs, the location built so far
		/// is returned even though it may not be stored.
		/// </summary>
		public async Task<DbLocation> StoreLocation(string description, double latitude, double longitude, int index)
		{
			DbLocation location = null;
			try
			{
				await RemoveCurrentLocation(index);

				// hits[0] is the description match, so when both lookups succeed on different rows
				// only that row is reused.
				var hits = await Task.WhenAll(FindLocation(description), FindLocation(latitude, longitude));
				var match = hits.Where(l => l != null).FirstOrDefault();
				if (match != null) {
					await _conn.DeleteAsync(match);
					location = match;
				}
				else { 
					location = new DbLocation
					{
						Description = description,
						Latitude = latitude,
						Longitude = longitude,
						IsRecent = true
					};
				}

				location.IsCurrent = true;
				location.CurrentIndex = index;
				await _conn.InsertAsync(location);

				await PurgeOlderLocations();
				return location;
			}
			catch(SQLiteException) {
				return location;
			}
		}

		/// <summary>
		/// Renumbers the current locations contiguously in their existing order. If slot 0 is empty
		/// the numbering starts at 1 to keep it free: indices 0,3,7 become 0,1,2, while 2,5 become
		/// 1,2.
		/// </summary>
		public async Task ReIndexCurrentLocations()
		{
			var locations = await CurrentLocations;
			var emptyDepot = !locations.Any() || locations.First().CurrentIndex > 0;
			if(locations.Count > 0) {
				await Task.WhenAll(locations.Select((location, index) => {
					location.CurrentIndex = index + (emptyDepot ? 1 : 0);
					return _conn.UpdateAsync(location);
				}));
			}
		}

		/// <summary>
		/// Each element of map is a position in the ordered current list, and its own position in
		/// map becomes the new index. For example, map [2,0,1] gives the third location index 0.
		/// Locations that map leaves out keep their index, and a position past the end throws.
		/// </summary>
		public async Task ReIndexCurrentLocations(IEnumerable<int> map)
		{
			var locations = await CurrentLocations;
			await Task.WhenAll(map.Select((oldIndex, newIndex) => {
				var location = locations[oldIndex];
				location.CurrentIndex = newIndex;
				return _conn.UpdateAsync(location);
			}));
		}

		/// <summary>
		/// A row that is also recent or favourite is kept with its current flag and index cleared;
		/// any other row is deleted. Returns whether the slot was occupied.
		/// </summary>
		public async Task<bool> RemoveCurrentLocation(int index)
		{
			try
			{
				var location = await FindLocation(index);
				if (location != null)
				{
					if (location.IsRecent || location.IsFavourite)
					{
						location.IsCurrent = false;
						location.CurrentIndex = 0;
						await _conn.UpdateAsync(location);
					}
					else
					{
						await _conn.DeleteAsync(location);
					}
				}
				return location != null;
			}
			catch (SQLiteException) {
				return false;
			}
		}

		/// <summary>
		/// Matches by description only and returns false when no row has it.
		/// </summary>
		public async Task<bool> StoreFavouriteLocation(string description)
		{
			try
			{
				// Find and promote the location.
				var location = await FindLocation(description);
				if(location != null) {
					location.IsFavourite = true;
					
					// Replace the row rather than updating it. This 
					// will refresh the creation time for set purging.
					await _conn.DeleteAsync(location);
					await _conn.InsertAsync(location);
					await PurgeOlderLocations();
				}
				return location != null;
			}
			catch(SQLiteException) {
				return false;
			}
		}

		public async Task<bool> RemoveFavouriteLocation(string description)
		{
			try
			{
				// Find and demote the location.
				var location = await FindLocation(description);
				if(location != null) {

					// If the location is recent or current we will 
					// remain in the database but will not be a favourite.
					if(location.IsRecent || location.IsCurrent) {
						location.IsFavourite = false;
						await _conn.UpdateAsync(location);
					}
					else {
						await _conn.DeleteAsync(location);
					}
				}
				return location != null;
			}
			catch(SQLiteException) {
				return false;
			}
		}

		/// <summary>
		/// The limits come from shared preference strings, and a missing or non-numeric value means
		/// 50. Lists beyond their limit lose the flag from their oldest entries by Id. Unused rows
		/// are deleted last so that entries trimmed here are removed in the same pass: with 52
		/// recents, the two lowest-Id rows lose the recent flag and are deleted if nothing else
		/// flags them.
		/// </summary>
		private async Task PurgeOlderLocations()
		{
			try
			{
				var numRecents = PreferenceManager.GetDefaultSharedPreferences(_context).GetString("numRecents", String.Empty);
				var numFavourites = PreferenceManager.GetDefaultSharedPreferences(_context).GetString("numFavourites", String.Empty);
				int maxRecents, maxFavourites;
				if (!Int32.TryParse(numRecents, out maxRecents)) maxRecents = 50;
				if (!Int32.TryParse(numFavourites, out maxFavourites)) maxFavourites = 50;

				var recentTasks = (await RecentLocations).Skip(maxRecents).Select(l => { l.IsRecent = false; return _conn.UpdateAsync(l); }).ToArray();
				if(recentTasks.Length > 0) {
					await Task.WhenAll(recentTasks);
				}

				var favouriteTasks = (await FavouriteLocations).Skip(maxFavourites).Select(l => { l.IsFavourite = false; return _conn.UpdateAsync(l); }).ToArray();
				if(favouriteTasks.Length > 0) {
					await Task.WhenAll(favouriteTasks);
				}

				var unusedTasks = (await UnusedLocations).Select(l => _conn.DeleteAsync(l)).ToArray();
				if(unusedTasks.Length > 0) {
					await Task.WhenAll(unusedTasks);
				}
			}
			catch(SQLiteException) { }
		}

		/// <summary>
		/// Drops and recreates the table so only the new directions remain, inserted in input
		/// order.
		/// </summary>
		public async Task StoreDirections(IEnumerable<string> directions)
		{
			await _conn.DropTableAsync<DbDirection>();
			await _conn.CreateTableAsync<DbDirection>();
			await _conn.InsertAllAsync(directions.Select(direction => new DbDirection { Text = direction }));
		}

		/// <summary>
		/// Flattens every polyline into points tagged with the polyline's position: lines of 3 and
		/// 2 points give 5 rows with LineNumber 0,0,0,1,1.
		/// </summary>
		public async Task StoreRouteLines(IEnumerable<PolylineOptions> routeLines)
		{
			await _conn.DropTableAsync<DbLinePoint>();
			await _conn.CreateTableAsync<DbLinePoint>();
			await _conn.InsertAllAsync(routeLines.SelectMany((l, index) => l.Points.Select(p => new DbLinePoint {
				LineNumber = index,
				Latitude = p.Latitude,
				Longitude = p.Longitude
			})));
		}
	}
}
