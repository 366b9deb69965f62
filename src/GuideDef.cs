/// <summary>
/// Guide step kinds, with Over set apart at 99, and guide categories from 0.
/// </summary>
public enum GuideStepType
{
    Null = 0,
    Dialogue = 1,
    Operation = 2,
    Over = 99,
}

public enum GuideType
{
    Newbie = 0,
    Breakthrough = 1,
    Sacrifice = 2,
}
