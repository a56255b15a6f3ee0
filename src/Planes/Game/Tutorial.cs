/*
 * Runs a scripted first level until the save marks the tutorial as completed. Awake destroys the
 * object if it is already completed; otherwise it subscribes to the input events and builds a
 * guide spline from linePoints. Begin spawns one held aircraft and starts the line animation, and
 * Update keeps the first aircraft in the air stopped while the drawn part of the line grows and
 * loops. Touching an aircraft hides the line, and releasing it short of the target shows the line
 * again. When the first aircraft lands, two more spawn, and FinishTutorial stores completion,
 * unsubscribes and destroys the object.
 */
using CalsaLio.API;
using Planes.CoreModules;
using Planes.Game.Aircrafts;
using Planes.Game.Bounduary;
using Planes.GameInput;
using Planes.Levels;
using Planes.Save;
using Planes.Trajectory;
using Planes.Utilities;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using Vectrosity;

namespace Planes.Game
{
    public class Tutorial : MonoBehaviour
    {
        [SerializeField]
        private LevelsAsset tutorialLevelsAsset;

        [SerializeField]
        private List<Transform> linePoints = new List<Transform>();
        [SerializeField]
        private List<Transform> secondSpawnPoints = new List<Transform>();
        [SerializeField]
        private int segments;
        [SerializeField]
        private Aircraft aircraftPrefab;
        [SerializeField]
        private Transform spawnPoint;

        public UnityAction onTutorialCompleted;
        public float speed = 400f;
        private float startIndex;
        private float endIndex;
        private static PathData Data => Core.PathData;
        private VectorLine line;
        private bool animate;

        private UnityAction onAircraftLandAction;
        private Game.Aircrafts.PlanesSpawner spawner;

        private void Awake()
        {
            if (HApi.Gameplay.GetCustomSave<PlanesSave>().IsTutorialCompleted)
            {
                Destroy();
                return;
            }
            Core.GameInput.OnAircraftTouched += OnAircraftTouched;
            Core.GameInput.OnAircraftOnTarget += OnAircraftOnTarget;
            Core.GameInput.OnAircraftUntouched += OnAircraftUntouched;
            InitLine();
        }

        private void InitLine()
        {
            // Points are projected through Camera.main at Awake, so the line matches the camera as
            // it was at that moment.
            Vector2[] points = linePoints.Select(x => (Vector2)Camera.main.WorldToScreenPoint(x.position)).ToArray();
            // The list is sized for segments + 1 points, which MakeSpline fills.
            line = new VectorLine("TutorialLine", new List<Vector2>(segments + 1), Data.DrawingLineData.LineTexture, Data.DrawingLineData.LineWidth, LineType.Continuous, Joins.Weld);
            line.textureScale = 1;
            line.endPointsUpdate = Data.PointsToUpdate;
            line.MakeSpline(points, segments);
        }

        private void OnAircraftUntouched()
        {
            ResumeLine();
        }

        public void FinishTutorial()
        {
            onTutorialCompleted?.Invoke();
            PlanesSave save = HApi.Gameplay.GetCustomSave<PlanesSave>();
            save.IsTutorialCompleted = true;
            HApi.Gameplay.SetCustomSave<PlanesSave>(save);
            Core.GameInput.OnAircraftTouched -= OnAircraftTouched;
            Core.GameInput.OnAircraftOnTarget -= OnAircraftOnTarget;
            Core.GameInput.OnAircraftUntouched -= OnAircraftUntouched;
            Destroy();
        }

        public void Destroy()
        {
            Object.Destroy(gameObject);
        }

        private void OnAircraftOnTarget(Aircraft aircraft)
        {
            aircraft.AutoPilot.ResumeMovement();
            // Once the aircraft reaches its target, releasing the touch no longer brings the guide
            // line back.
            Core.GameInput.OnAircraftUntouched -= OnAircraftUntouched;
        }

        private void OnAircraftTouched(Aircraft aircraft)
        {
            HideLine();
        }

        private void HideLine()
        {
            animate = false;
            line.SetColor(line.color.SetAlpha(0));
        }

        private void ResumeLine()
        {
            line.SetColor(line.color.SetAlpha(1f));
            endIndex = 0;
            animate = true;
            Object.FindObjectOfType<Aircraft>().AutoPilot.StartNewPath();
        }

        private void Update()
        {
            if (!animate) return;
            // Needs at least one aircraft in the air. It is stopped every frame so it waits for
            // the player while the line plays.
            Core.Game.ATC.AircraftsInAir[0].AutoPilot.StopMovement();
            startIndex = 0;
            // Example: with speed 400, 30 segments and 60 fps, endIndex grows by about 6.7 each
            // frame and wraps to 0 after about 5 frames.
            endIndex += Time.deltaTime * speed;
            if(endIndex >= segments + 1)
            {
                endIndex = 0;
            }
            // drawStart stays at 0, so the visible part always grows from the first point.
            line.drawStart = (int)startIndex;
            line.drawEnd = (int)endIndex;
            line.Draw();
        }

        public LevelEnvironmentData GetTutorialLevel()
        {
            return tutorialLevelsAsset.GetLevel(0);
        }

        public void Begin(PlanesSpawner spawner)
        {
            this.spawner = spawner;
            SpawnFirstTier();
            animate = true;
        }

        private void SpawnFirstTier()
        {
            Aircraft aircraft = spawner.SpawnOnPosition(spawnPoint.position, aircraftPrefab);
            aircraft.AutoPilot.StopMovement();
            aircraft.transform.Rotate(Vector3.forward, 100f);
            // The handler is kept in a field so the same delegate can be removed in
            // OnFirstTierFinished.
            onAircraftLandAction = () => OnFirstTierFinished(aircraft);
            aircraft.OnLand += onAircraftLandAction;
            aircraft.GetComponentInChildren<BounduaryBouncer>().SetAsInsideObject();
        }

        private void OnFirstTierFinished(Aircraft firstAircraft)
        {
            HideLine();
            firstAircraft.OnLand -= onAircraftLandAction;
            SpawnSecondTier();
        }

        private void SpawnSecondTier()
        {
            // Needs at least two entries in secondSpawnPoints.
            spawner.SpawnOnPosition(secondSpawnPoints[0].position, aircraftPrefab);
            spawner.SpawnOnPosition(secondSpawnPoints[1].position, aircraftPrefab);
        }

        /// <summary>
        /// Rebuilds the tutorial level and goes straight to the two-aircraft stage, skipping the
        /// first aircraft.
        /// </summary>
        public void Continue()
        {
            Core.Game.LevelController.RestartTutorial();
            SpawnSecondTier();
        }
    }
}
