/// <summary>
/// Four badge quality tiers valued 0 to 3; COUNT equals 4.
/// </summary>
public enum BadgeQualityType
{
    TIAN = 0, //天
    DI = 1,    //地
    XUAN = 2,    //玄
    HUANG = 3,    //黄
    COUNT
}
