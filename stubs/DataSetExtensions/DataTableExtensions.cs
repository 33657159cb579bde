// Stand-in for System.Data.DataSetExtensions (see DataSetExtensions.csproj): rows of a table as a query
// source, typed field access, and the rows a query kept as a DataView to bind.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace System.Data
{
    public class EnumerableRowCollection<TRow> : IEnumerable<TRow>
    {
        internal EnumerableRowCollection(DataTable table, IEnumerable<TRow> rows)
        {
            Table = table;
            Rows = rows;
        }

        internal DataTable Table { get; private set; }
        internal IEnumerable<TRow> Rows { get; private set; }

        public IEnumerator<TRow> GetEnumerator() { return Rows.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return Rows.GetEnumerator(); }
    }

    public static class EnumerableRowCollectionExtensions
    {
        public static EnumerableRowCollection<TRow> Where<TRow>(this EnumerableRowCollection<TRow> source, Func<TRow, bool> predicate)
        {
            return new EnumerableRowCollection<TRow>(source.Table, source.Rows.Where(predicate));
        }
    }

    public static class DataTableExtensions
    {
        public static EnumerableRowCollection<DataRow> AsEnumerable(this DataTable source)
        {
            return new EnumerableRowCollection<DataRow>(source, source.Rows.Cast<DataRow>());
        }

        /// <summary>A view of the rows the query kept, in their order, over a copy of the table's columns.</summary>
        public static DataView AsDataView<T>(this EnumerableRowCollection<T> source) where T : DataRow
        {
            var table = source.Table.Clone();
            foreach (var row in source) table.ImportRow(row);
            return table.DefaultView;
        }
    }

    public static class DataRowExtensions
    {
        public static T Field<T>(this DataRow row, string columnName)
        {
            object value = row[columnName];
            return value == DBNull.Value ? default(T) : (T)value;
        }
    }
}
