/*
 * Defines four location modes, and a variable holds one of them at a time.
 */
namespace GallaZa
{
	public enum LocationsMode
	{
		Normal,
		Editing,
		Deleting,
		Favourites
	}
}
