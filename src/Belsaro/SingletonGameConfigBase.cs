/*
 * A config of a single row: the constructor loads the table and hands its first row to FromRow.
 * A table without rows leaves the values at their defaults.
 */
namespace Belsaro
{
    public abstract class SingletonGameConfigBase
    {
        protected SingletonGameConfigBase(string tableName)
        {
            DataTable table = CSVService.getInstance().FetchRows(tableName, null);
            if (table.getRowCount() > 0)
                FromRow(table.getDataRow(0));
        }

        protected abstract void FromRow(DataRow row);
    }
}
