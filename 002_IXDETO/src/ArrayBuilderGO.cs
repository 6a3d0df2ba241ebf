/*
 * PlayMaker action that applies one edit, chosen by CurrentAction, to a CustomArray of GameObjects
 * stored in an FsmObject variable, then finishes immediately. A missing or wrongly typed list is
 * replaced by a new empty one, which is written back to the variable.
 */
using System;
using HutongGames.PlayMaker;
using UnityEngine;

  [ActionCategory("Arrays")]
  public class ArrayBuilderGO : FsmStateAction
  {
    public enum ActionsType
    {
      Clear,
      Add,
      AddArray,
      RemoveAt,
      RemoveArrayAt,
    };

    public FsmObject TargetArray;
    public ActionsType CurrentAction;
    public FsmGameObject Item;
    public FsmGameObject[] Items;
    public FsmInt RemoveIndex;
    public FsmInt[] RemoveIndexes;

    CustomArray<GameObject> array;

    public override void OnEnter()
    {
      array=TargetArray.Value as CustomArray<GameObject>;
      var arrayIsNull = false;
      try
      {
        // A null array makes this call throw, and the catch treats that as the missing-list case.
        array.IsInit();
      }
      catch (Exception)
      {
        arrayIsNull = true;
      }
      if(arrayIsNull)
      {
        array=new CustomArray<GameObject>();
        TargetArray.Value=array;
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
          // Indexes apply in turn to the shrinking list: removing 1 then 3 from five items drops
          // original items 1 and 4.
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
