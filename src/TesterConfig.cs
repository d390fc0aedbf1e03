/*
 * Holds tester entries, each a row of format, station, paths, priority and description, loaded
 * from an XML file through the base class's DataSet. Each load replaces that DataSet and adds a
 * hidden numeric copy of priority, so the rows can be viewed in priority order.
 */
using System;
using System.Data;

namespace ElteVo.ConfigInfo
{
    public sealed class TesterConfig : ConfigBase
    {
        /// <summary>
        /// Rebuilt by each load as a view of the tester rows, sorted by the numeric priority.
        /// </summary>
        private DataView _dv = null;
        public TesterConfig(string xmlPath)
            : base(xmlPath)
        {
        }
        public override void LoadXML()
        {
            try
            {
                this.ConfigDataSet.Clear();
				// A fresh DataSet means the table's schema comes from the file, and the hidden
				// column is added once per load, so loading twice does not fail on a duplicate
				// column name.
				this.ConfigDataSet = new DataSet("testerconfig");
                this.ConfigDataSet.ReadXml(XmlPath);
                // A file saved after Clear holds no rows, so no table can be read from it.
                if (this.ConfigDataSet.Tables.Count == 0)
                    InitializeDataSet();
                // priority is read as text, so the view sorts on a hidden column holding it as a number.
                this.ConfigDataSet.Tables[0].Columns.Add("priorityorder", typeof(int), "IIF(Trim(priority) = '', null, Convert(priority, 'System.Int32'))").ColumnMapping = MappingType.Hidden;
                _dv = new DataView(this.ConfigDataSet.Tables[0]);
                _dv.Sort = "priorityorder ASC";
            }
            catch (Exception e)
            {
                // The original message is kept on a new line after the path.
                throw new Exception("Unable to load " + XmlPath + "." + Environment.NewLine + e.Message);
            }
        }

        public override void LoadXML(string xmlPath)
        {
            try
            {
                this.ConfigDataSet.Clear();
				this.ConfigDataSet = new DataSet("testerconfig");
                this.ConfigDataSet.ReadXml(xmlPath);
                if (this.ConfigDataSet.Tables.Count == 0)
                    InitializeDataSet();
                // Hidden columns are left out of WriteXml output, so saving does not write the
                // computed value back; a first table without a priority column makes this line
                // throw.
                this.ConfigDataSet.Tables[0].Columns.Add("priorityorder", typeof(int), "IIF(Trim(priority) = '', null, Convert(priority, 'System.Int32'))").ColumnMapping = MappingType.Hidden;
                _dv = new DataView(this.ConfigDataSet.Tables[0]);
                _dv.Sort = "priorityorder ASC";

            }
            catch (Exception e)
            {
                throw new Exception("Unable to load " + xmlPath + "." + Environment.NewLine + e.Message);
            }
        }

        /// <summary>
        /// This runs from the base constructor, and again after a load that found no tables, giving
        /// the tester table its seven text columns.
        /// </summary>
        protected override void InitializeDataSet()
        {
            this.ConfigDataSet.DataSetName = "testerconfig";
            this.ConfigDataSet.Tables.Add("tester");
            this.ConfigDataSet.Tables[0].Columns.Add("format", typeof(string));
            this.ConfigDataSet.Tables[0].Columns.Add("station", typeof(string));
            this.ConfigDataSet.Tables[0].Columns.Add("stationtype", typeof(string));
            this.ConfigDataSet.Tables[0].Columns.Add("filepath", typeof(string));
            this.ConfigDataSet.Tables[0].Columns.Add("backuppath", typeof(string));
            this.ConfigDataSet.Tables[0].Columns.Add("priority", typeof(string));
            this.ConfigDataSet.Tables[0].Columns.Add("description", typeof(string));
        }
    }
}
