/*
 * Tests the settings library against real files on disk. ConnectionConfig files and format files
 * go to temporary paths. The client and parser settings go to the fixed places their static
 * properties read from. Each test writes its input with Settings or TempFile, reads it through the
 * library, changes and saves it, and then reloads it to check what reached disk. The parser test
 * also deletes flexflow.log and reads it back, which checks the logging.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using ElteVo.ConfigInfo;
using Xunit;

namespace ElteVo.ConfigInfo.Tests
{
    /// <summary>
    /// One test a job, through the library's own classes and the files they read.
    /// </summary>
    public class ConfigTests
    {
        /// <summary>
        /// The test writes flexflow.cfg here and reads flexflow.log from here.
        /// </summary>
        private static readonly string BaseDirectory = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// An appSettings file as ConnectionConfig writes it, from key, value pairs.
        /// </summary>
        private static string Settings(params string[] keyValues)
        {
            StringBuilder xml = new StringBuilder("<ConnectionInfo>");
            // keyValues is read in pairs, so it must hold an even count: Settings("A", "1") runs
            // the loop once, for i = 0, and writes one appSettings element.
            for (int i = 0; i < keyValues.Length; i += 2)
                xml.Append("<appSettings><key>" + keyValues[i] + "</key><value>" + keyValues[i + 1] + "</value></appSettings>");
            return xml.Append("</ConnectionInfo>").ToString();
        }

        private static string TempFile(string text)
        {
            // A new GUID name in the temp folder keeps each test's file apart from the others.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void ConnectionConfigLoadsSetsRemovesCountsClearsAndSaves()
        {
            string path = TempFile(Settings("server_name", "db1", "LINE_ID", "L01"));
            ConnectionConfig cc = new ConnectionConfig(path, ConnectionConfig.YesNoEnum.Yes);
            // The lookup trims the key and ignores case, so " Server_Name " finds server_name, and
            // a missing key reads as the empty string.
            Assert.Equal("db1", cc[" Server_Name "]);
            Assert.Equal("", cc["MISSING"]);

            // Setting an existing key replaces its value and setting a new key adds it, so the
            // count is 3: two loaded keys plus STATION_ID.
            cc["line_id"] = "L02";
            cc[" station_id "] = "ST1";
            Assert.Equal(3, cc.KeyCount());
            cc.Remove("Server_Name");
            Assert.Equal("", cc["SERVER_NAME"]);
            // Removing a key that is no longer there throws, unlike reading one.
            Assert.Throws<Exception>(() => cc.Remove("SERVER_NAME"));
            cc.SaveXML();

            // Reloading from disk checks that SaveXML wrote the change, the addition and the
            // removal, which leaves two keys.
            ConnectionConfig reloaded = new ConnectionConfig(path, ConnectionConfig.YesNoEnum.Yes);
            Assert.Equal(2, reloaded.KeyCount());
            Assert.Equal("L02", reloaded["LINE_ID"]);
            Assert.Equal("ST1", reloaded["STATION_ID"]);
            reloaded.Clear();
            Assert.Equal(0, reloaded.KeyCount());

            // The file is loaded in the constructor, so a missing file fails at construction and
            // not at the first read.
            Exception e = Assert.Throws<Exception>(() => new ConnectionConfig(path + ".missing", ConnectionConfig.YesNoEnum.Yes));
            Assert.StartsWith("Unable to load ", e.Message);
        }

        [Fact]
        public void ClientConfigReadsFlexflowCfgAndSavesPasswordEncrypted()
        {
            string path = BaseDirectory + "flexflow.cfg";
            // PASSWORD is left out, so the connection string below has an empty password.
            File.WriteAllText(path, Settings("SERVER_NAME", "srv", "DATABASE_NAME", "db", "USER_ID", "usr",
                "LINE_ID", "L01", "STATION_ID", "ST10", "SPLOGGING", "True"));

            FFClientConfigInfo client = FFClientConfigInfo.ClientConfig;
            Assert.Equal("L01", client.LineId);
            Assert.Equal("ST10", client.StationID);
            Assert.True(client.IsSpLogging);
            // The space in "Initial Catalog =" is matched exactly as the class builds the string.
            Assert.Contains("Data Source=srv;Initial Catalog =db;User ID=usr;password=;", client.ConnectionString);

            // Save writes the password encrypted, so the file holds only cipher text, while the
            // property and ToString still give the plain text.
            client.Password = "pa$$word";
            client.Save();
            Assert.DoesNotContain("pa$$word", File.ReadAllText(path));
            Assert.NotEqual("", new ConnectionConfig(path, ConnectionConfig.YesNoEnum.Yes)["PASSWORD"]);
            Assert.Equal("pa$$word", client.Password);
            Assert.EndsWith("password=pa$$word;pooling=false;", client.ToString());
        }

        [Fact]
        public void ParserConfigReadsParserCfgBesideTheLibrary()
        {
            // parser.cfg is looked for in the folder of the library assembly, which can differ
            // from the base folder.
            string path = Path.Combine(Path.GetDirectoryName(typeof(FFParserConfigInfo).Assembly.Location), "parser.cfg");
            File.WriteAllText(path, Settings("INTERVAL", "10", "FFVERSION", "2.1"));
            // The log is deleted first so that the check below sees only what this test's Interval
            // setting wrote.
            File.Delete(BaseDirectory + "flexflow.log");

            FFParserConfigInfo parser = FFParserConfigInfo.ParserConfig;
            // With no SERVICE_NAME key the parser falls back to a default name, and setting an
            // empty name throws.
            Assert.Equal("UnkownServiceNameForParser", parser.ServiceName);
            Assert.Throws<Exception>(() => parser.ServiceName = "");
            // INTERVAL is stored in seconds and read in milliseconds, so 10 becomes 10000.
            Assert.Equal(10000, parser.Interval);
            Assert.Equal("2.1", parser.FFVersion);

            // The setter takes seconds: it refuses 5000 and puts 3 seconds in its place, which
            // reads back as 3000 ms, and it logs the change.
            parser.Interval = 5000;
            Assert.Equal(3000, parser.Interval);
            Assert.Contains("it will be set to 3s.", File.ReadAllText(BaseDirectory + "flexflow.log"));

            parser.ServiceName = "LineParser";
            // 60 is accepted and saved as given, in seconds.
            parser.Interval = 60;
            parser.Save();
            ConnectionConfig saved = new ConnectionConfig(path, ConnectionConfig.YesNoEnum.Yes);
            Assert.Equal("LineParser", saved["SERVICE_NAME"]);
            Assert.Equal("60", saved["INTERVAL"]);
        }

        [Fact]
        public void FormatConfigReadsTheStationOfOneFormat()
        {
            // Two stations are written so that the lookup has to choose the ICT one by its
            // formatID, and RequiredField is split on the pipe.
            string path = TempFile("<Formats><Station formatID=\"OTHER\"><RequiredField>X</RequiredField></Station>"
                + "<Station formatID=\"ICT\"><RequiredField>SN|Result</RequiredField><RegularExpression>^(\\w+),(\\w+)$</RegularExpression>"
                + "<XmlFile><Result><SN /></Result></XmlFile><SortType>1</SortType><NumberOfBatch>50</NumberOfBatch>"
                + "<Filter>*.csv</Filter><Debug>2</Debug></Station></Formats>");

            FormatConfig format = new FormatConfig(path, "ict");
            Assert.Equal(new[] { "SN", "Result" }, format.RequiredField);
            Assert.Equal("^(\\w+),(\\w+)$", format.RegularExpression);
            XmlDocument xmlFile = new XmlDocument();
            // XmlFile comes back as XML text whose root is the Result element inside XmlFile.
            xmlFile.LoadXml(format.XmlFile);
            Assert.Equal("Result", xmlFile.DocumentElement.Name);
            Assert.Equal(1, format.SortType);
            Assert.Equal(50, format.Top);
            Assert.Equal("*.csv", format.Filter);
            // A Debug value of 2 reads as true, so IsDebug is not limited to the value 1.
            Assert.True(format.IsDebug);

            // A format with no matching Station throws, and the message names the format that was
            // asked for.
            Exception e = Assert.Throws<Exception>(() => new FormatConfig(path, "aoi"));
            Assert.Contains("Format:aoi", e.Message);
        }

        [Fact]
        public void TesterConfigLoadsClearsAndSaves()
        {
            // {0} is the station and {1} the optional priority element, so one template builds
            // both the valid file and the file without priorities.
            string tester = "<tester><format>ict</format><station>{0}</station><stationtype>ICT</stationtype><filepath>/in</filepath>"
                + "<backuppath>/done</backuppath>{1}<description>d</description></tester>";
            string path = TempFile("<testerconfig>" + string.Format(tester, "ST10", "<priority>2</priority>")
                + string.Format(tester, "ST11", "<priority>1</priority>") + "</testerconfig>");

            TesterConfig config = new TesterConfig(path);
            config.LoadXML();
            Assert.Equal(2, config.ConfigDataTable.Rows.Count);
            // Row 1 holds ST11, the second tester in the file, even though its priority is the
            // lower one.
            Assert.Equal("ST11", config.ConfigDataTable.Rows[1]["station"]);
            string copy = path + ".saved";
            config.SaveXML(copy);
            config.Clear();
            Assert.Equal(0, config.KeyCount());
            config.LoadXML(copy);
            // The priority comes back as the string "1", so the columns hold text.
            Assert.Equal("1", config.ConfigDataTable.Rows[1]["priority"]);
            config.Clear();
            // Saving an empty table and loading it again still gives zero rows.
            config.SaveXML(copy);
            config.LoadXML(copy);
            Assert.Equal(0, config.KeyCount());

            string noPriority = TempFile("<testerconfig>" + string.Format(tester, "ST10", "") + string.Format(tester, "ST11", "") + "</testerconfig>");
            // With no priority element the load fails, and the message gives the file path
            // followed by a full stop.
            Exception e = Assert.Throws<Exception>(() => new TesterConfig(noPriority).LoadXML());
            Assert.StartsWith("Unable to load " + noPriority + ".", e.Message);
        }
    }
}
