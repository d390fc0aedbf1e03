/*
 * Wraps a key/value ConnectionConfig that is loaded from the given file as soon as an instance is
 * built. It exposes the server, database, user and password keys as properties that read and write
 * that store directly. Changes stay in memory until Save writes the whole store back to the same
 * file, and the connection string is rebuilt from the current keys on every read.
 */
using ElteVo.Utils;

namespace ElteVo.ConfigInfo
{
    public abstract class AbstractFlexFlowConfigInfo
    {
        private string configFileName;
        protected ConnectionConfig cc;

        public AbstractFlexFlowConfigInfo(string configFileName)
        {
            this.configFileName = configFileName;
            Init();
        }

        private void Init()
        {
            if (cc == null)
            {
                // Passing Yes makes ConnectionConfig read the file at once, so a missing or
                // unreadable file makes the constructor throw.
                cc = new ConnectionConfig(configFileName, ConnectionConfig.YesNoEnum.Yes);
            }

        }

        #region Common Property
        public string ServerName
        {
            set
            {
                cc["SERVER_NAME"] = value;
            }
            get
            {
                return cc["SERVER_NAME"];
            }
        }

        public string DatabaseName
        {
            set
            {
                cc["DATABASE_NAME"] = value;
            }
            get
            {
                return cc["DATABASE_NAME"];
            }


        }

        public string UserId
        {


            set
            {
                cc["USER_ID"] = value;

            }
            get
            {
                return cc["USER_ID"];
            }

        }

        public string Password
        {
            set
            {
                // The stored value is the output of Security.EncryptString, and the getter passes
                // it through Security.DecryptString, so callers set and read the plain value.
                cc["PASSWORD"] = Security.EncryptString(value);
            }
            get
            {
                return Security.DecryptString(cc["PASSWORD"]);

            }

        }
        #endregion

        public void Save()
        {
            cc.SaveXML(configFileName);
        }

        public string ConnectionString
        {
            get
            {
                return string.Format("Persist Security Info = False;Data Source={0};Initial Catalog ={1};User ID={2};password={3};pooling=false;", ServerName, DatabaseName, UserId, Password);

            }
        }

        public override string ToString()
        {

            return ConnectionString;
        }

    }

}
