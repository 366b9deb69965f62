/// <summary>
/// What RedDotCheckManager checks for each registered RedCheckType.
/// </summary>
public enum RedDotCheckName
{
    MAIN_UI_TECH = RedCheckType.Tech,
    MAIN_UI_MONSTER = RedCheckType.Challenge,
    MAIN_UI_SACRIFICE = RedCheckType.Sacrifice,
    MAIN_UI_BADGE = RedCheckType.Badge,
}
