namespace Helpers
{
    /// <summary>
    /// The options of AnimationActions; their names are the option names it shows and compares.
    /// </summary>
    public enum OptionList
    {
        PlayAnimation,
        PlayAnimationByFrame
    }
}
