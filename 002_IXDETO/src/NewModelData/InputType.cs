/*
 * Integer, Float and String are numbered 0 to 2, and None comes last at 3.
 */
namespace NewModelData
{
    public enum InputType
    {
        Integer = 0,
        Float = 1,
        String = 2,
        None = 3
    }
}
