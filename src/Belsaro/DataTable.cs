/*
 * The rows of one config table, in file order.
 */
using System.Collections.Generic;

namespace Belsaro
{
    public class DataTable
    {
        private readonly List<DataRow> _rows;

        public DataTable(List<DataRow> rows)
        {
            _rows = rows;
        }

        public int getRowCount()
        {
            return _rows.Count;
        }

        public DataRow getDataRow(int index)
        {
            return _rows[index];
        }
    }
}
