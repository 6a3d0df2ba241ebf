namespace CircuitLib
{
    /// <summary>
    /// Представляет элемент с сопротивлением.
    /// Резистор. Представляет активное сопротивление.
    /// </summary>
    public class Resistor : Element
    {
        /// <summary>
        /// Holds a single constant resistance; only the near-zero raise in Element applies.
        /// </summary>
        public Resistor(float resistance)
            : base(resistance)
        {
            
        }
    }
}
