/*
 * Opens the AuditLog SQLite connection through the Xamarin.Forms dependency service, makes sure
 * both audit tables exist, and exposes that connection to callers. Header rows go in AUDIT_LOG,
 * and detail rows point back to them through AUDIT_LOG_ID.
 */
using System;
using Xamarin.Forms;
using SQLite;

namespace MivaRio
{
    public class AuditLogDatabase
    {
        private SQLiteConnection database;
        public AuditLogDatabase()
        {
            database = DependencyService.Get<iSQLite>().GetConnection("AuditLog");

            // CreateTable adds a missing table and any newly declared columns, so it is safe to
            // repeat on every construction. The table name comes from the nested class name, so
            // renaming a class starts a new, empty table.
            database.CreateTable<AUDIT_LOG>();
            database.CreateTable<AUDIT_LOG_DETAILS>();
        }

        public SQLiteConnection AuditLogDBConn
        {
            get
            {
                return database;
            }
        }

        /*TABLE*/
        public class AUDIT_LOG
        {
            [PrimaryKey, AutoIncrement]
            public int AUDIT_LOG_ID { get; set; }

            public string PHONE_MODEL { get; set; }
            public string PHONE_NO_IMEI { get; set; }

            public string IPADDRESS { get; set; }
            public string LATITUDE { get; set; }
            public string LONGITUDE { get; set; }
            public string PAGE { get; set; }

            public int USER_INFO_ID { get; set; }
            public string NO { get; set; }
            public string NAME { get; set; }

            public int IS_DELETED { get; set; }

            public DateTime AUD_ADD_DATE { get; set; } = DateTime.Now;

            public DateTime UploadDateTime { get; set; }
        }

        public class AUDIT_LOG_DETAILS
        {
            [PrimaryKey, AutoIncrement]
            public int DETAILS_ID { get; set; }

            /// <summary>
            /// No foreign key is declared here. Insert the AUDIT_LOG row first, then copy the id
            /// that Insert writes back into its AUDIT_LOG_ID into this field.
            /// </summary>
            public int AUDIT_LOG_ID { get; set; }

            public string ACTION_TAKEN { get; set; }
            public string REQUEST_DETAILS { get; set; }
            public string REQUEST_VALUE { get; set; }

            public int IS_DELETED { get; set; }

            public DateTime AUD_ADD_DATE { get; set; } = DateTime.Now;

            public DateTime UploadDateTime { get; set; }
        }
    }
}
