/*
 * Treats two chained elements as one: resistances and voltages add, the current is Start's, and
 * the chain's negative end is Start's negative cleat while its positive end is End's positive
 * cleat.
 */
namespace CircuitLIbrary
{
    using CircuitLib;
    /// <summary>
    /// Это собственно последовательность.
    /// </summary>
    public class SerialElement : Element
    {
        /// <summary>
        /// Элементы последовательности.
        /// </summary>
        public Element Start;
        public Element End;

        public SerialElement()
            : base(0.0f, 0.0f, 0.0f)
        {
        }        

        public override float Resistance
        {
            get
            {
                return Start.Resistance + End.Resistance;
            }
        }

        public override float Amperage
        {
            get
            {
                // Elements in series carry one current, so Start's value stands for the whole
                // chain.
                return Start.Amperage;
            }
        }

        
        public override float Voltage
        {
            get
            {
                return Start.Voltage + End.Voltage;
            }
            set
            {
                // Splits the voltage in proportion to resistance: 2 Ω and 4 Ω with 12 V give Start
                // 4 V and End 8 V.
                float sa = Start.Resistance/(Start.Resistance + End.Resistance);

                // When Start or End is itself a SerialElement or ParallelElement, its own setter
                // passes the share on down to its members.
                Start.Voltage = value*sa;
                End.Voltage = value*End.Resistance/(Start.Resistance + End.Resistance);
            }
        }

        public override string Name
        {
            get
            {
                return string.Format("[{0}->{1}]", Start.Name, End.Name);
            }
        }

        public override Cleat GetNegativeCleat()
        {
            return Start.GetNegativeCleat();
        }

        public override Cleat GetPositiveCleat()
        {
            return End.GetPositiveCleat();
        }
    }
}
