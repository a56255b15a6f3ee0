/*
 * Drives one avatar choice button. It sets the sprite from the button's sibling-index id and
 * highlights the button when that id matches the profile's avatar. On click it writes the id to
 * the profile, and the profile's change signal then updates the frame on every registered button.
 */
using UnityEngine;
using CalsaLio.Strange;

namespace CalsaLio.Profile.Avatars
{
	public class ChooseAvatarMediator : HButtonMediator<ChooseAvatarButton>
	{
		[Inject]
		private IProfileModel profile;
		[Inject]
		private AvatarsFactory avatarsFactory;
		
		public override void OnRegister()
		{
			base.OnRegister();
			profile.OnAvatar.AddListener(OnChangeCurrentAvatar);
			ConstructButton();
		}
		
		private void ConstructButton()
		{
			Sprite sprite = avatarsFactory.GetAvatar(View.AvatarId);
			View.SetSprite(sprite);
			OnChangeCurrentAvatar(profile.Avatar);
		}
		
		private void OnChangeCurrentAvatar(int avatarId)
		{
			View.IsCurrent = avatarId == View.AvatarId;
		}
		
		protected override void OnClick()
		{
			profile.Avatar = View.AvatarId;
		}
		
		public override void OnRemove()
		{
			base.OnRemove();
			profile.OnAvatar.RemoveListener(OnChangeCurrentAvatar);
		}
	}
}
