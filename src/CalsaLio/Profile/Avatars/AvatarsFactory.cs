/*
 * Holds the inspector-assigned avatar sprites. An avatar id is an index into that array, and ids
 * at or past its length give null.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

namespace CalsaLio.Profile.Avatars
{
	public class AvatarsFactory : View
	{
		[SerializeField]
		private Sprite[] avatars;

		public int AvatarsCount { get { return avatars.Length; } }

		public Sprite GetAvatar(long avatarId)
		{
			return avatarId < AvatarsCount ? avatars[avatarId] : null;
		}
	}
}
