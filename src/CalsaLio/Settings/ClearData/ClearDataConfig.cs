/*
 * Settings for the data-erasure request: whether the feature is offered, a JSON template, and
 * separate dev and prod endpoints. The endpoint's url and API key are picked by
 * Debug.isDebugBuild.
 */
using System;
using UnityEngine;
using CalsaLio.Config;

namespace CalsaLio.Settings.ClearData
{
	[Serializable]
	public class ClearDataConfig : AbstractConfig
	{
		private const string ENDPOINT = "/opengdpr-request";
		public const string ERASURE = "erasure";
		public const string X_API_KEY = "x-api-key";
		
		[SerializeField]
		private bool isAvailable;
		[SerializeField]
		private EndPointConfig devEndPointConfig;
		[SerializeField]
		private EndPointConfig prodEndPointConfig;
		[SerializeField]
		private string jsonTemplate;
		
		public bool IsAvailable { get { return isAvailable; } }
		private string Url
		{
			// isDebugBuild is true in the editor and in development builds, so those use the dev
			// endpoint.
			get { return Debug.isDebugBuild ? devEndPointConfig.url : prodEndPointConfig.url; }
		}        
		public string EndpointUrl
		{
			// A chosen base url U gives U/opengdpr-request.
			get { return Url + ENDPOINT; }
		}
		public string XApiKey
		{
			get
			{
				return Debug.isDebugBuild ? devEndPointConfig.xApiKey : prodEndPointConfig.xApiKey;
			}
		}
		public string JsonTemplate { get { return jsonTemplate; } }
	}
}
