/*
 * Keeps the current-avatar image in step with the profile. It listens for avatar changes and also
 * applies the stored avatar once at registration, because the signal fires only when the avatar is
 * set.
 */
using CalsaLio.Strange;

namespace CalsaLio.Profile.Avatars
{
	public class CurrentAvatarMediator : HMediator<CurrentAvatarView>
	{
		[Inject]
		private IProfileModel profile;
		[Inject]
		private AvatarsFactory avatarsFactory;
		
		public override void OnRegister()
		{
			profile.OnAvatar.AddListener(ChangeAvatarSprite);
			ChangeAvatarSprite(profile.Avatar);
		}
		
		private void ChangeAvatarSprite(int avatarID)
		{
			var sprite = avatarsFactory.GetAvatar(avatarID);
			View.SetSprite(sprite);
		}
		
		public override void OnRemove()
		{
			profile.OnAvatar.RemoveListener(ChangeAvatarSprite);
		}
	}
}
