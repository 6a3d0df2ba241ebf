/*
 * Holds shared defaults for info messages: a one-second lifetime and the sprite names of the three
 * icons. Create instantiates the InfoMessage prefab from Resources and returns its
 * InfoMessageBehaviour.
 */
using System;
using UnityEngine;

using Object = UnityEngine.Object;

namespace IXDETO.ThreeGenUI
{
    public class InfoMessage
    {
        public const float DefaultLifeTime = 1f;
        public const string InfoIcon = "info_message_info_icon";
        public const string WarningIcon = "info_message_warning_icon";
        public const string ErrorIcon = "info_message_error_icon";

        public static InfoMessageBehaviour Create()
        {
            GameObject go = Object.Instantiate(Resources.Load("InfoMessage")) as GameObject ;
            return go.GetComponent<InfoMessageBehaviour>();
        }
    } 
}
