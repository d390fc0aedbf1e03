/*
 * Gives one shared client configuration, created on first use from flexflow.cfg in the
 * application's base directory. It adds line, station and SPLOGGING keys to the common connection
 * keys.
 */
using System;

namespace ElteVo.ConfigInfo
{
    public class FFClientConfigInfo : AbstractFlexFlowConfigInfo
    {
        private static string configFileName = AppDomain.CurrentDomain.BaseDirectory + "flexflow.cfg";
        private static FFClientConfigInfo defaultFFClientConfigInfo = null;
        private FFClientConfigInfo(string fileName)
            : base(fileName)
        {
        }
        /// <summary>
        /// Get the default client configuration
        /// </summary>
        public static FFClientConfigInfo ClientConfig
        {
            get
            {
                // The instance is built only on the first read, and later reads return the same
                // object, so all callers share one set of in-memory values.
                if (defaultFFClientConfigInfo == null)
                {
                    defaultFFClientConfigInfo = new FFClientConfigInfo(configFileName);
                }
                return defaultFFClientConfigInfo;
            }
        }

        #region Client Specific Property
        public string LineId
        {
            set
            {
                cc["LINE_ID"] = value;
            }
            get
            {
                return cc["LINE_ID"];
            }
        }

        public string StationID
        {
            set
            {
                cc["STATION_ID"] = value;
            }

            get
            {
                return cc["STATION_ID"];
            }
        }

        public bool IsSpLogging
        {
            set
            {
                cc["SPLOGGING"] = value.ToString();
            }
            get
            {
                // The flag is stored as the text bool.ToString gives, "True" or "False"; a missing
                // key reads as an empty string, which bool.Parse rejects with a FormatException.
                return bool.Parse(cc["SPLOGGING"]);
            }
        }
        #endregion
        public override string ToString()
        {
            return base.ToString();
        }
    }
}
