// Stand-in for PlayMaker (HutongGames.PlayMaker), which can't be had here: the FSM variables (NamedVariable and its kinds, FsmOwnerDefault).
using UnityEngine;

namespace HutongGames.PlayMaker
{
    public abstract class NamedVariable
    {
        public string Name { get; set; }

        // Set when the field stands for an FSM variable; with no name given as well, the field is None.
        public bool UseVariable { get; set; }

        public bool IsNone
        {
            get { return UseVariable && string.IsNullOrEmpty(Name); }
        }

        protected NamedVariable()
        {
            Name = string.Empty;
        }
    }

    // Every kind declares its own Value property: the project maps value types to variable kinds by it (FsmTypesOperator).
    public class FsmFloat : NamedVariable
    {
        public float Value { get; set; }

        public static implicit operator FsmFloat(float value)
        {
            return new FsmFloat { Value = value };
        }
    }

    public class FsmInt : NamedVariable
    {
        public int Value { get; set; }

        public static implicit operator FsmInt(int value)
        {
            return new FsmInt { Value = value };
        }
    }

    public class FsmBool : NamedVariable
    {
        public bool Value { get; set; }

        public static implicit operator FsmBool(bool value)
        {
            return new FsmBool { Value = value };
        }
    }

    public class FsmString : NamedVariable
    {
        private string value = string.Empty;

        public string Value
        {
            get { return value; }
            set { this.value = value; }
        }

        public static implicit operator FsmString(string value)
        {
            return new FsmString { Value = value };
        }
    }

    public class FsmGameObject : NamedVariable
    {
        public GameObject Value { get; set; }

        public static implicit operator FsmGameObject(GameObject value)
        {
            return new FsmGameObject { Value = value };
        }
    }

    public class FsmObject : NamedVariable
    {
        public Object Value { get; set; }
    }

    public class FsmMaterial : NamedVariable
    {
        public Material Value { get; set; }
    }

    public class FsmTexture : NamedVariable
    {
        public Texture Value { get; set; }
    }

    public class FsmVector2 : NamedVariable
    {
        public Vector2 Value { get; set; }
    }

    public class FsmVector3 : NamedVariable
    {
        public Vector3 Value { get; set; }
    }

    public class FsmColor : NamedVariable
    {
        public Color Value { get; set; }
    }

    public class FsmRect : NamedVariable
    {
        public Rect Value { get; set; }
    }

    public class FsmQuaternion : NamedVariable
    {
        public Quaternion Value { get; set; }
    }

    public enum OwnerOption
    {
        UseOwner,
        SpecifyGameObject
    }

    // A game object field that is the FSM's own object unless another one is specified (Fsm.GetOwnerDefaultTarget).
    public class FsmOwnerDefault
    {
        public OwnerOption OwnerOption { get; set; }

        public FsmGameObject GameObject { get; set; }

        public FsmOwnerDefault()
        {
            GameObject = new FsmGameObject();
        }
    }
}
