/*
 * Gives one shared parser configuration, read from parser.cfg in the directory of the executing
 * assembly. It adds service name, interval and FFVERSION keys to the common connection keys. The
 * interval is kept in seconds in the file but handed out in milliseconds.
 */
using System;
using System.IO;
using System.Reflection;
using ElteVo.Utils;

namespace ElteVo.ConfigInfo
{
    public class FFParserConfigInfo : AbstractFlexFlowConfigInfo
    {
        private static string configFileName ="parser.cfg";
        private static FFParserConfigInfo defaultFFParserConfigInfo = null;
        private FFParserConfigInfo(string fileName)
            : base(fileName)
        {
            // The base constructor has already loaded the file by this point, so this logs the
            // path that was read.
            Logger.WriteLog(fileName);
        }

        /// <summary>
        /// Get the default parser configuration
        /// </summary>
        public static FFParserConfigInfo ParserConfig
        {
            get
            {
                if (defaultFFParserConfigInfo == null)
                {
                    string assemblyDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                    // The assembly's location, not the working directory, fixes where parser.cfg
                    // is looked for.
                    defaultFFParserConfigInfo = new FFParserConfigInfo(assemblyDirectory+Path.DirectorySeparatorChar+configFileName);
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
                // Null or empty is refused when set, while the getter falls back to a placeholder
                // name when the stored value is missing.
                if (Tools.IsNullOrEmpty(value))
                {
                    throw new Exception("Service's name setting do not allow as null or empty.");
                }

                cc["SERVICE_NAME"] = value;

            }
            get
            {
                string serviceName = cc["SERVICE_NAME"];
                if (Tools.IsNullOrEmpty(serviceName))
                    serviceName ="UnkownServiceNameForParser";
                return serviceName;

            }
        }

        public int Interval
        {
            set
            {
                // Values outside 3 to 3600 seconds are not rejected: 3 is stored instead and a log
                // line is written.
                if (value < 3 || value > 3600)
                {
                    cc["INTERVAL"] = 3.ToString();
                    Logger.WriteLog("The Interval is out of range(3s-3600s),it will be set to 3s.");
                }
                else
                {
                    cc["INTERVAL"] = value.ToString();
                }
            }

            get
            {
                int seconds;
                try
                {
                    // Missing or non-numeric text falls back to 3 seconds, and the stored value is
                    // not range-checked here, so a stored 5000 comes back as 5000000.
                    seconds = int.Parse(cc["INTERVAL"]);
                }
                    catch
                {
                    seconds = 3;
                }

                // Seconds become milliseconds, so a stored 10 returns 10000.
                return seconds*1000;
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
