using System;
using System.IO;
using System.Reflection;
using ElteVo.Utils;

namespace ElteVo.ConfigInfo
{
    /// <summary>
    /// Process-wide parser settings read from parser.cfg in the assembly's directory.
    /// </summary>
    public class FFParserConfigInfo : AbstractFlexFlowConfigInfo
    {
        private static string configFileName ="parser.cfg";
        private static FFParserConfigInfo defaultFFParserConfigInfo = null;
        private FFParserConfigInfo(string fileName)
            : base(fileName)
        {
            Logger.WriteLog(fileName);
        }

        /// <summary>
        /// Get the default parser configuration
        /// </summary>
        public static FFParserConfigInfo ParserConfig
        {
            get
            {
                // CodeBase is a URI, so the directory part keeps its "file:" prefix.
                string lpath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().CodeBase);
                // This runs on every access and prefixes the stored name again each time; only the
                // first call's value reaches the constructor.
                configFileName = lpath+Path.DirectorySeparatorChar+configFileName;
                if (defaultFFParserConfigInfo == null)
                {
                    defaultFFParserConfigInfo = new FFParserConfigInfo(configFileName);
                }
                return defaultFFParserConfigInfo;
            }
        }

        #region Parser Specific Property
        /// <summary>
        /// Service name
        /// </summary>
        public string ServiceName
        {
            set
            {
                if (Tools.IsNullOrEmpty(value))
                {
                    throw new Exception("Service's name setting do not allow as null or empty.");
                }

                cc["SERVICE_NAME"] = value;

            }
            get
            {
                string tmp = cc["SERVICE_NAME"];
                // The indexer never returns null, so a missing key gives an empty string rather
                // than this fallback.
                if (tmp == null)
                    tmp ="UnkownServiceNameForParser";
                return tmp;

            }
        }

        public int Interval
        {
            set
            {
                // Out-of-range values are stored as 3, though the log message says 5.
                if (value < 3 || value > 3600)
                {
                    cc["INTERVAL"] = 3.ToString();
                    Logger.WriteLog("The Interval is out of range(3s-3600s),it will be set to 5s.");
                }
                else
                {
                    cc["INTERVAL"] = value.ToString();
                }
            }

            // Stored in seconds, returned in milliseconds: a stored "10" returns 10000; unreadable
            // values fall back to 3000.
            get
            {
                int ret;
                try
                {
                    ret = int.Parse(cc["INTERVAL"]);
                }
                    catch
                {
                    ret = 3;
                }

                return ret*1000;
            }

     

        }

        public string FFVersion
        {
            set
            {
                
                cc["FFVERSION"] = value;

            }
            get
            {
               
                return cc["FFVERSION"];
              

            }
        }
        #endregion

        public override string ToString()
        {
            return base.ToString();
        }

  }
}
