/*
 * Holds a found flag and inclusive span; Start 3, End 5 gives Length 3.
 */
namespace CircuitLib
{
    public struct BracketPosition
    {
        public bool Success { get; set; }

        public int Start { get; set; }

        public int End { get; set; }
        
        public int Length => End + 1 - Start;
    }
}
