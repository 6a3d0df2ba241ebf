/// <summary>
/// Chooses between doing nothing, restarting the scene and restarting the application, numbered 0
/// to 2.
/// </summary>
public enum ApplyType
{
    Nothing = 0,
    RestartScene = 1,
    RestartApplication = 2
}
