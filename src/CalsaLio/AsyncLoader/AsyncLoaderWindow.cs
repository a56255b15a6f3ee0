/*
 * Loading overlay window whose show and hide animation drives the CanvasGroup that
 * RequireComponent guarantees.
 */
using CalsaLio.Utils.Extensions;
using CalsaLio.Windows;
using UnityEngine;
using Object = UnityEngine.Object;

namespace CalsaLio.AsyncLoader
{
    [RequireComponent(typeof(CanvasGroup))]
    public class AsyncLoaderWindow : Window
    {
        protected override IWindowAnimation GetAnimation()
        {
            return new AsyncLoaderWindowAnimation(GetComponent<CanvasGroup>());
        }
    }
}
