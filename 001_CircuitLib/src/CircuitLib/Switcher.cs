namespace CircuitLib
{
    /// <summary>
    /// Пока представляет ключ.
    /// </summary>
    public class Switcher : Element
    {
        // NOTE: У насттоящего ключа минимальное сопротивление 0.
        public Switcher(float resistance) : base(resistance)
        {

        }

        /// <summary>
        /// Not read by any resistance or amperage calculation here.
        /// </summary>
        public bool IsSwitched {get;set;}
    }
}
