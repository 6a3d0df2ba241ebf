/*
 * Ammeter element that keeps Element's resistance, voltage and current and adds a settable
 * NeighbourhoodAmperage value.
 */
namespace CircuitLib
{
    public class Ammeter : Element
    {

        public Ammeter(float resistance, float voltage, float amperage)
                    : base(resistance, voltage, amperage)
            {
               
            }

        // Amperage corrected. 
        public float NeighbourhoodAmperage {get; set;}
    }
}
