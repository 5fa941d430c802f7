/// <summary>
/// Declared in the scene's dialogs; nothing shows it yet.
/// </summary>
public class DialogStatsError : axUIDialog
{
}
