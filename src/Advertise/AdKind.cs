/*
 * Ad kinds; AdManager.Request shows the first provider whose IsKind matches.
 */
namespace Advertise
{
	public enum AdKind
	{
		Video,
		Apps,
		Interstitial
	}
}
