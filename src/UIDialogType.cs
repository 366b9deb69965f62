/// <summary>
/// Dialog kinds with Null at 0 and real dialogs numbered from 1.
/// </summary>
public enum UIDialogType
{
    Null = 0,
    NewbieGuideComplete = 1,
    SacrificeResult = 2,
}
