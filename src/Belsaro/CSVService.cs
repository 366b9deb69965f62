/*
 * Reads the config tables. A table is the text resource Config/<name> (Assets/Resources/Config/
 * <name>.csv): the first line holds the column names, every later line one row, in standard CSV
 * quoting (a quoted field may hold commas, line breaks and doubled quotes). Empty lines are skipped.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Belsaro
{
    public class CSVService : Singleton<CSVService>
    {
        /// <summary>
        /// Returns every row of the table, or only those the filter accepts when one is given. A
        /// table that is not found gives an empty table and an error line.
        /// </summary>
        public DataTable FetchRows(string tableName, Predicate<DataRow> filter)
        {
            var rows = new List<DataRow>();
            var asset = Resources.Load<TextAsset>("Config/" + tableName);
            if (asset == null)
            {
                Debug.LogError("CSVService: table not found: Config/" + tableName);
                return new DataTable(rows);
            }

            List<string[]> records = Parse(asset.text);
            if (records.Count == 0)
                return new DataTable(rows);

            var columns = new Dictionary<string, int>();
            for (int i = 0; i < records[0].Length; ++i)
                columns[records[0][i].Trim()] = i;

            for (int i = 1; i < records.Count; ++i)
            {
                var row = new DataRow(columns, records[i]);
                if (filter == null || filter(row))
                    rows.Add(row);
            }
            return new DataTable(rows);
        }

        private static List<string[]> Parse(string text)
        {
            var records = new List<string[]>();
            var fields = new List<string>();
            var field = new StringBuilder();
            bool quoted = false;
            text = text.TrimStart('\uFEFF');
            for (int i = 0; i < text.Length; ++i)
            {
                char c = text[i];
                if (quoted)
                {
                    if (c != '"')
                        field.Append(c);
                    else if (i + 1 < text.Length && text[i + 1] == '"')
                        field.Append(text[++i]);
                    else
                        quoted = false;
                }
                else if (c == '"')
                {
                    quoted = true;
                }
                else if (c == ',')
                {
                    fields.Add(field.ToString());
                    field.Clear();
                }
                else if (c == '\r' || c == '\n')
                {
                    if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
                        ++i;
                    EndRecord(records, fields, field);
                }
                else
                {
                    field.Append(c);
                }
            }
            EndRecord(records, fields, field);
            return records;
        }

        private static void EndRecord(List<string[]> records, List<string> fields, StringBuilder field)
        {
            fields.Add(field.ToString());
            field.Clear();
            if (fields.Count > 1 || fields[0].Length > 0)
                records.Add(fields.ToArray());
            fields.Clear();
        }
    }
}
