/*
 * Rounds floatVariable to zero to four decimal places and stores the result as a float, as a
 * fixed-point string, or both. It does this once on enter, or every frame when everyFrame is set.
 * Each enum member's underlying value equals its number of decimal places, from None = 0 to Four =
 * 4. The float result is rounded with Mathf.Round after scaling by a power of ten; the string
 * result uses the standard "F" format.
 */
using System;
using HutongGames.PlayMaker;

namespace HutongGames.PlayMaker.Actions {
    [ActionCategory(ActionCategory.Math)]
    [Tooltip("Round Float with decimal places.")]
    public class FloatRound : FsmStateAction {

        [UIHint(UIHint.Variable)]
        [RequiredField]
        public FsmFloat floatVariable;
        [UIHint(UIHint.Variable)]
        public FsmFloat storeFloatResult;
        [UIHint(UIHint.Variable)]
        public FsmString storeStringResult;
        public Operation decimalPlaces = Operation.Two;

        public bool everyFrame;

        /// <summary>
        /// The member order matters: the string path casts these values to numbers to build the
        /// format, so reordering them changes the digits produced.
        /// </summary>
        public enum Operation {
            None, One, Two, Three, Four
        }

        public override void Reset() {
            this.floatVariable = null;
            this.storeFloatResult = null;
            this.storeStringResult = null;
            this.decimalPlaces = Operation.Two;
            this.everyFrame = false;
        }

        public override void OnEnter() {

            DoConvertFloat();

            // Without everyFrame the action finishes after one conversion; with it, OnUpdate
            // repeats the conversion.
            if(!everyFrame) {
                this.Finish();
            }
        }

        public override void OnUpdate() {
            DoConvertFloat();
        }

        private void DoConvertFloat() {
            // Each output is produced only when its variable is assigned; Reset clears both, so an
            // action left at its defaults writes nothing.
            if(this.storeFloatResult != null) {
                switch(decimalPlaces) {
                    case Operation.None:
                        this.storeFloatResult.Value = UnityEngine.Mathf.Round(floatVariable.Value);
                        break;
                    case Operation.One:
                        this.storeFloatResult.Value = UnityEngine.Mathf.Round(floatVariable.Value * 10f) / 10f;
                        break;
                    case Operation.Two:
                        // The value is scaled by 10 to the power of the places, rounded, and
                        // scaled back: 3.14159 with Two becomes 314.159, then 314, then 3.14.
                        this.storeFloatResult.Value = UnityEngine.Mathf.Round(floatVariable.Value * 100f) / 100f;
                        break;
                    case Operation.Three:
                        this.storeFloatResult.Value = UnityEngine.Mathf.Round(floatVariable.Value * 1000f) / 1000f;
                        break;
                    case Operation.Four:
                        this.storeFloatResult.Value = UnityEngine.Mathf.Round(floatVariable.Value * 10000f) / 10000f;
                        break;
                }
            }

            if(this.storeStringResult != null) {
                switch(decimalPlaces) {
                    case Operation.None:
                        // Casting the enum to double yields its place count, so the format string
                        // becomes "F0" here. 3.14159 with Two gives "F2" and "3.14".
                        // ToString(string) uses the current culture, which decides the decimal
                        // separator.
                        this.storeStringResult.Value = floatVariable.Value.ToString(
                            String.Format("F{0}", (double)Operation.None));
                        break;
                    case Operation.One:
                        this.storeStringResult.Value = floatVariable.Value.ToString(
                            String.Format("F{0}", (double)Operation.One));
                        break;
                    case Operation.Two:
                        this.storeStringResult.Value = floatVariable.Value.ToString(
                            String.Format("F{0}", (double)Operation.Two));
                        break;
                    case Operation.Three:
                        this.storeStringResult.Value = floatVariable.Value.ToString(
                            String.Format("F{0}", (double)Operation.Three));
                        break;
                    case Operation.Four:
                        this.storeStringResult.Value = floatVariable.Value.ToString(
                            String.Format("F{0}", (double)Operation.Four));
                        break;
                }
            }
        }
    }
}
