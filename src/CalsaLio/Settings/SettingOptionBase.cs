/*
 * Empty mediated view type with no members of its own.
 */
using strange.extensions.mediation.impl;

namespace CalsaLio.Settings
{
	public class SettingOptionBase : View
	{}
}
