/*
 * Pooled environment piece that animates in and out with DOTween. Each instance tags its tweens
 * with its own GUID, so Kill(guid) stops only its own sequence before a new one starts. Refresh
 * pops the object from zero to 1.2 and settles it at 1 over 0.3 s. Destroy pops it to 1.2, shrinks
 * it to 0 and returns it to the pool when the sequence completes.
 */
using Planes.ObjectPool;
using DG.Tweening;
using System;
using UnityEngine;

namespace Planes.Levels
{
    public class EnvironmentObject : MonoBehaviour, IPoolObject
    {
        private string guid;

        private void Awake()
        {
            guid = Guid.NewGuid().ToString();
        }

        public void Destroy()
        {
            // Killing first keeps a running Refresh from fighting the shrink.
            DOTween.Kill(guid);
            var seq = DOTween.Sequence();
            seq.Append(transform.DOScale(1.2f, 0.1f))
                .Append(transform.DOScale(0, 0.2f))
                .OnComplete(Despawn)
                .SetId(guid);
        }

        private void Despawn()
        {
            ObjectPool.ObjectPool.Instance.Despawn(gameObject);
        }

        public void Refresh()
        {
            // Starts from zero so a reused pooled object grows in rather than jumping.
            transform.localScale = Vector3.zero;
            DOTween.Kill(guid);
            var seq = DOTween.Sequence();
            seq.Append(transform.DOScale(1.2f, 0.1f))
                .Append(transform.DOScale(1f, 0.2f))
                .SetId(guid);
        }
    }
}
