/// <summary>
/// Tutorial state that TutorialController reads and writes on MyPlayer.
/// </summary>
public class TutorialManager
{
	public ResourceAddItem neadItem;
	public int SelectItemId;
	public bool CanSkip;
	public bool tutorialQuest = true;
	public int tutorialStep = -1;
}
