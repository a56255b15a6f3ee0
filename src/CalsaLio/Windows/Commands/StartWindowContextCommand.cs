/*
 * Starts the window context held by the WindowContextView of the loaded scenes.
 */
using CalsaLio.Strange;
using UnityEngine;

namespace CalsaLio.Windows.Commands
{
    public class StartWindowContextCommand : HCommand
    {
        public override void Execute()
        {
            var view = Object.FindObjectOfType<WindowContextView>();
            if (view == null)
            {
                Debug.LogError("[Windows] No WindowContextView in the loaded scenes.");
                return;
            }

            view.context.Start();
        }
    }
}
