/// <summary>
/// A tutorial fight that runs like the first one: prepares, waits for the tutorial enemy's combat, plays
/// Dialogs[0] and ends.
/// </summary>
public class ThirdTutorialManagerScr : FirstTutorialManagerScr
{
}
