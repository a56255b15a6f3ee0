/*
 * Serializable request body; its field names are used as the JSON keys exactly as written.
 */
using System;

namespace CalsaLio.Settings.ClearData
{
	[Serializable]
	public class EndpointJson
	{
		public string subject_request_type;
		public DateTime submitted_time;
		public string hbi_user_id;
		public string hbi_project;
		public string callback_url;
		public string hbi_bundle_name;
	}
}
