/*
 * SQLite settings row keyed uniquely by its string key.
 */
using Android.Gms.Maps.Model;
using SQLite;

namespace GallaZa
{
	public class DbSetting
	{
		[PrimaryKey]
		public string Key { get; set; }
		public string Value { get; set; }
	}
}
