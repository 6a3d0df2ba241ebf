/*
 * Extends ObjectSwitcher so that, after the initial awake and after each next or previous switch,
 * every component on the active object that implements IExecutableObject has Execute called.
 * SetActive only defers to the base and calls no Execute itself.
 */
using UnityEngine;

public class ExecutableObjectSwitcher : ObjectSwitcher
{
    public interface IExecutableObject
    {
        void Execute();
    }

    protected override void CustomAwake()
    {
        base.CustomAwake();
        Exec();
    }

    public override void SetActive(GameObject gObject)
    {
        base.SetActive(gObject);
    }

    public override void ActivateNext()
    {
        base.ActivateNext();
        Exec();
    }

    public override void ActivatePrev()
    {
        base.ActivatePrev();
        Exec();
    }

    private void Exec()
    {
        var current = GetActiveGameObject();
        // GetComponents with an interface type returns the implementing components; the is check
        // guards the cast.
        var comps = current.GetComponents(typeof(IExecutableObject));
        for (int i = 0; i < comps.Length; i++)
        {
            if (comps[i] is IExecutableObject)
            {
                var obj = comps[i] as IExecutableObject;
                obj.Execute();
            }
        }
    }
}
