/*
 * Holds one guide operation, with an arrow, a text label and a highlight target, where offsets,
 * positions and sizes are number lists, plus static shortcuts to the GuideOperationConfigManager
 * singleton.
 */
using System.Collections.Generic;
using Belsaro;

public class GuideOperationConfig : IGameConfig
{
    public int operation_id { get; private set; }
    public bool optional { get; private set; }
    public float time_delay { get; private set; }
    public float[] arrow_offset { get; private set; }
    public int arrow_dir { get; private set; }
    public float[] text_pos { get; private set; }
    public string text_content { get; private set; }
    public string highlight_obj { get; private set; }
    public float[] highlight_size { get; private set; }
    /// <summary>
    /// Reads columns 3, 5 and 8 as float arrays using "|" as the separator and reads optional with
    /// getBool; the rest are scalars by position, with operation_id in column 0 serving as the key
    /// passed to Get.
    /// </summary>
    public void FromRow(DataRow row)
    {
        operation_id = row.getInt32(0);
        optional = row.getBool(1);
        time_delay = row.getFloat32(2);
        arrow_offset = row.getFloat32Array(3, "|");
        arrow_dir = row.getInt32(4);
        text_pos = row.getFloat32Array(5, "|");
        text_content = row.getString(6);
        highlight_obj = row.getString(7);
        highlight_size = row.getFloat32Array(8, "|");
    }
    
    public static GuideOperationConfigManager Manager
    {
        get
        {
            return GuideOperationConfigManager.Instance;
        }
    }
    public static Dictionary<int, GuideOperationConfig> ConfigMap
    {
        get 
        {
            return Manager.ConfigMap;
        }
    }
    public static GuideOperationConfig Get(int operation_id)
    {
        return Manager.GetConfig(operation_id);
    }
}
