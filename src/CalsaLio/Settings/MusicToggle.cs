/*
 * Toggle view for turning music on or off.
 */
using CalsaLio.Strange;

namespace CalsaLio.Settings
{
	public class MusicToggle : HToggle
	{ }
}
