/*
 * Keeps application settings as key/value rows in an appSettings table, read from and written to
 * an XML file through the base class's DataSet. Keys are upper-cased and trimmed on every access,
 * so lookups ignore case and surrounding spaces.
 */
using System;
using System.Data;

namespace ElteVo.ConfigInfo
{
	public class ConnectionConfig : ConfigBase
	{
		#region Fields

		private DataView _dv;

		public enum YesNoEnum
		{
			Yes,
			No
		}

		#endregion

		#region Constructors

		public ConnectionConfig()
		{
		}

        /// <summary>
        /// Parameterized constructor accepting the settings xml file
        /// </summary>
		public ConnectionConfig (string xmlPath) : base (xmlPath)
		{
		}

        /// <summary>
        /// Parameterized constructor
        /// </summary>
		public ConnectionConfig (string xmlPath, YesNoEnum loadXml) : base (xmlPath)
		{
			if (loadXml == YesNoEnum.Yes)
				LoadXML();
		}

		#endregion

		#region Methods

        /// <summary>
        /// Initialize keys table
        /// </summary>
		protected override void InitializeDataSet()
		{
			// This runs from the base constructor before any load, so the table and its key and
			// value columns exist even when no file has been read.
			ConfigDataSet.DataSetName = "ConnectionInfo";

			ConfigDataSet.Tables.Add("appSettings");
			ConfigDataSet.Tables[0].Columns.Add("key", typeof(string));
			ConfigDataSet.Tables[0].Columns.Add("value", typeof(string));
		}

        /// <summary>
        /// Load xml into configuration
        /// </summary>
		public override void LoadXML()
		{
			try
			{
				// DataSet.Clear removes rows but keeps the tables for ReadXml to fill, and any
				// failure is rethrown as a plain Exception naming only the path.
				ConfigDataSet.Clear();
				ConfigDataSet.ReadXml(XmlPath);
			}
				catch
			{
				throw new Exception("Unable to load " + XmlPath + ".");
			}
		}

        /// <summary>
        /// Load xml into configuration
        /// </summary>
		public override void LoadXML(string xmlPath)
		{
			try
			{
				ConfigDataSet.Clear();
				ConfigDataSet.ReadXml(xmlPath);
			}
				catch
			{
				throw new Exception("Unable to load " + xmlPath + ".");
			}
		}

        #endregion

		#region "Indexer"

		/// <summary>
		/// Set or retrieve an application key.
		/// </summary>
		public string this[string Key]
		{
			get
			{
				_dv = new DataView(ConfigDataSet.Tables[0]);
				int loc = -1;
				_dv.Sort = "key";
				
				// Find depends on the view being sorted on key and returns the row's position or
				// -1, so a missing key reads as an empty string rather than throwing; for example,
				// cc[" server_name "] looks up SERVER_NAME.
				loc = _dv.Find(Key.ToUpper().Trim());
				if (loc > -1)
					return (string)_dv[loc]["value"];
				else
					return "";
			}
			set
			{
				DataView dv = new DataView(ConfigDataSet.Tables[0]);
				int loc = -1;
				dv.Sort = "key";
				
				loc = dv.Find(Key.ToUpper().Trim());
				// A new key becomes a new row, while an existing key keeps its row and only its
				// value changes.
				if (loc == -1)
				{
					ConfigDataSet.Tables[0].Rows.Add(Key.ToUpper().Trim(), value);
				}
				else
				{
					dv[loc]["key"] = Key.ToUpper().Trim();
					dv[loc]["value"] = value;
				}
			}
		}

		#endregion

		#region "Methods"

		/// <summary>
		/// Removes an application key.
		/// </summary>
		public void Remove(string Key)
		{
			_dv = new DataView(ConfigDataSet.Tables[0]);
			int loc = -1;
			_dv.Sort = "Key";

			loc = _dv.Find(Key.ToUpper().Trim());
			// Unlike the indexer, a missing key throws here instead of being ignored.
			if (loc > -1)
				_dv[loc].Delete();
			else
				throw new Exception("Cannot find the specified key.");
		}

		#endregion
	}
}
