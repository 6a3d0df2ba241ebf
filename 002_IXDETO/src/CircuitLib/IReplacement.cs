using System.Collections.Generic;

namespace CircuitLib
{
    public interface IReplacement
    {
        /// <summary>
        /// Template is the only settable member; every other member is read-only here.
        /// </summary>
        string Template { get; set; }

        string Name { get; }

        /// <summary>
        /// Per the comments below, the start and end part methods serve replacements where this is
        /// false.
        /// </summary>
        bool IsSimple { get; }

        string[] Parts { get; }

        // для сложных, отрисовка и выделение начала
        string[] StartPart(bool firstCall = true);

        // для сложных, отрисовка и выделение конца
        string[] EndPart(bool firstCall = true);

        List<Segment> Segments { get; }
    }
}
