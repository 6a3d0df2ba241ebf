/*
 * PlayMaker action listed under the L0705_1 category whose OnEnter finishes at once; its public
 * fields show as settings in the state's inspector.
 */
using HutongGames.PlayMaker;

[ActionCategory("L0705_1")]
public class L0705_1MeasureControll : FsmStateAction
{
    public FsmGameObject SubTableGameObject;

    public FsmEvent NextStageEvent;

    public FsmString DialogNextButton;
    public FsmString DialogToNext;         //Следующий этап
    public FsmString DialogToNextHint;     //Подсказка следующий этап
    public FsmString DialogError;          //Ошибка
    public FsmString DialogErrorHint;      //Подсказка ошибка

    public int TargetRow = 0;
    public float PauseTime = 3f;

    public override void OnEnter()
    {
        Finish();
    }
}
