/*
 * Turns a bracketed circuit description into a flat list of segments by collapsing groups from the
 * inside out into named replacement objects, which refer to each other by name.
 */
using CircuitLib;
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;
using System.Xml.Schema;


public class PlaygroundCircuitParserByReplacement
{
    public static List<Segment> ParseSequence(String source)
    {
        return Parse(source);
    }

    /// <summary>
    /// Example: "[[A-&gt;B]]" loses its outer brackets, and the inner "[A-&gt;B]" becomes S0 with
    /// one segment from A to B. The text then reads "S0", no bracket pair remains and the loop
    /// stops.
    /// </summary>
    public static List<Segment> Parse(String source)
    {
        int templateCounter = 0;

        source = ReplacementUtils.RemoveOpenedBrackets(source);

        Dictionary<String, BaseReplacement> replacements = new Dictionary<string, BaseReplacement>();

        Debug.LogWarning("SOURCE = " + source);

        // Square-bracket groups are collapsed first, innermost first; the outermost curly-brace
        // group is taken only when none remain.
        BracketPosition bp = ReplacementUtils.FindInnerBrackets(source, new char[2] { '[', ']' });
        if (!bp.Success)
        {
            bp = ReplacementUtils.FindOutterBrackets(source, new char[2] { '{', '}' });
        }


        while (bp.Success)
        {
            String sourcePart = source.Substring(bp.Start, bp.Length);
            BaseReplacement replacement = null;

            if (ReplacementUtils.IsSerialPart(sourcePart))
            {
                replacement = new SerialReplacement(templateCounter)
                {
                    Template = sourcePart
                };
            }
            else if (ReplacementUtils.IsParallelPart(sourcePart))
            {
                replacement = new ParallelReplacement(templateCounter)
                {
                    Template = sourcePart
                };
            }

            // The counter rises for every group, so each replacement name is unique.
            templateCounter++;

            // Replace swaps every occurrence of the chunk for the name, so identical groups share
            // one replacement. All replacements hold the same dictionary, so entries added later
            // are visible to them by name.
            source = source.Replace(sourcePart, replacement.Name);
            replacements.Add(replacement.Name, replacement);
            replacement.AllReplacements = replacements;


            bp = ReplacementUtils.FindInnerBrackets(source, new char[2] { '[', ']' });
            if (!bp.Success)
            {
                bp = ReplacementUtils.FindOutterBrackets(source, new char[2] { '{', '}' });
            }
        }

        List<Segment> segments = new List<Segment>();

        foreach (IReplacement replacement in replacements.Values)
        {
            segments.AddRange(replacement.Segments);
        }

        return segments;
    }

}
