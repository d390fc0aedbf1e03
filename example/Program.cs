/*
 * Reads the client and parser settings through their static properties, the ict format from
 * format.xml and the tester list from tester.xml in the program's folder, and prints each to the
 * console.
 */
using System;
using System.Data;
using ElteVo.ConfigInfo;

namespace Example
{
    /// <summary>
    /// Reads the sample settings files beside the program through the library and prints them.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;

            FFClientConfigInfo client = FFClientConfigInfo.ClientConfig;
            Console.WriteLine("Client: line {0}, station {1}, SP logging {2}", client.LineId, client.StationID, client.IsSpLogging);
            Console.WriteLine("Client connection: " + client.ConnectionString);

            FFParserConfigInfo parser = FFParserConfigInfo.ParserConfig;
            Console.WriteLine("Parser: service {0}, interval {1} ms, version {2}", parser.ServiceName, parser.Interval, parser.FFVersion);

            // The second argument picks the Station whose formatID matches it; the tests show that
            // the match ignores case, so "ict" finds a Station with formatID "ICT".
            FormatConfig format = new FormatConfig(baseDirectory + "format.xml", "ict");
            Console.WriteLine("Format ict: fields {0}, expression {1}, sort {2}, batch {3}, filter {4}, debug {5}",
                string.Join(",", format.RequiredField), format.RegularExpression, format.SortType, format.Top, format.Filter, format.IsDebug);

            TesterConfig testers = new TesterConfig(baseDirectory + "tester.xml");
            // LoadXML fills ConfigDataTable from the file, so it is called before the rows are
            // read.
            testers.LoadXML();
            // Each row is one tester element, and the columns are named after its child elements,
            // such as station and priority.
            foreach (DataRow row in testers.ConfigDataTable.Rows)
                Console.WriteLine("Tester {0} for {1}: {2} (priority {3})", row["station"], row["format"], row["filepath"], row["priority"]);
        }
    }
}
