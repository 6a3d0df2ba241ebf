/*
 * PlayMaker action that applies one edit, chosen by CurrentAction, to a CustomArray of ints stored
 * in an FsmObject variable, then finishes immediately. A missing or wrongly typed list is replaced
 * by a new empty one, which is written back to the variable.
 */
using System;
using HutongGames.PlayMaker;
using UnityEngine;

  [ActionCategory("Arrays")]
  public class ArrayBuilderInt : FsmStateAction
  {
    public enum ActionsType
    {
      Clear,
      Add,
      AddArray,
      RemoveAt,
      RemoveArrayAt,
    };

    [RequiredField]
    public FsmObject TargetArray;
    public ActionsType CurrentAction;
    public FsmInt Item;
    public FsmInt[] Items;
    public FsmInt RemoveIndex;
    public FsmInt[] RemoveIndexes;

    CustomArray<int> array;

    public override void OnEnter()
    {
      array=TargetArray.Value as CustomArray<int>;
      var arrayIsNull = false;
      try
      {
        // The as-cast gives null for an empty or differently typed variable, so this call throws
        // and the catch flags it.
        array.IsInit();
      }
      catch (Exception)
      {
        arrayIsNull = true;
      }
      if (arrayIsNull)
      {
        array = new CustomArray<int>();
        TargetArray.Value = array;
      }

      switch (CurrentAction)
      {
        case ActionsType.Add:
          array.Add(Item.Value);
          break;
        case ActionsType.AddArray:
          foreach (var item in Items)
          {
            array.Add(item.Value);
          }
          break;
        case ActionsType.Clear:
          array.Clear();
          break;
        case ActionsType.RemoveAt:
          array.RemoveAt(RemoveIndex.Value);
          break;
        case ActionsType.RemoveArrayAt:
          // Indexes apply in turn to the shrinking list: removing 0 then 0 from three items drops
          // original items 0 and 1.
          foreach (var removeIndex in RemoveIndexes)
          {
            array.RemoveAt(removeIndex.Value);
          }
          break;
        default:
          break;
      }
      this.Finish();
    }
  }
