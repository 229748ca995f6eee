/// <summary>
/// Button whose click override has an empty body, so a click runs neither the base ButtonAssistant
/// handling nor anything else.
/// </summary>
public class VideoButtonAssistant : ButtonAssistant
{
	protected override void OnClick ()
	{
    }
}
