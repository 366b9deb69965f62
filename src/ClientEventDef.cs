/// <summary>
/// Client event names for challenge completion and sacrifice speed-up steps; each string equals its
/// constant's name.
/// </summary>
public static class ClientEventDef
{
    public const string CHALLENGE_COMPLETE = "CHALLENGE_COMPLETE";

    public const string SACRIFICE_FETCH_SPEED_UP_COST = "SACRIFICE_FETCH_SPEED_UP_COST";

    public const string SACRIFICE_SPEED_UP_COMPLETE = "SACRIFICE_SPEED_UP_COMPLETE";

    public const string SACRIFICE_COMPLETE = "SACRIFICE_COMPLETE";
}
