namespace CircuitLib
{

    /// <summary>
    /// Рассчитывается отношение фактической мощности к номинальной.
    /// </summary>
    public class Lamp : Element
    {
        float ratedPower;
        public Lamp(float resistance, float ratedPower)
            : base(resistance)
        {
            this.ratedPower = ratedPower;
        } 

        /// <summary>
        /// Voltage times Amperage; with 2 V and 0.5 A this gives 1.
        /// </summary>
        public float Power
        {
            get
            {
                return Voltage * Amperage;
            }
        }

        public float RatedPower
        {
            get
            {
                return ratedPower;
            }
            set
            {
                ratedPower = value;
            }
        }

        // Измерение (отношение) фактической мощности к номинальной.
        public float Capacity
        {
            get
            {
                // Zero RatedPower gives a float infinity or NaN, not an exception.
                return Power/RatedPower;
            }
        }
    }
}
