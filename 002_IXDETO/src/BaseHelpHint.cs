/// <summary>
/// Base help hint.
/// </summary>
public class BaseHelpHint {

}
