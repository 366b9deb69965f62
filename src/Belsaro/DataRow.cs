/*
 * One row of a config table. Cells are read by column index, or by column name for strings. An
 * empty cell reads as 0, false or an empty array. Numbers use the invariant culture; a bool cell
 * is true for "1" or "true" (any case). An array cell holds its values joined by the separator
 * given, e.g. "1.5|-2" with "|".
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Belsaro
{
    public class DataRow
    {
        private readonly Dictionary<string, int> _columns;
        private readonly string[] _values;

        public DataRow(Dictionary<string, int> columns, string[] values)
        {
            _columns = columns;
            _values = values;
        }

        public string getString(int col)
        {
            return _values[col];
        }

        public string getString(string columnName)
        {
            return _values[_columns[columnName]];
        }

        public int getInt32(int col)
        {
            return IsEmpty(col) ? 0 : int.Parse(_values[col], CultureInfo.InvariantCulture);
        }

        public long getInt64(int col)
        {
            return IsEmpty(col) ? 0 : long.Parse(_values[col], CultureInfo.InvariantCulture);
        }

        public double getDouble(int col)
        {
            return IsEmpty(col) ? 0 : double.Parse(_values[col], CultureInfo.InvariantCulture);
        }

        public float getFloat32(int col)
        {
            return IsEmpty(col) ? 0 : float.Parse(_values[col], CultureInfo.InvariantCulture);
        }

        public bool getBool(int col)
        {
            var value = _values[col].Trim();
            return value == "1" || value.Equals("true", StringComparison.OrdinalIgnoreCase);
        }

        public float[] getFloat32Array(int col, string separator)
        {
            var parts = _values[col].Split(new[] { separator }, StringSplitOptions.RemoveEmptyEntries);
            var result = new float[parts.Length];
            for (int i = 0; i < parts.Length; ++i)
                result[i] = float.Parse(parts[i], CultureInfo.InvariantCulture);
            return result;
        }

        private bool IsEmpty(int col)
        {
            return string.IsNullOrWhiteSpace(_values[col]);
        }
    }
}
