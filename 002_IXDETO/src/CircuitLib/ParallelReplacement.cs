/*
 * Turns a bracketed template into a list of parts and flattens it back into plain parts. Setting
 * Template runs HandleTemplate, which drops the outer characters and splits on ':'. StartPart and
 * EndPart both walk Parts in order, keeping plain parts and expanding each "P"/"S" reference
 * through AllReplacements. AllReplacements must be assigned before either is called.
 */
using System.Collections.Generic;

namespace CircuitLib
{
    public class ParallelReplacement : BaseReplacement
    {
        public ParallelReplacement(int id) : base(id)
        {
            
        }
        
        /// <summary>
        /// The "P" plus id form is what IsPartReplacement accepts, so another template can refer to
        /// this one by this name.
        /// </summary>
        public override string Name => "P" + id;

        public override string[] StartPart(bool firstCall=true)
        {
            return GetAllPart();
        }

        public override string[] EndPart(bool firstCall=true)
        {
            return GetAllPart(false);
        }


        protected override void HandleTemplate()
        {
            // "(R1:P2)" becomes "R1:P2"; a template shorter than two characters makes Substring
            // throw.
            var newTemplate = template.Substring(1, template.Length - 2);
            newTemplate = newTemplate.Trim();
            // Removing empty entries means "R1::R2" and a trailing ':' add no blank parts.
            parts = newTemplate.Split(new char[] {':'}, System.StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// A referenced child that is neither parallel nor serial adds nothing. A reference missing
        /// from AllReplacements throws KeyNotFoundException.
        /// </summary>
        string[] GetAllPart(bool getStart=true)
        {
            var result = new List<string>();
            foreach (var part in Parts)
            {
                if (IsPartReplacement(part))
                {
                    var child = AllReplacements[part];

                    if (child is ParallelReplacement)
                    {
                        result.AddRange(getStart ? child.StartPart(false) : child.EndPart(false));
                    }
                    else if (child is SerialReplacement)
                    {
                        result.AddRange(getStart ? child.StartPart(false) : child.EndPart(false));
                    }
                }
                else
                {
                    result.Add(part);
                }
            }

            return result.ToArray();
        }
    }
}
