using SQLite;

namespace GallaZa
{
	/// <summary>
	/// One consumed in-app purchase and the locations it added.
	/// </summary>
	public class DbPurchase
	{
		[PrimaryKey, AutoIncrement]
		public int Id { get; set; }
		public string Token { get; set; }
		public string ProductId { get; set; }
		public string DeveloperPayload { get; set; }
		public string PackageName { get; set; }
		public string OrderId { get; set; }
		public string PurchaseTime { get; set; }
		public string PurchaseState { get; set; }
		public int Locations { get; set; }
	}
}
