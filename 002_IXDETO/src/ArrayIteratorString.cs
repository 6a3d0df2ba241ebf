/*
 * PlayMaker action that walks a CustomArray of strings, one step per state entry. Reset rewinds,
 * IsComplete sends OnNext while items remain and OnEnd otherwise, GetCurrent copies the item to
 * Storage, and Next advances. The cursor is stored in the list itself.
 */
using HutongGames.PlayMaker;

  [ActionCategory("Arrays")]
  public class ArrayIteratorString : FsmStateAction
  {

    public enum ActionsType
    {
      Reset,
      Next,
      GetCurrent,
      IsComplete,
    };

    public FsmObject TargetArray; //not use fsmarray instead you can use custom_int_array

    public ActionsType CurrentAction;

    public FsmString Storage;

    public FsmEvent OnNext;
    public FsmEvent OnEnd;

    CustomArray<string> array; //implemets custom || some framework list

    public override void OnEnter()
    {
      array=TargetArray.Value as CustomArray<string>;

      switch (CurrentAction)
      {
        case ActionsType.Reset:
          array.ResetIter();
          break;
        case ActionsType.IsComplete:
          if(!array.IsComplete())
          {
            Fsm.Event(OnNext);
          }
          else
          {
            Fsm.Event(OnEnd);
          }
          break;
        case ActionsType.GetCurrent:
          // Past the last item the list indexer throws, so test IsComplete first.
          Storage.Value=array.GetCurrent();
          break;
        case ActionsType.Next:
          array.Next();
          break;
        default:
          break;
      }
      this.Finish();
    }
  }
