using System;
using System.Data;

namespace ElteVo.ConfigInfo
{
    /// <summary>
    /// Tester stations per format; after a load, rows are viewed in ascending priority order.
    /// </summary>
    public sealed class TesterConfig : ConfigBase
    {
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
				// Replaces the set built by InitializeDataSet, so the table schema then comes from
				// the file.
				this.ConfigDataSet = new DataSet("testerconfig");
                this.ConfigDataSet.ReadXml(XmlPath);
                _dv = new DataView(this.ConfigDataSet.Tables[0]);
                // priority is compared as text wherever the file makes it a string column, so "10"
                // sorts before "9".
                _dv.Sort = "priority ASC";
            }
            catch (Exception e)
            {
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
                _dv = new DataView(this.ConfigDataSet.Tables[0]);
                _dv.Sort = "priority ASC";

            }
            catch (Exception e)
            {
                throw new Exception("Unable to load " + xmlPath + "." + Environment.NewLine + e.Message);
            }
        }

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
