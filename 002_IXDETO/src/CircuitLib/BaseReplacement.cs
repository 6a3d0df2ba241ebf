using System.Collections.Generic;
using System.Linq;

namespace CircuitLib
{
    /// <summary>
    /// A replacement holds a template split into parts. A part made of "P" or "S" followed by digits
    /// names another replacement, which is looked up in AllReplacements.
    /// </summary>
    public class BaseReplacement : IReplacement
    {
        protected int id;
        protected string template;
        protected string[] parts;

        public Dictionary<string, BaseReplacement> AllReplacements { get; set; }

        public BaseReplacement(int id)
        {
            this.id = id;
        }

        public string Template
        {
            get => template;
            set
            {
                template = value;
                HandleTemplate();
            }
        }

        public virtual List<Segment> Segments
        {
            get
            {
                return new List<Segment>();
            }
        }

        public virtual string Name { get; private set; }

        public virtual bool IsSimple
        {
            get
            {
                // The replacement counts as simple when none of its parts refers to another
                // replacement. The parts must already be set by HandleTemplate.
                return parts.All(part => !IsPartReplacement(part));
            }
        }

        public string[] Parts
        {
            get { return parts; }
        }
        

        public virtual string[] StartPart(bool firstCall = true)
        {
            return new string[0];
        }

        public virtual string[] EndPart(bool firstCall = true)
        {
            return new string[0];
        }

        protected virtual void HandleTemplate()
        {
            
        }

        protected bool IsPartReplacement(string part)
        {
            // Names made of "P" or "S" followed by digits count as references, so both "P1" and
            // "P12" count.
            return part.Length >= 2 && (part.StartsWith("P") || part.StartsWith("S"))
                && part.Skip(1).All(char.IsDigit);
        }
    }
}
