/*
 * Parses by recursive descent: Calculate resets the shared text and pos, then ParseSum calls
 * ParseProduct, which calls ParseUnary, which reads a number or goes back into ParseSum for a
 * bracket, so each level binds tighter than the one calling it. All levels read the same two
 * fields, and only Accept and ParseNumber move pos forward past what they take.
 */
using System;
using System.Globalization;

namespace MathFunctions
{
    /// <summary>
    /// Evaluates an arithmetic expression in decimal: numbers with "." or "," as the decimal
    /// separator, + - * /, parentheses and unary minus or plus, with the usual precedence.
    /// Throws FormatException on anything else.
    /// </summary>
    public class MathParser
    {
        private string text;
        private int pos;

        public decimal Calculate(string expression)
        {
            text = expression;
            pos = 0;
            decimal result = ParseSum();
            // Leftover text is rejected here: in "2 3", ParseNumber reads 2, Accept finds no
            // operator at '3', and pos still points at it.
            SkipSpaces();
            if (pos < text.Length)
            {
                throw new FormatException("Unexpected '" + text[pos] + "' at " + pos + " in " + text);
            }
            return result;
        }

        private decimal ParseSum()
        {
            decimal result = ParseProduct();
            // The loop folds a chain from left to right, so "8-3-2" gives (8-3)-2 = 3, not 7.
            while (true)
            {
                if (Accept('+'))
                {
                    result += ParseProduct();
                }
                else if (Accept('-'))
                {
                    result -= ParseProduct();
                }
                else
                {
                    return result;
                }
            }
        }

        private decimal ParseProduct()
        {
            decimal result = ParseUnary();
            while (true)
            {
                if (Accept('*'))
                {
                    result *= ParseUnary();
                }
                else if (Accept('/'))
                {
                    // A zero divisor makes decimal division throw DivideByZeroException rather
                    // than FormatException.
                    result /= ParseUnary();
                }
                else
                {
                    return result;
                }
            }
        }

        private decimal ParseUnary()
        {
            if (Accept('-'))
            {
                // Recursion allows stacked signs: "--2" gives 2 and "-(1+2)" gives -3.
                return -ParseUnary();
            }
            if (Accept('+'))
            {
                return ParseUnary();
            }
            if (Accept('('))
            {
                decimal result = ParseSum();
                if (!Accept(')'))
                {
                    throw new FormatException("Missing ')' at " + pos + " in " + text);
                }
                return result;
            }
            return ParseNumber();
        }

        private decimal ParseNumber()
        {
            SkipSpaces();
            int start = pos;
            // Digits and both separators are taken as one run, so "1,5" becomes 1.5; a run such as
            // "1.2.3" gets through here and then fails in decimal.Parse with FormatException.
            while (pos < text.Length && (char.IsDigit(text[pos]) || text[pos] == '.' || text[pos] == ','))
            {
                pos++;
            }
            if (start == pos)
            {
                throw new FormatException("Number expected at " + pos + " in " + text);
            }
            string number = text.Substring(start, pos - start).Replace(',', '.');
            // No sign is allowed here because ParseUnary has already taken any sign in front of
            // the number.
            return decimal.Parse(number, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
        }

        private bool Accept(char c)
        {
            // Every Accept skips whitespace first, which is how spaces between any two tokens are
            // ignored.
            SkipSpaces();
            if (pos < text.Length && text[pos] == c)
            {
                pos++;
                return true;
            }
            return false;
        }

        private void SkipSpaces()
        {
            while (pos < text.Length && char.IsWhiteSpace(text[pos]))
            {
                pos++;
            }
        }
    }
}
