/*
 * Holds the two endpoint names of one directed connection produced by the parser.
 */
using System;

namespace CircuitLib
{
    public class Segment
    {
        public Segment()
        {

        }

        public String Start { get; set; }
        public String End { get; set; }

    }
}
