using CircuitLib;

namespace CircuitLIbrary.Elements
{
    /// <summary>
    /// Реостат. Меняет свое сопротивление в определенных границах от минимального до максимального.
    /// </summary>
    public class Reostat : Element
    {
        /// <summary>
        /// Минимальное и максимальное сопротивление.
        /// Границы значений реостата.
        /// </summary>
        public Reostat(float resistance, float minResistance, float maxResistance)
            : base(resistance)
        {
            // Bounds are set before CurrentResistance so the clamp uses them; the base constructor
            // stored the raw value first.
            this.MinResistance = minResistance;
            this.MaxResistance = maxResistance;
            this.CurrentResistance = resistance;
        }

        /// <summary>
        /// Изменение сопротивления реостата.
        /// </summary>
        public float CurrentResistance
        {
            // Clamps to the range: with bounds 1 and 10, 0.5 becomes 1 and 12 becomes 10.
            set {
                if(value < MinResistance)
                {
                    resistance = MinResistance;
                } else if(value > MaxResistance)
                {
                    resistance = MaxResistance;
                } else {
                    resistance = value;
                }
            }
        }

        /// <summary>
        /// Минимальное и максимальное сопротивление.
        /// Границы значений реостата.
        /// </summary>
        public float MinResistance {get;set;}

        /// <summary>
        /// Минимальное и максимальное сопротивление.
        /// Границы значений реостата.
        /// </summary>
        public float MaxResistance {get;set;}



    }
}
