/*
 * Builds empty DataTables whose column names and types fix the shape in which user, template and
 * log data are exchanged. Each public method passes its name and type pairs to GenerateTable.
 * GenerateTable adds the columns in the order given and returns a fresh table with no rows.
 */
using System;
using System.Data;

namespace AccessUtils
{
    /// <summary>
    /// The tables in which the device drivers hand users, templates and attendance records to the product.
    /// </summary>
    public static class AccessUtils
    {
        public static DataTable GenerateUserInformationTable()
        {
            // Fingers, Faces and Palms are typed DataTable, so each user row can carry its own
            // nested template table, which Program reads back by casting.
            return GenerateTable(
                ("EnrollNumber", typeof(string)), ("Name", typeof(string)), ("Password", typeof(string)),
                ("Privilege", typeof(int)), ("Enabled", typeof(bool)), ("CardNumber", typeof(string)),
                ("Fingers", typeof(DataTable)), ("HasAccess", typeof(bool)), ("Group", typeof(int)),
                ("Faces", typeof(DataTable)), ("Palms", typeof(DataTable)));
        }

        public static DataTable GenerateFingerTable()
        {
            return GenerateTable(("FingerIndex", typeof(int)), ("Template", typeof(string)), ("Length", typeof(int)),
                ("TemplateBytes", typeof(byte[])));
        }

        public static DataTable GenerateFacesTable()
        {
            return GenerateTable(("FaceIndex", typeof(int)), ("Template", typeof(string)), ("Length", typeof(int)),
                ("TemplateBytes", typeof(byte[])), ("Type", typeof(int)), ("Version", typeof(int)),
                ("Photo", typeof(byte[])));
        }

        public static DataTable GenerateGeneralLogTable()
        {
            return GenerateTable(("EnrollNumber", typeof(string)), ("VerifyMode", typeof(int)), ("InOutMode", typeof(int)),
                ("WorkCode", typeof(int)), ("RecordTime", typeof(DateTime)), ("CardNumber", typeof(string)),
                ("DoorNumber", typeof(int)));
        }

        /// <summary>
        /// Carries ValidFlag where the finger table has FingerIndex, with the same Template and
        /// Length pair otherwise.
        /// </summary>
        public static DataTable GenerateFingerStrTable()
        {
            return GenerateTable(("ValidFlag", typeof(int)), ("Template", typeof(string)), ("Length", typeof(int)));
        }

        /// <summary>
        /// Column names must be distinct, because DataColumnCollection.Add throws
        /// DuplicateNameException on a repeated name.
        /// </summary>
        private static DataTable GenerateTable(params (string Name, Type Type)[] columns)
        {
            DataTable table = new DataTable();
            foreach (var column in columns)
            {
                table.Columns.Add(column.Name, column.Type);
            }
            return table;
        }
    }
}
