/*
 * Reads or writes one field or property of a component on GAME_OBJECT by reflection, and exchanges
 * the value with the typed Fsm variables held as fields here. Processing resolves the component
 * type from the CHOICED_COMPONENT string through OtherUtils.getType, fetches that component, and
 * looks up the member named in CHOICED_PROPERTY_INFO as either a property or a field, according to
 * filedType. For Get, the value read goes to SetValueToField, which fills every variable that
 * matches its runtime type. For Set, GetValueFromField supplies the variable that matches the
 * member's declared type. With everyFrame on, OnUpdate repeats this every frame and the action
 * doesn't finish on its own.
 */
using System;
using System.Reflection;
using Helpers;
using UnityEngine;
using HutongGames.PlayMaker;

[ActionCategory("Custom")]
public class GetValueFromComponent : FsmStateAction
{

    public enum Action
    {
        Get = 0,
        Set = 1
    }

    public enum FieldType
    {
        Field = 0,
        Property = 1
    }

    [RequiredField]
    public FsmGameObject GAME_OBJECT;
    [RequiredField]
    public PlayMakerFSM FSM;

    public Action action;

    public FsmBool everyFrame;
    public FsmString CHOICED_COMPONENT;

    public FsmString CHOICED_PROPERTY_INFO;
    public FieldType filedType;
    public FsmBool fsmBool;
    public FsmColor fsmColor;
    public FsmFloat fsmFloat;
    public FsmGameObject fsmGameObject;
    public FsmInt fsmInt;
    public FsmMaterial fsmMaterial;
    public FsmObject fsmObject;
    public FsmQuaternion fsmQuaternion;
    public FsmRect fsmRect;
    public FsmString fsmString;
    public FsmTexture fsmTexture;
    public FsmVector2 fsmVector2;
    public FsmVector3 fsmVector3;
    public GetValueFromComponent()
        : base()
    {
    }

    public override void OnEnter()
    {
        Processing();

        if (!everyFrame.Value)
        {
            Finish();
        }
    }

    public override void OnUpdate()
    {
        if (everyFrame.Value)
        {
            Processing();
        }
    }

    void Processing()
    {

        // Both the component name and the member name must be non-empty; otherwise nothing is read
        // or written.
        if (CHOICED_COMPONENT.Value != string.Empty && CHOICED_PROPERTY_INFO.Value != string.Empty)
        {
            Type type = OtherUtils.getType(CHOICED_COMPONENT.Value);
            // GetComponent with the resolved type gives null when the object lacks that component,
            // and then nothing is read or written.
            Component component = GAME_OBJECT.Value.GetComponent(type);

            if (component != null)
            {
                // Get and Set are separate checks, but action holds only one value, so at most one
                // of them runs per call.
                if (action == Action.Get)
                {
                    object value = null;

                    if (filedType == FieldType.Property)
                    {
                        // The single-string GetProperty and GetField overloads find public members
                        // only, so private members named here aren't found.
                        PropertyInfo propertyInfo = type.GetProperty(CHOICED_PROPERTY_INFO.Value);
                        value = propertyInfo.GetValue(component, null);
                    }
                    else
                    {
                        FieldInfo fieldInfo = type.GetField(CHOICED_PROPERTY_INFO.Value);
                        value = fieldInfo.GetValue(component);
                    }

                    SetValueToField(value);
                }
                if (action == Action.Set)
                {

                    if (filedType == FieldType.Property)
                    {
                        PropertyInfo property = type.GetProperty(CHOICED_PROPERTY_INFO.Value);
                        // The declared member type, not the value, chooses which variable is
                        // written, so a float property takes fsmFloat.Value.
                        property.SetValue(component, GetValueFromField(property.PropertyType), null);
                    }
                    else
                    {
                        FieldInfo fieldInfo = type.GetField(CHOICED_PROPERTY_INFO.Value);
                        fieldInfo.SetValue(component, GetValueFromField(fieldInfo.FieldType));
                    }
                }
            }
        }
    }

    void SetValueToField(object _value)
    {
        // A null value read from the member leaves every variable unchanged.
        if (_value == null)
        {
            return;
        }

        // Types must match exactly, except that any Texture fills fsmTexture and any
        // UnityEngine.Object, subclasses included, also fills fsmObject.
        Type valueType = _value.GetType();

        // Each check is a separate if, so one value can fill more than one variable. An int of 5
        // fills fsmInt only, never fsmFloat.
        if (valueType == typeof(bool))
        {
            fsmBool.Value = (bool)_value;
        }
        if (valueType == typeof(Color))
        {
            fsmColor.Value = (Color)_value;
        }
        if (valueType == typeof(float))
        {
            fsmFloat.Value = (float)_value;
        }
        if (valueType == typeof(GameObject))
        {
            fsmGameObject.Value = (GameObject)_value;
        }
        if (valueType == typeof(int))
        {
            fsmInt.Value = (int)_value;
        }
        if (valueType == typeof(Material))
        {
            fsmMaterial.Value = (Material)_value;
        }
        if (_value is UnityEngine.Object)
        {
            fsmObject.Value = (UnityEngine.Object)_value;
        }
        if (valueType == typeof(Quaternion))
        {
            fsmQuaternion.Value = (Quaternion)_value;
        }
        if (valueType == typeof(Rect))
        {
            fsmRect.Value = (Rect)_value;
        }
        if (valueType == typeof(string))
        {
            fsmString.Value = (string)_value;
        }
        if (_value is Texture)
        {
            fsmTexture.Value = (Texture)_value;
        }
        if (valueType == typeof(Vector2))
        {
            fsmVector2.Value = (Vector2)_value;
        }
        if (valueType == typeof(Vector3))
        {
            fsmVector3.Value = (Vector3)_value;
        }
    }

    /// <summary>
    /// Matches the declared type exactly, unlike the is-checks in SetValueToField: a member typed
    /// Texture2D finds no entry here and receives null.
    /// </summary>
    object GetValueFromField(Type t)
    {
        if (t == typeof(bool))
        {
            return fsmBool.Value;
        }
        if (t == typeof(Color))
        {
            return fsmColor.Value;
        }
        if (t == typeof(float))
        {
            return fsmFloat.Value;
        }
        if (t == typeof(GameObject))
        {
            return fsmGameObject.Value;
        }
        if (t == typeof(int))
        {
            return fsmInt.Value;
        }
        if (t == typeof(Material))
        {
            return fsmMaterial.Value;
        }
        if (t == typeof(UnityEngine.Object))
        {
            return fsmObject.Value;
        }
        if (t == typeof(Quaternion))
        {
            return fsmQuaternion.Value;
        }
        if (t == typeof(Rect))
        {
            return fsmRect.Value;
        }
        if (t == typeof(string))
        {
            return fsmString.Value;
        }
        if (t == typeof(Texture))
        {
            return fsmTexture.Value;
        }
        if (t == typeof(Vector2))
        {
            return fsmVector2.Value;
        }
        if (t == typeof(Vector3))
        {
            return fsmVector3.Value;
        }
        return null;
    }
}
