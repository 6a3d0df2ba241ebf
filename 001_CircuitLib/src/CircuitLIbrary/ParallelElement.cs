/*
 * Treats a list of elements joined across the same two points as one element, deriving its
 * resistance, current and voltage from the members.
 */
using System.Text;
using System.Collections.Generic;
using System.Linq;

namespace CircuitLIbrary
{
    using CircuitLib;
    public class ParallelElement : Element
    {
        /// <summary>
        /// The constructor does not create this list, so it must be assigned before any property is
        /// read; the Voltage getter also needs at least one member.
        /// </summary>
        public List<Element> Elements;
        public ParallelElement()
            : base(0.0f, 0.0f, 0.0f)
        {
        
        }

        public override string Name
        {
            get {
                StringBuilder sb = new StringBuilder();
                foreach(var elm in Elements)
                {
                    sb.Append(elm.Name).Append(":");
                }
                if(Elements.Count > 0)
                {
                    // Drops the trailing colon, so members R1 and R2 give "[R1:R2]", and an empty
                    // list gives "[]".
                    sb.Remove(sb.Length-1, 1);
                }
                return string.Format("[{0}]", sb);
            }
        }

        /// <summary>
        /// Reciprocal of the summed reciprocals: members of 2 Ω and 2 Ω give 1 Ω.
        /// </summary>
        public override float Resistance
        {
            get{
                // Arhitecture: Про 1.0f - это я придумал. Без этого вылетал чекер.
                return 1.0f/Elements.Sum<Element>(x => 1.0f/x.Resistance);
            }
        }

        public override float Amperage
        {
            get{
                // Parallel branches add their currents.
                return Elements.Sum<Element>(x => x.Amperage);
            }
        }

        public override float Voltage
        {
            get{
                return Elements[0].Voltage;
            }
            set
            {
               // Every branch gets the same voltage, which is why the getter can read just the
               // first member.
               Elements.ForEach(x => x.Voltage = value);
            }
        }
    }
}
