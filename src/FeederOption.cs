/// <summary>
/// A selectable feeder amount with its label and unlock flag.
/// </summary>
public class FeederOption {
    public FeederType type;
    public int feedTimes; // -1 for max
    public string showText;
    public bool unlocked;
}
