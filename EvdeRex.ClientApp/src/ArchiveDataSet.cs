using System;
using System.Data;

namespace EvdeRex.ClientApp
{
    /// <summary>
    /// Typed dataset of the site list (plants.dat is its WriteXml output).
    /// </summary>
    public class ArchiveDataSet : DataSet
    {
        public ArchiveDataSet()
        {
            // WriteXml writes DataSetName, TableName and the column names as element names.
            // Renaming any of them changes the names that existing plants.dat files are matched
            // against.
            DataSetName = "ArchiveDataSet";
            Tables.Add(new PlantsDataTable());
        }

        public PlantsDataTable Plants
        {
            get { return (PlantsDataTable)Tables["Plants"]; }
        }

        public class PlantsDataTable : TypedTableBase<PlantsRow>
        {
            public PlantsDataTable()
            {
                TableName = "Plants";
                // PlantID is the key. It is generated from 1 upward, never null and unique, so
                // rows added through AddPlantsRow get 1, 2, 3 and so on.
                var id = Columns.Add("PlantID", typeof(int));
                id.AutoIncrement = true;
                id.AutoIncrementSeed = 1;
                id.AllowDBNull = false;
                id.Unique = true;
                Columns.Add("PhoneNumber", typeof(string));
                Columns.Add("Name", typeof(string));
                Columns.Add("Note", typeof(string));
                Columns.Add("Pin", typeof(string));
                PrimaryKey = new[] { id };
            }

            public DataColumn PhoneNumberColumn { get { return Columns["PhoneNumber"]; } }
            public DataColumn NameColumn { get { return Columns["Name"]; } }
            public DataColumn NoteColumn { get { return Columns["Note"]; } }
            public DataColumn PinColumn { get { return Columns["Pin"]; } }

            public PlantsRow AddPlantsRow(string phoneNumber, string name, string note, string pin)
            {
                var row = (PlantsRow)NewRow();
                // Values follow the column order set in the constructor. The null leaves PlantID
                // to the auto-increment.
                row.ItemArray = new object[] { null, phoneNumber, name, note, pin };
                Rows.Add(row);
                return row;
            }

            /// <summary>
            /// These three overrides make Clone, copies and NewRow produce PlantsRow. Without them
            /// the cast in AddPlantsRow fails.
            /// </summary>
            protected override DataTable CreateInstance()
            {
                return new PlantsDataTable();
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new PlantsRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(PlantsRow);
            }
        }

        public class PlantsRow : DataRow
        {
            internal PlantsRow(DataRowBuilder builder) : base(builder) { }

            public string PhoneNumber
            {
                // A DBNull cell reads back as null.
                get { return this["PhoneNumber"] as string; }
                set { this["PhoneNumber"] = value; }
            }

            public string Name
            {
                get { return this["Name"] as string; }
                set { this["Name"] = value; }
            }

            public string Note
            {
                get { return this["Note"] as string; }
                set { this["Note"] = value; }
            }

            public string Pin
            {
                get { return this["Pin"] as string; }
                set { this["Pin"] = value; }
            }
        }
    }
}
