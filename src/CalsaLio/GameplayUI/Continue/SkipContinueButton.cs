/*
 * Skip button shown during the continue countdown; its mediator handles clicks.
 */
using CalsaLio.Strange;
using UnityEngine.UI;

namespace CalsaLio.GameplayUI.Continue
{
    public class SkipContinueButton : HButton
    {
    }
}
