/*
 * Battery element whose Voltage getter returns the stored value; only the getter is overridden, so
 * Element's inherited setter still writes that value.
 */
namespace CircuitLib
{
    /// <summary>
    /// The voltage is always the same.
    /// </summary>
    public class Battery : Element
    {
        public Battery(float resistance, float voltage, float amperage)
                    : base(resistance, voltage, amperage)
            {
               
            }

        public override float Voltage
        {
            get
            {
                return this.voltage;
            }
        }
    }
}
