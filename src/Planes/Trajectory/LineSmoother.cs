/*
 * Thins a ControllLine in stages. Each stage keeps the points before a start index and only every
 * cutCount-th point after it, and the start index moves forward by cutStep / cutCount per stage.
 */
using System.Linq;
using UnityEngine;

namespace Planes.Trajectory
{
    public class LineSmoother
    {
        private readonly int cutCount;
        private readonly int cutStep;
        private int smoothCount = 1;

        public LineSmoother(int cutCount, int cutStep)
        {
            this.cutCount = cutCount;
            this.cutStep = cutStep;
        }

        public LineSmoother(SmoothData dataSmoothing)
        {
            cutCount = dataSmoothing.CutCount;
            cutStep = dataSmoothing.CutStep;
        }

        /// <summary>
        /// Integer division: cutStep 10 with cutCount 3 gives a step of 3, so stages start at 0, 3,
        /// 6 and so on.
        /// </summary>
        public int SmoothStartIdx => cutStep / cutCount * (smoothCount - 1);

        public void Smooth(ControllLine line)
        {
            // A stage runs only when there are more than step times (smoothCount + 1) points; with
            // step 3, stage 2 needs over 9.
            if (line.Length > cutStep / cutCount * smoothCount + cutStep / cutCount)
            {
                int baseCount = SmoothStartIdx;
                var range = line.GetRange(0, baseCount);

                line.Override((range.Concat(
                    line.GetRange(baseCount, line.Length - baseCount).Where((x, i) => i % cutCount == 0))).ToList());
                smoothCount++;
            }
        }

        public void Skip()
        {
            smoothCount++;
        }

        public void Reset()
        {
            smoothCount = 1;
        }
    }
}
