/*
 * Base for every circuit part. It stores resistance, voltage and current, derives current as
 * voltage over resistance, and owns two cleats whose POSITIVE/NEGATIVE marks decide polarity.
 * GetPositiveCleat and GetNegativeCleat resolve polarity only when the two cleats carry opposite
 * marks, and CleatSetted builds on them. Derived elements override the virtual properties to
 * compose values or keep them fixed.
 */
namespace CircuitLib
{
    using System;

    public class Element
    {
        protected Cleat a;
        protected Cleat b;

        protected float resistance;
        protected float voltage;
        protected float amperage;
        /// <summary>
        /// Starts as an empty delegate, so it can be invoked without a null check.
        /// </summary>
        public Action<Element> OnStateChange = (Element element) => { };

        public Element(float resistance, float voltage, float amperage)
        {
            var epsilon = 0.00000000001f;
            // A resistance within 1e-11 of zero is replaced by that epsilon so that Amperage never
            // divides by zero; this applies only here, not in the Resistance setter.
            this.resistance = Math.Abs(resistance) < epsilon ? epsilon : resistance;
            this.voltage = voltage;
            this.amperage = amperage;
            this.a = new Cleat();
            this.b = new Cleat();
        }

        public Element(float resistance)
            : this(resistance, 0.0f, 0.0f) {}

        public virtual float Resistance
        {
            get
            {
                return this.resistance;
            }

            set
            {
                resistance = value;
            }
        }

        public virtual float Voltage
        {
            get
            {
                return this.voltage;
            }

            set
            {
                this.voltage = value;
            }
        }

        public virtual float Amperage
        {
            get
            {
                // Ohm's law from the stored fields: 6 V across 3 Ω gives 2 A. Derived elements
                // that override Voltage or Resistance must also override this, since it reads the
                // fields directly.
                return voltage / resistance;
            }
        }

        public virtual Cleat A
        {
            get
            {
                return this.a;
            }

            set
            {
                this.a = value;
            }
        }

        public virtual Cleat B
        {
            get
            {
                return this.b;
            }

            set
            {
                this.b = value;
            }
        }

        public bool CleatSetted
        {
            get
            {
                // True only when one cleat is POSITIVE and the other NEGATIVE; NOT_DEFINE on
                // either side, or equal marks, give false.
                return GetPositiveCleat()!=null && GetNegativeCleat()!=null && GetPositiveCleat() != GetNegativeCleat();
            }
        }

        public virtual string Name {get; set;}

        public Cleat GetOtherCleat(Cleat cleat)
        {
            // Compares references, so a cleat that belongs to another element yields null.
            if (cleat == this.a)
            {
                return this.b;
            }
            else if (cleat == this.b)
            {
                return this.a;
            }
            else
            {
                return null;
            }
        }

        // null - не определен
        public virtual Cleat GetPositiveCleat()
        {
            // Besides returning the cleat, the lookup rewrites its Description from Name, so
            // ToString then shows e.g. "R1+A".
            if (this.a.Status == Cleat.CleatStatus.POSITIVE && this.b.Status == Cleat.CleatStatus.NEGATIVE)
            {
                this.a.Description = Name + "+A";
                return this.a;
            }
            else if (this.b.Status == Cleat.CleatStatus.POSITIVE && this.a.Status == Cleat.CleatStatus.NEGATIVE)
            {
                this.b.Description = Name + "+B";
                return this.b;
            }
            else
            {
                return null;
            }
        }

        // null - не определен.
        public virtual Cleat GetNegativeCleat()
        {
            if (this.a.Status == Cleat.CleatStatus.POSITIVE && this.b.Status == Cleat.CleatStatus.NEGATIVE)
            {
                this.b.Description = Name + "-B";
                return this.b;
            }
            else if (this.b.Status == Cleat.CleatStatus.POSITIVE && this.a.Status == Cleat.CleatStatus.NEGATIVE)
            {
                this.a.Description = Name + "-A";
                return this.a;
            }
            else
            {
                return null;
            }
        }

        public class Cleat
        {
            /// <summary>
            /// A new Cleat starts as NOT_DEFINE, the enum's first value.
            /// </summary>
            public CleatStatus Status { get; set; }
            public enum CleatStatus
            {
                NOT_DEFINE,
                POSITIVE,
                NEGATIVE
            }

            public string Description { get; set; }

            public override string ToString()
            {
                // Null for a fresh cleat; the polarity lookups set it.
                return Description;
            }
        }
    }
}
