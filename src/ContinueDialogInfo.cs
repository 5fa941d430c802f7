/// <summary>
/// Part of the continue dialog; nothing reads it yet.
/// </summary>
public class ContinueDialogInfo : axMono
{
}
