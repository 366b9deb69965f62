/*
 * A config entry that fills itself from one table row.
 */
namespace Belsaro
{
    public interface IGameConfig
    {
        void FromRow(DataRow row);
    }
}
