/// <summary>
/// Red-dot placements, implicitly numbered 0 to 3 starting with NONE.
/// </summary>
public enum RedDotType
{
    NONE,
    MAIN_UI__BATTLE,
    BATTLE_UI_SCENE__CHANGE_DUNGEON_BUTTON,
    DUNGEON_NODE_UI_SCENE__NODE,
}
