/*
 * Stores the player's nickname and avatar index in HPlayerPrefs and dispatches a signal on each
 * write. Init fills only missing values: a random nickname from the nicknames config and a random
 * avatar index below the avatar count. Nickname writes are trimmed, and a blank value keeps the
 * stored nickname.
 */
using UnityEngine;
using JetBrains.Annotations;
using CalsaLio.Utils;
using CalsaLio.Config;
using CalsaLio.Profile;
using CalsaLio.Utils.PlayerPrefs;
using CalsaLio.Profile.Nicknames;
using CalsaLio.Profile.Avatars;

namespace CalsaLio.Profile
{
	[UsedImplicitly]
	public class ProfileModel : IProfileModel
	{
		private const string NICKNAME_KEY = "CalsaLio.Profile.Nickname";
		private const string AVATAR_KEY = "CalsaLio.Profile.Avatar";
		
		[Inject]
		private IConfigService config;
		[Inject]
		private AvatarsFactory avatarsFactory;
		
		[Inject]
		public NicknameChangedSignal OnNickname { get; private set; }
		[Inject]
		public AvatarChangedSignal OnAvatar { get; private set; }
		
		public string Nickname
		{
			get { return HPlayerPrefs.GetString(NICKNAME_KEY); }
			set
			{
				string validatedValue = GetValidatedNickname(value);
				HPlayerPrefs.SetString(NICKNAME_KEY, validatedValue);
				
				OnNickname.Dispatch(validatedValue);
			}
		}
		
		public int Avatar
		{
			get { return HPlayerPrefs.GetInt(AVATAR_KEY); }
			set
			{
				HPlayerPrefs.SetInt(AVATAR_KEY, value);
				
				OnAvatar.Dispatch(value);
			}
		}
		
		public void Init()
		{
			Debug.Log("[Profile] Initializing...");
			
			if (!HPlayerPrefs.HasKey(NICKNAME_KEY))
				Nickname = config.GetConfig<NicknamesConfig>().GetRandomNickname();
			
			if (!HPlayerPrefs.HasKey(AVATAR_KEY))
				Avatar = UnityEngine.Random.Range(0, avatarsFactory.AvatarsCount);
		}
		
		private string GetValidatedNickname(string value)
		{
			string nickname = value.Trim();
			// For example, "  Ana " stores "Ana", while "   " re-stores and re-dispatches the
			// current nickname.
			return string.IsNullOrEmpty(nickname) ? Nickname : nickname;
		}
	}
}
