using System;
using System.Data;

namespace ElteVo.ConfigInfo
{
	/// <summary>
	/// Base configuration class
	/// </summary>
	public abstract class ConfigBase
	{
		#region Fields
		
		/// <summary>
		/// Every method below works on Tables[0], so the table made by InitializeDataSet must be
		/// the first one.
		/// </summary>
		private DataSet _ds;
		private string _xmlPath;
    
		#endregion

		#region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
		public ConfigBase()
		{
			_ds = new DataSet();
			// Default path; the string constructor runs this first and then replaces it.
			_xmlPath = AppDomain.CurrentDomain.BaseDirectory + "flexflow.xml";
			// Called from the base constructor, before any subclass constructor body has run, so
			// overrides must not use subclass fields.
			InitializeDataSet();
    
		}

        /// <summary>
        /// Constructor with settings xml file
        /// </summary>
        /// <param name="xmlPath">Setting xml file</param>
		public ConfigBase (string xmlPath) : this()
		{
			// Null and empty are both rejected, but with ArgumentNullException in each case.
			if (xmlPath == null || xmlPath.Length == 0)
				throw new ArgumentNullException("xmlPath");

			_xmlPath = xmlPath;
		}
    
		#endregion

		#region Methods

        /// <summary>
        /// Save settings to xml file
        /// </summary>
        public virtual void SaveXML()
        {
        try
        {
           _ds.WriteXml(_xmlPath);
        }
        catch 
        {
          // The original exception is dropped; only the path survives in the message.
          throw new Exception("Could not save to " + _xmlPath + ".");
        }
         }

        /// <summary>
        /// Save settings to xml file
        /// </summary>
        public virtual void SaveXML(string xmlPath)
        {
            try
            {
                _ds.WriteXml(xmlPath);
            }
            catch
            {
                throw new Exception("Could not save to " + xmlPath + ".");
            }
        }

        /// <summary>
        /// To get configuration xml file's path
        /// </summary>
		public virtual string XmlPath
		{
			get {return _xmlPath;}
			set {_xmlPath = value;}
		}

        /// <summary>
        /// To get configuration as dataset
        /// </summary>
        public DataSet ConfigDataSet
        {
            set { _ds = value; }
            get { return _ds; }
        }

        /// <summary>
        /// To get Settings as datatable
        /// </summary>
		public DataTable ConfigDataTable
		{
            get { return _ds.Tables[0]; }
        }

        /// <summary>
        /// To get the Settings' counter
        /// </summary>
		public virtual int KeyCount()
		{
			// Counts rows including any marked deleted by Remove until changes are accepted.
			return _ds.Tables[0].Rows.Count;
		}

        /// <summary>
        /// Initialize dataset
        /// </summary>
        protected abstract void InitializeDataSet();

        /// <summary>
        /// Initialize setting with flexflow.xml file
        /// </summary>
        public abstract void LoadXML();

        /// <summary>
        /// Initialize setting xml file
        /// </summary>
        public abstract void LoadXML(string xmlPath);

        /// <summary>
        /// To clear all settings
        /// </summary>
		public virtual void Clear()
		{
			_ds.Tables[0].Rows.Clear();
		}

		#endregion
	}
}
