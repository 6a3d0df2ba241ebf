/*
 * Declares a PlayMaker state action that adds no members of its own.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace IXDETO.Tutorial
{
    public class MoveObjectTrigger : FsmStateAction
    {
    }
}
