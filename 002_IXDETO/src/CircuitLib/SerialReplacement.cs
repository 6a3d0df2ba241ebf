/*
 * Serial group "X->Y" in the replacement tree. Its segments join the exit terminals of the left
 * part to the entry terminals of the right part, and nested groups are looked up by name in the
 * shared AllReplacements map.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CircuitLib
{
    public class SerialReplacement : BaseReplacement
    {

        public SerialReplacement(int id) : base(id)
        {

        }

        public override String Name
        {
            get
            {
                return "S" + id;
            }
        }

        /// <summary>
        /// On the top-level call, a nested left part contributes its exit side (its EndPart), since
        /// the segment leaves from there. When this group is itself nested, its entry side is the
        /// left part's entry side. A plain name is returned as it is.
        /// </summary>
        public override string[] StartPart(bool firstCall = true)
        {
            List<String> res = new List<string>();
            if (IsPartReplacement(Parts[0]))
            {
                if (firstCall)
                {
                    res.AddRange(AllReplacements[Parts[0]].EndPart(false));
                }
                else
                {
                    res.AddRange(AllReplacements[Parts[0]].StartPart(false));
                }                
            }
            else
            {
                res.Add(Parts[0]);
            }
            return res.ToArray();
        }

        /// <summary>
        /// Mirror of StartPart: the top-level call uses the right part's entry side, and a nested
        /// call returns the right part's exit side.
        /// </summary>
        public override string[] EndPart(bool firstCall = true)
        {
            List<String> res = new List<string>();
            if (IsPartReplacement(Parts[1]))
            {
                if (firstCall)
                {
                    res.AddRange(AllReplacements[Parts[1]].StartPart(false));
                }
                else
                {
                    res.AddRange(AllReplacements[Parts[1]].EndPart(false));
                }
            }
            else
            {
                res.Add(Parts[1]);
            }
            return res.ToArray();
        }

        /// <summary>
        /// Cartesian product of StartPart and EndPart: "[A-&gt;B]" yields one segment from A to B,
        /// and a left part with two exits yields two segments.
        /// </summary>
        public override List<Segment> Segments
        {
            get
            {
                List<Segment> res = new List<Segment>();

                foreach (String start in StartPart())
                {
                    foreach (String end in EndPart())
                    {
                        res.Add(new Segment()
                        {
                            Start = start,
                            End = end
                        });
                    }
                }

                return res;
            }
        }
        

        /// <summary>
        /// Drops the first and last characters, which are the brackets, trims, and splits on
        /// "-&gt;" while discarding empty pieces; "[A-&gt;B]" gives {"A","B"}.
        /// </summary>
        protected override void HandleTemplate()
        {
            String _template = template.Substring(1, template.Length - 2);
            _template = _template.Trim();
            parts = _template.Split(new String[] { "->" }, StringSplitOptions.RemoveEmptyEntries);
        }

    }
}
