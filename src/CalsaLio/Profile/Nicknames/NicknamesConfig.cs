/*
 * Config asset that makes random nicknames from a name list and an optional number suffix.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using CalsaLio.Config;

namespace CalsaLio.Profile.Nicknames
{
	[CreateAssetMenu(fileName = "NicknamesConfig.asset", menuName = "CalsaLio/Social/NicknamesConfig")]
	public class NicknamesConfig : AbstractConfig
	{
		[SerializeField]
		private List<string> nicknames;
		
		[SerializeField]
		private int minNumberSuffix;
		[SerializeField]
		private int maxNumberSuffix;
		
		public string GetRandomNickname()
		{
			string rndNickname = string.Empty;
			
			if (nicknames.Count > 0)
				rndNickname += nicknames[Random.Range(0, nicknames.Count)];
				
			// Integer Random.Range excludes the max, so min 1 and max 100 give 1 to 99, as in "Fox
			// 42". No suffix is added when min is not below max.
			if (minNumberSuffix < maxNumberSuffix)
				rndNickname += " " + Random.Range(minNumberSuffix, maxNumberSuffix);
			
			return rndNickname;
		}
		
		[ContextMenu("LoadFromFile")]
		public void LoadFromFile()
		{
			TextAsset textAsset = Resources.Load("NicknamesList") as TextAsset;
			
			if (textAsset == null)
				return;
			
			// Splits on commas, trims spaces and then quotes, and drops empty entries, so ' "Fox",
			// Owl,' gives Fox and Owl. A missing resource leaves the list unchanged.
			nicknames = textAsset.text.Split(',')
				.Select(q => q.Trim().Trim('\"'))
				.Where(q => !string.IsNullOrEmpty(q))
				.ToList();
		}
	}
}
