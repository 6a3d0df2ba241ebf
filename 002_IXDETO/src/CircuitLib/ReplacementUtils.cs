/*
 * Static string helpers for the circuit-notation parser: stripping one outer bracket pair, joining
 * parts, classifying a bracketed chunk as serial or parallel, and finding the next bracket pair to
 * collapse. The parser calls FindInnerBrackets with square brackets and falls back to
 * FindOutterBrackets with curly braces, so nested groups are reduced from the inside out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CircuitLib
{
    public class ReplacementUtils
    {
        /// <summary>
        /// When the text starts with '[', drops the first and the last character, whatever the last
        /// one is, then trims; "[ A-&gt;B ]" becomes "A-&gt;B". Text not starting with '[' comes
        /// back unchanged.
        /// </summary>
        public static string RemoveOpenedBrackets(String source)
        {
            if (source.StartsWith("["))
            {
                source = source.Remove(0,1);
                source = source.Remove(source.Length-1, 1);
                source = source.Trim();
            }
            return source;
        }

        /// <summary>
        /// Appends a space after every part, including the last, so {"A","B"} gives "A B ".
        /// </summary>
        public static String PartsToString(String[] parts)
        {
            StringBuilder resString = new StringBuilder();
            foreach (String s in parts)
            {
                resString.Append(s).Append(" ");
            }
            return resString.ToString();
        }

        public static bool IsSerialPart(String target)
        {
            return target.Contains("->") && !target.Contains(":");
        }

        /// <summary>
        /// A chunk with both separators, or with neither, counts as neither serial nor parallel.
        /// </summary>
        public static bool IsParallelPart(String target)
        {
            return !target.Contains("->") && target.Contains(":");
        }


        /// <summary>
        /// Scans once from the left, pushing each opening index; the first closing bracket met
        /// while an opening is pending is paired with the most recent opening, which gives an
        /// innermost pair. For "[a[b]c]" the result is Start 2, End 4. Closing brackets seen before
        /// any opening are skipped.
        /// </summary>
        public static BracketPosition FindInnerBrackets(String target, char[] bracketTemplates)
        {
            String s = target;
            Stack<int> leftBracketsIndexes = new Stack<int>();
            bool repeat = true;

            while (repeat)
            {
                repeat = false;
                for (int i = 0; i < s.Length; i++)
                {
                    char ch = s[i];

                    if (ch == bracketTemplates[0])
                    {
                        leftBracketsIndexes.Push(i);
                    }

                    if (ch == bracketTemplates[1] && leftBracketsIndexes.Count > 0)
                    {
                        int startIndex = leftBracketsIndexes.Pop();
                        int endIndex = i;

                        return new BracketPosition()
                        {
                            Success = true,
                            Start = startIndex,
                            End = endIndex
                        };
                    }
                }
            }

            return new BracketPosition()
            {
                Success = false
            };
        }

        /// <summary>
        /// Counts openings and closings and returns as soon as the two counts are equal and
        /// non-zero. It pairs the earliest opening with the closing just read, because LINQ Last()
        /// on a stack returns its bottom element. For "{a{b}c}{d}" the result is Start 0, End 6.
        /// </summary>
        public static BracketPosition FindOutterBrackets(String target, char[] bracketTemplates)
        {
            String s = target;
            Stack<int> leftBracketsIndexes = new Stack<int>();
            Stack<int> rightBracketsIndexes = new Stack<int>();

            bool repeat = true;

            while (repeat)
            {
                repeat = false;
                for (int i = 0; i < s.Length; i++)
                {
                    char ch = s[i];

                    if (ch == bracketTemplates[0])
                    {
                        leftBracketsIndexes.Push(i);
                    }

                    if (ch == bracketTemplates[1])
                    {
                        rightBracketsIndexes.Push(i);
                    }

                    if ((leftBracketsIndexes.Count > 0) && (leftBracketsIndexes.Count == rightBracketsIndexes.Count))
                    {
                        int startIndex = leftBracketsIndexes.Last();
                        int endIndex = rightBracketsIndexes.Pop();

                        return new BracketPosition()
                        {
                            Success = true,
                            Start = startIndex,
                            End = endIndex
                        };
                    }
                }
            }

            return new BracketPosition()
            {
                Success = false
            };
        }
    }
}
