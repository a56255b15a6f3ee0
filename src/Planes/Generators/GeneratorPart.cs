/*
 * Picks a subset of child colliders that neither appear in nor touch the colliders it is told to
 * avoid. Gen shuffles the candidates and walks them once in order through the shared iters cursor.
 * It returns at most objectCountRange.Max picks, and fewer once the candidates run out; only Max
 * is read here. The AddChilden inspector button refills the candidate list from the child
 * colliders.
 */
using UnityEngine;
using System.Collections.Generic;
using Planes.Utilities;
using System.Linq;
using Sirenix.OdinInspector;

namespace Planes.Generators
{
    public class GeneratorPart : MonoBehaviour
    {
        [SerializeField]
        private MinMax objectCountRange;
        [SerializeField]
        private List<Collider2D> objects = new List<Collider2D>();
        private int iters;

        public List<Collider2D> Gen(List<Collider2D> avoids)
        {
            objects.Shuffle();
            iters = 0;

            var ignore = new List<Collider2D>();
            var spawned = new List<Collider2D>();
            do
            {
                // Earlier picks go into ignore, so no new pick can coincide with or touch one
                // already chosen. Example: with 10 candidates and Max 4, the most returned is 4.
                Collider2D target = DrawRandomObject(avoids, ignore);
                if (target == null) { break; }
                spawned.Add(target);
                ignore.Add(target);
            }
            while (spawned.Count < objectCountRange.Max && spawned.Count < objects.Count);

            return spawned;
        }

        private Collider2D DrawRandomObject(params List<Collider2D>[] avoids)
        {
            Collider2D pickedTarget;
            do
            {
                // iters is not reset between draws in one Gen call, so each candidate is examined
                // at most once. A null return ends Gen.
                if(iters >= objects.Count)
                {
                    return null;
                }
                pickedTarget = objects[iters];
                iters++;
            }
            while (avoids.Any(x => x.Contains(pickedTarget) || avoids.Any(y => x.Any(z => z.IsTouching(pickedTarget)))));

            // Logs when the accepted pick was the last candidate in the list.
            if (iters >= objects.Count)
            {
                Debug.LogError("max iters " + name);
            }
            return pickedTarget;
        }

        [Button]
        private void AddChilden()
        {
            objects.Clear();
            objects.AddRange(GetComponentsInChildren<Collider2D>());
        }
    }
}
