/*
 * Address and API key of one data-erasure endpoint (development or production).
 */
using System;

namespace CalsaLio.Settings.ClearData
{
    [Serializable]
    public class EndPointConfig
    {
        public string url;
        public string xApiKey;
    }
}
