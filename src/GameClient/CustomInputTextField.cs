using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using SLua;
namespace GameClient
{
    [DoNotToLua]
    public class CustomInputTextField : InputField
    {
        public CustomInputTextField() : base() { }

        /// <summary>
        /// StartCoroutine needs an active GameObject, so call this only while the field is shown.
        /// </summary>
        public void DoForceMoveTextEnd()
        {
            this.StartCoroutine(MoveTextEnd_NextFrame());
        }

        public IEnumerator MoveTextEnd_NextFrame()
        {
            // wait for 1 frame for the text generation to be executed and
            // therefore the scroll size to be updated.
            yield return 0;

            // Passing false moves the caret without selecting text.
            MoveTextEnd(false);
        }
    }
}
