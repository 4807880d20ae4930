/*
 * Turns imported level objects into interactive rodeo pieces and rebuilds them when the rodeo is
 * reset. When the scene-loaded event fires, it scans every CustomObjectLogic in the scene and
 * sorts each one by substrings of its settings URL. A second, public entry point does the same by
 * the names of the direct children of a given level object. Each kind gets its old MeshCollider
 * removed where needed, then rigidbodies, colliders and a behaviour component, and the results are
 * kept in per-kind lists. The first cone, training pole, rodeo load and pipe are cloned and
 * deactivated as templates. A reset re-enables checkpoints, resets tracked objects in place, and
 * swaps cones, poles, loads and pipes for fresh template clones at their stored starting local
 * pose.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace GalraTix
{
    public class LVRodeoObjectManager : MonoBehaviour
    {
        /// <summary>
        /// Start gates and checkpoints, kept as GameObjects so a reset can turn them back on with
        /// SetActive(true).
        /// </summary>
        List<GameObject> checkPoints = new List<GameObject>();

        /// <summary>
        /// Barrels, gates and load targets; these are reset in place through their own
        /// ResetRodeoObject, unlike the four lists below, whose entries are swapped for template
        /// clones.
        /// </summary>
        List<RodeoObject> rodeoObjects = new List<RodeoObject>();
        List<Cone> conesAreSpecialFlowers = new List<Cone>(); //maybe not in a list if we already have the cone doing its own thing...
        List<Cone> trainingPolesAreSpecialFlowers = new List<Cone>();
        List<RodeoObject> rodeoLoadsAreSpecialFlowers = new List<RodeoObject>();
        List<RodeoObject> rodeoPipesAreSpecialFlowers = new List<RodeoObject>();
        /// <summary>
        /// Each template stays null until the first object of its kind is processed; while it is
        /// null, the matching Replace or Reset method logs an error and leaves the old object in
        /// place.
        /// </summary>
        private GameObject cachedCone; //for spawning a new one to reset the rodeo
        private GameObject cachedTrainingPole;  //for spawning a new one to reset the rodeo
        private GameObject cachedRodeoLoad;  //for spawning a new one to reset the rodeo 
        private GameObject cachedRodeoPipe;  //for spawning a new one to reset the rodeo

        /// <summary>
        /// Raised at the end of the scene-wide pass. By then the coroutine kinds have only run up
        /// to their first yield, while pickables, training poles and rodeo loads are already fully
        /// set up.
        /// </summary>
        public static event Action? rodeoObjectsProcessed;


        /// <summary>
        /// Subscribing here and unsubscribing in OnDisable means a disabled or destroyed manager is
        /// no longer called when a scene loads.
        /// </summary>
        private void OnEnable()
        {
            LoadGalraTix.galraTixSceneLoaded += ProcessRodeoObjects;
        }
        private void OnDisable()
        {
            LoadGalraTix.galraTixSceneLoaded -= ProcessRodeoObjects;
        }

        /// <summary>
        /// The first matching else-if wins, so the order matters. A URL containing "Load" and
        /// "Target" as well as "Rodeo" becomes a load target, never a rodeo load, and "Start" is
        /// tested before "Checkpoint".
        /// </summary>
        private void ProcessRodeoObjects()
        {
            // Destroyed entries are pruned before new components are appended.
            UpdateLists();
            // look for gameobjects that have a custom settings parameter
            var gameObjectsToSearch = FindObjectsOfType<CustomObjectLogic>();

            foreach (CustomObjectLogic gameObject in gameObjectsToSearch)
            {
                // Every CustomObjectLogic in the scene is expected to carry a
                // CustomSettingsParameter with a URL; for any other settings type the `as` cast
                // gives null, and reading URL then throws.
                CustomSettingsParameter setting = gameObject.Settings as CustomSettingsParameter;
                if (setting.URL.Contains("Cone") && setting.URL.Contains("Tennis"))
                {
                    // A URL containing "5ft" selects the taller collider dimensions inside
                    // ProcessCone.
                    StartCoroutine(ProcessCone(gameObject.gameObject, setting.URL.Contains("5ft")));
                }
                else if (setting.URL.Contains("Metal") && setting.URL.Contains("Barrel"))
                {
                    // This passes the CustomObjectLogic itself; that overload treats its first
                    // child as the barrel body.
                    StartCoroutine(ProcessBarrel(gameObject));
                }
                else if (setting.URL.Contains("Start") && setting.URL.Contains("Target"))
                {
                    StartCoroutine(ProcessStartGate(gameObject.gameObject));
                }
                else if (setting.URL.Contains("Checkpoint") && setting.URL.Contains("Target"))
                {
                    StartCoroutine(ProcessCheckPoint(gameObject.gameObject));
                }
                else if (setting.URL.Contains("Load") && setting.URL.Contains("Target"))
                {
                    StartCoroutine(ProcessLoadTarget(gameObject.gameObject));
                }
                else if (setting.URL.Contains("Pickable") || setting.URL.Contains("RodeoPipe"))
                {
                    // Pickables, training poles and rodeo loads are set up at once, with no frame
                    // wait.
                    ProcessPickableLoad(gameObject.gameObject);
                }
                else if (setting.URL.Contains("Training") && setting.URL.Contains("Pole"))
                {
                    ProcessTrainingPole(gameObject.gameObject);
                }
                else if (setting.URL.Contains("Rodeo") && setting.URL.Contains("Load"))
                {
                    ProcessRodeoLoad(gameObject.gameObject);
                }
            }
            rodeoObjectsProcessed?.Invoke();
        }
        /// <summary>
        /// Sorts the direct children of levelObject by name instead of by URL, and does not raise
        /// rodeoObjectsProcessed. Here "Checkpoint" is tested before "Start", so a name containing
        /// both plus "Target" becomes a checkpoint. Barrels are handled as the child itself, not
        /// its first child.
        /// </summary>
        public void ProcessRodeoObjects(GameObject levelObject)
        {
            UpdateLists();
            foreach (Transform child in levelObject.transform)
            {
                if (child.name.Contains("Cone") && child.name.Contains("Tennis"))
                {

                }
                else if (child.name.Contains("Metal") && child.name.Contains("Barrel"))
                {
                    StartCoroutine(ProcessBarrel(child.gameObject));
                }
                else if (child.name.Contains("Checkpoint") && child.name.Contains("Target"))
                {
                    StartCoroutine(ProcessCheckPoint(child.gameObject));
                }
                else if (child.name.Contains("Start") && child.name.Contains("Target"))
                {
                    StartCoroutine(ProcessStartGate(child.gameObject));
                }
                else if (child.name.Contains("Load") && child.name.Contains("Target"))
                {
                    StartCoroutine(ProcessLoadTarget(child.gameObject));
                }
                else if (child.name.Contains("Pickable") || child.name.Contains("RodeoPipe"))
                {
                    ProcessPickableLoad(child.gameObject);
                }
                else if (child.name.Contains("Training") && child.name.Contains("Pole"))
                {
                    ProcessTrainingPole(child.gameObject);
                }
                else if (child.name.Contains("Rodeo") && child.name.Contains("Load"))
                {
                    ProcessRodeoLoad(child.gameObject);
                }
            }
        }
        //make sure I didn't destroy any gameobjects by mistake
        private void UpdateLists()
        {
            // Unity's overloaded == makes destroyed objects compare equal to null, so these
            // filters drop them. rodeoPipesAreSpecialFlowers is filtered in ResetRodeoObjects and
            // ResetRodeoPipes instead.
            checkPoints = checkPoints.Where(x => x != null).ToList();
            rodeoObjects = rodeoObjects.Where(x => x != null).ToList();
            conesAreSpecialFlowers = conesAreSpecialFlowers.Where(x => x != null).ToList();
            trainingPolesAreSpecialFlowers = trainingPolesAreSpecialFlowers.Where(x => x != null).ToList();
            rodeoLoadsAreSpecialFlowers = rodeoLoadsAreSpecialFlowers.Where(x => x != null).ToList();
        }

        #region ProcessGameObjects
        /// <summary>
        /// Expects the ball at child index 0. Destroy takes effect only at the end of the frame, so
        /// the yield lets both MeshColliders disappear before the rigidbody and the new colliders
        /// are added.
        /// </summary>
        IEnumerator ProcessCone(GameObject cone, bool is5Foot)
        {
            Transform ball = cone.transform.GetChild(0);
            Destroy(cone.GetComponent<MeshCollider>());
            Destroy(ball.GetComponent<MeshCollider>());
            yield return null;

            cone.AddComponent<Rigidbody>();

            // The cone gets a flat, wide box centred below its pivot plus a capsule of radius
            // 0.25, sized next by height.
            BoxCollider boxCollider = cone.gameObject.AddComponent<BoxCollider>();
            CapsuleCollider collider = cone.gameObject.AddComponent<CapsuleCollider>();
            Cone coneLogic = cone.gameObject.AddComponent<Cone>(); //cone behaves differently than CLD cones so adding special behavior here
            conesAreSpecialFlowers.Add(coneLogic);
            collider.radius = .25f;
            if (is5Foot)
            {
                // 5 ft: box 1.8 × 0.23 × 1.8, centred 1.79 below the pivot, capsule 4.49 tall.
                // Otherwise: box 1.2 × 0.23 × 1.2, centred 1.05 below, capsule 1.86 tall.
                boxCollider.size = new Vector3(1.8f, .23f, 1.8f);
                boxCollider.center = new Vector3(0, -1.79f, 0);
                collider.height = 4.49f;
            }
            else
            {
                boxCollider.size = new Vector3(1.2f, .23f, 1.2f);
                boxCollider.center = new Vector3(0, -1.05f, 0);
                collider.height = 1.86f;
            }
            ball.gameObject.AddComponent<SphereCollider>();

            // The anchor is a kinematic, gravity-free child body placed 0.03 units below the
            // ball's world position, and is handed to the Cone together with the ball.
            GameObject anchor = new GameObject("Rope Anchor");
            anchor.transform.SetParent(cone.transform);
            anchor.transform.position = ball.transform.position;
            anchor.transform.position -= Vector3.up * .03f;
            Rigidbody anchorRB = anchor.AddComponent<Rigidbody>();
            anchorRB.useGravity = false;
            anchorRB.isKinematic = true;
            coneLogic.AssignObject(ball.gameObject, anchor);
            // Caching happens after every component and the anchor exist, so each clone already
            // carries the full setup.
            if (cachedCone == null)
            {
                CacheConeObject(cone);
            }



        }
        /// <summary>
        /// The parameter shadows the field, hence the explicit this. The clone is made with no
        /// parent, so it sits at the scene root, inactive.
        /// </summary>
        private void CacheConeObject(GameObject cachedCone)
        {
            this.cachedCone = GameObject.Instantiate(cachedCone);
            this.cachedCone.SetActive(false);
            this.cachedCone.name = "Cone prefab - used for rodeo reset.";
        }
        private void CacheTrainingPoleObject(GameObject cachePoleCone)
        {
            cachedTrainingPole = GameObject.Instantiate(cachePoleCone);
            cachedTrainingPole.SetActive(false);
            cachedTrainingPole.name = "Pole Cone prefab - used for rodeo reset.";
        }
        private void CacheRodeoPipe(GameObject cachedRodepPipe)
        {
            cachedRodeoPipe = GameObject.Instantiate(cachedRodepPipe);
            cachedRodeoPipe.SetActive(false);
            cachedRodeoPipe.name = "Rodeo Pipe prefab - used for rodeo reset.";
        }
        /// <summary>
        /// Yielding a nested IEnumerator inside a Unity coroutine runs it to completion, so this
        /// just redirects to the GameObject overload with the first child.
        /// </summary>
        IEnumerator ProcessBarrel(CustomObjectLogic customObject)
        {
            yield return ProcessBarrel(customObject.transform.GetChild(0).gameObject);
        }
        IEnumerator ProcessBarrel(GameObject barrel)
        {
            Destroy(barrel.GetComponent<MeshCollider>());
            yield return null;
            barrel.AddComponent<BoxCollider>();
            barrel.AddComponent<Rigidbody>();
            Barrel barrelLogic = barrel.AddComponent<Barrel>(); //barrel behaves differently than the base rodeo object, so adding special behavior here
            rodeoObjects.Add(barrelLogic);
        }
        /// <summary>
        /// A trigger BoxCollider plus a kinematic, gravity-free body lets the checkpoint detect
        /// contacts without moving. It is tracked both for reactivation and for in-place reset.
        /// </summary>
        IEnumerator ProcessCheckPoint(GameObject checkPoint)
        {
            Destroy(checkPoint.GetComponent<MeshCollider>());
            yield return null;
            checkPoints.Add(checkPoint); //keeps a list of checkpoints for resetting and so that we can clean up null values before invoking opperations (like reseting the rodeo)
            RodeoGate gate = checkPoint.AddComponent<RodeoGate>(); //behaves differently than the base rodeo object so adding special behavior here
            rodeoObjects.Add(gate);
            BoxCollider collider = checkPoint.AddComponent<BoxCollider>();
            collider.isTrigger = true;
            Rigidbody body = checkPoint.AddComponent<Rigidbody>();
            body.isKinematic = true;
            body.useGravity = false;
        }
        /// <summary>
        /// Same setup as ProcessCheckPoint, but with a StartGate component.
        /// </summary>
        IEnumerator ProcessStartGate(GameObject checkPoint)
        {
            Destroy(checkPoint.GetComponent<MeshCollider>());
            yield return null;
            checkPoints.Add(checkPoint); //keeps a list of checkpoints for resetting and so that we can clean up null values before invoking opperations (like reseting the rodeo)
            StartGate gate = checkPoint.AddComponent<StartGate>(); //behaves differently than the base rodeo object so adding special behavior here
            rodeoObjects.Add(gate);
            BoxCollider collider = checkPoint.AddComponent<BoxCollider>();
            collider.isTrigger = true;
            Rigidbody body = checkPoint.AddComponent<Rigidbody>();
            body.isKinematic = true;
            body.useGravity = false;
        }
        /// <summary>
        /// The object gets a TargetPad and also a separate plain RodeoObject; the RodeoObject is
        /// the component tracked for reset.
        /// </summary>
        IEnumerator ProcessLoadTarget(GameObject loadTarget)
        {
            Destroy(loadTarget.GetComponent<MeshCollider>());
            yield return null;
            TargetPad targetPad = loadTarget.AddComponent<TargetPad>();//behaves differently than the base rodeo object so adding special behavior here
            loadTarget.AddComponent<BoxCollider>().isTrigger = true;
            Rigidbody body = loadTarget.AddComponent<Rigidbody>();
            rodeoObjects.Add(loadTarget.AddComponent<RodeoObject>());
            body.isKinematic = true;
            body.useGravity = false;
        }
        /// <summary>
        /// Marks the object as a load for rigging. Each direct child whose name contains
        /// "PickablePoint" gets a PickableLoad, which starts the rodeo on connect only when the
        /// parent's name contains "RodeoPipe", and the child's existing Collider is made solid.
        /// Such a child must already have a Collider, otherwise GetComponent returns null and this
        /// throws.
        /// </summary>
        void ProcessPickableLoad(GameObject gameObject)
        {
            RiggingObject riggingLogic = gameObject.AddComponent<RiggingObject>();
            riggingLogic.riggingType = RiggingType.load;
            foreach (Transform child in gameObject.transform)
            {
                if (child.name.Contains("PickablePoint"))
                {
                    child.gameObject.AddComponent<PickableLoad>().startRodeoOnConnect = gameObject.name.Contains("RodeoPipe");
                    child.gameObject.GetComponent<Collider>().isTrigger = false;
                }
            }
            // Pipes are also tracked for replacement, and the first one becomes the template after
            // its PickableLoad and RodeoPipe components are in place.
            if (gameObject.name.Contains("RodeoPipe"))
            {
                RodeoObject pipeLogic = gameObject.AddComponent<RodeoObject>();//behaves differently than the base rodeo object so adding special behavior here
                rodeoPipesAreSpecialFlowers.Add(pipeLogic);
                gameObject.AddComponent<RodeoPipe>();//behaves differently than the base rodeo object so adding special behavior here;

                if (cachedRodeoPipe == null)
                {
                    CacheRodeoPipe(gameObject);
                }
            }
        }
        /// <summary>
        /// The pole's first child is the visible part that the anchor is placed against. Unlike
        /// cones, the colliders are left untouched and there is no frame wait; the anchor is set up
        /// the same way as for cones.
        /// </summary>
        void ProcessTrainingPole(GameObject pole)
        {
            Transform visibilityObject = pole.transform.GetChild(0);

            pole.AddComponent<Rigidbody>();
            Cone poleLogic = pole.gameObject.AddComponent<Cone>(); //cone behaves differently than CLD cones so adding special behavior here
            trainingPolesAreSpecialFlowers.Add(poleLogic);

            GameObject anchor = new GameObject("Rope Anchor");
            anchor.transform.SetParent(pole.transform);
            anchor.transform.position = visibilityObject.transform.position;
            anchor.transform.position -= Vector3.up * .03f;
            Rigidbody anchorRB = anchor.AddComponent<Rigidbody>();
            anchorRB.useGravity = false;
            anchorRB.isKinematic = true;
            poleLogic.AssignObject(visibilityObject.gameObject, anchor);
            if (cachedTrainingPole == null)
            {
                CacheTrainingPoleObject(pole);
            }
        }
        /// <summary>
        /// The load must already have a Rigidbody, since GetComponent is dereferenced directly;
        /// here it is switched to non-kinematic so physics moves it.
        /// </summary>
        void ProcessRodeoLoad(GameObject load)
        {
            RiggingObject riggingLogic = load.AddComponent<RiggingObject>();//ferriage needs the rigging logic for processing... doesn't do anything else
            riggingLogic.riggingType = RiggingType.load;
            RodeoObject loadLogic = load.AddComponent<RodeoObject>();//behaves differently than the base rodeo object so adding special behavior here
            rodeoLoadsAreSpecialFlowers.Add(loadLogic);
            load.GetComponent<Rigidbody>().isKinematic = false;
             foreach(Transform child in load.transform)
            {
                if (child.name.Contains("PickablePoint"))
                {
                    child.gameObject.SetActive(false); //when a rodeo load is attached to something in galratix it is just deleted and replaced...
                }
                else if (child.name.Equals("Chain"))
                {
                    // Only a child named exactly "Chain" gets the Chain behaviour; the
                    // PickablePoint test above is a substring match.
                    child.gameObject.AddComponent<Chain>();//behaves differently than the base rodeo object so adding special behavior here
                }
            }
            load.AddComponent<LiftableLoad>(); //needs the liftable load logic for processing... doesn't do anything else
            // The template is cloned before ProcessChain runs, so its Chain is unprocessed;
            // ResetAttachedLoad calls ProcessChain on each new clone after activating it.
            if (cachedRodeoLoad == null)
            {
                CacheRodeoLoad(load);
            }
            load.GetComponentInChildren<Chain>()?.ProcessChain();
        }
        void CacheRodeoLoad(GameObject load)
        {
            cachedRodeoLoad = GameObject.Instantiate(load);
            cachedRodeoLoad.gameObject.SetActive(false);
            cachedRodeoLoad.name = "Rodeo Load prefab - used for rodeo reset.";
        }
        #endregion


        #region Reset Methods
        /// <summary>
        /// ResetRodeoObjects already replaces loads and pipes, so ResetRodeoLoad and
        /// ResetRodeoPipes exist for resetting just those kinds.
        /// </summary>
        public void ResetRodeo()
        {
            ResetCheckPoints();
            ResetRodeoObjects();
        }
        public void ResetCheckPoints()
        {
            // With nothing recorded there is nothing to reactivate.
            if (checkPoints == null || checkPoints.Count == 0)
            {
                return;
            }
            checkPoints = checkPoints.Where(x => x != null).ToList();
            checkPoints.ForEach(x => x.SetActive(true));
        }
        public void ResetRodeoLoad()
        {
            if (rodeoLoadsAreSpecialFlowers == null || rodeoLoadsAreSpecialFlowers.Count == 0)
            {
                return;
            }
            rodeoLoadsAreSpecialFlowers = rodeoLoadsAreSpecialFlowers.Where(x => x != null).ToList();
            // ResetAttachedLoad writes the new clone into the same index. An indexed for loop
            // allows that, where a foreach would throw because the list was modified.
            for (int i = 0; i < rodeoLoadsAreSpecialFlowers.Count; i++)
            {
                ResetAttachedLoad(rodeoLoadsAreSpecialFlowers[i]);
            }
        }
        public void ResetRodeoPipes()
        {
            if (rodeoPipesAreSpecialFlowers == null || rodeoPipesAreSpecialFlowers.Count == 0)
            {
                return;
            }
            rodeoPipesAreSpecialFlowers = rodeoPipesAreSpecialFlowers.Where(x => x != null).ToList();
            for (int i = 0; i < rodeoPipesAreSpecialFlowers.Count; i++)
            {
                ResetAttachedPipe(rodeoPipesAreSpecialFlowers[i]);
            }
        }
        /// <summary>
        /// In-place resets run first; then every replacement list is pruned so each Replace or
        /// Reset call below receives a live object.
        /// </summary>
        public void ResetRodeoObjects()
        {
            rodeoObjects = rodeoObjects.Where(x => x != null).ToList();
            rodeoObjects?.ForEach(x => x.ResetRodeoObject());
            conesAreSpecialFlowers = conesAreSpecialFlowers.Where(x => x != null).ToList();
            trainingPolesAreSpecialFlowers = trainingPolesAreSpecialFlowers.Where(x => x != null).ToList();
            rodeoLoadsAreSpecialFlowers = rodeoLoadsAreSpecialFlowers.Where(x => x != null).ToList();
            rodeoPipesAreSpecialFlowers = rodeoPipesAreSpecialFlowers.Where(x => x != null).ToList();

            // Each call swaps the entry at index i for its clone, so the list keeps the same
            // length and order.
            for (int i = 0; i < conesAreSpecialFlowers.Count; i++)
            {
                ReplaceCone(conesAreSpecialFlowers[i]);
            }
            for (int i = 0; i < trainingPolesAreSpecialFlowers.Count; i++)
            {
                ReplaceTrainingPole(trainingPolesAreSpecialFlowers[i]);
            }
            for (int i = 0; i < rodeoLoadsAreSpecialFlowers.Count; i++)
            {
                ResetAttachedLoad(rodeoLoadsAreSpecialFlowers[i]);
            }
            for (int i = 0; i < rodeoPipesAreSpecialFlowers.Count; i++)
            {
                ResetAttachedPipe(rodeoPipesAreSpecialFlowers[i]);
            }
        }
        /// <summary>
        /// The cone is placed with local position and rotation, like poles, loads and pipes,
        /// so StartingPosition has to match that space.
        /// </summary>
        private void ReplaceCone(Cone cone)
        {
            // The clone goes under the old cone's parent, at its starting local pose and with its
            // name, and takes its slot in the list. The old cone is not destroyed here; its own
            // ResetRodeoObject runs instead. The clone is activated last because the template is
            // inactive.
            if (cachedCone == null)
            {
                Debug.LogError("didn't cache the cone...");
                return;
            }
            GameObject newCone = GameObject.Instantiate(cachedCone);
            newCone.transform.SetParent(cone.transform.parent);
            newCone.transform.localPosition = cone.StartingPosition;
            newCone.transform.localRotation = cone.StartingRotation;
            newCone.name = cone.name;
            Cone coneLogic = newCone.GetComponent<Cone>();
            // The cone must be in the list; IndexOf would return -1 otherwise, and the indexer
            // would throw.
            int index = conesAreSpecialFlowers.IndexOf(cone);
            conesAreSpecialFlowers[index] = coneLogic;
            cone.ResetRodeoObject();
            newCone.gameObject.SetActive(true);
        }
        /// <summary>
        /// Same steps as ReplaceCone, using the training-pole template and list.
        /// </summary>
        private void ReplaceTrainingPole(Cone trainingPole)
        {
            if (cachedTrainingPole == null)
            {
                Debug.LogError("didn't cache the cone...");
                return;
            }
            GameObject newPole = GameObject.Instantiate(cachedTrainingPole);
            newPole.transform.SetParent(trainingPole.transform.parent);
            newPole.transform.localPosition = trainingPole.StartingPosition;
            newPole.transform.localRotation = trainingPole.StartingRotation;
            newPole.name = trainingPole.name;
            Cone poleLogic = newPole.GetComponent<Cone>();
            int index = trainingPolesAreSpecialFlowers.IndexOf(trainingPole);
            trainingPolesAreSpecialFlowers[index] = poleLogic;
            trainingPole.ResetRodeoObject();
            newPole.gameObject.SetActive(true);
        }
        /// <summary>
        /// The load must be in rodeoLoadsAreSpecialFlowers, or the IndexOf result of -1 makes the
        /// indexer throw. Unlike cones, the old load is destroyed, and the new load's chain is
        /// processed after activation.
        /// </summary>
        public void ResetAttachedLoad(RodeoObject load)
        {
            if (cachedRodeoLoad == null)
            {
                Debug.LogError("didn't cache the rodeo load...");
                return;
            }
            GameObject newLoad = GameObject.Instantiate(cachedRodeoLoad);//make sure this is the one with the PickableLoad that the Load Spot has
            newLoad.transform.SetParent(load.transform.parent);
            newLoad.transform.localPosition = load.StartingPosition;
            newLoad.transform.localRotation = load.StartingRotation;
            newLoad.name = load.name;
            RodeoObject loadLogic = newLoad.GetComponent<RodeoObject>();
            int index = rodeoLoadsAreSpecialFlowers.IndexOf(load);
            rodeoLoadsAreSpecialFlowers[index] = loadLogic;
            // Its transform and starting pose were already read above; Destroy only takes effect
            // at the end of the frame.
            Destroy(load.gameObject);
            newLoad.gameObject.SetActive(true);
            newLoad.GetComponentInChildren<Chain>()?.ProcessChain();
        }
        /// <summary>
        /// Same steps as ResetAttachedLoad, using the pipe template and list, with no chain step.
        /// </summary>
        public void ResetAttachedPipe(RodeoObject pipe)
        {
            if (cachedRodeoPipe == null)
            {
                Debug.LogError("didn't cache the rodeo pipe...");
                return;
            }
            GameObject newPipe = GameObject.Instantiate(cachedRodeoPipe);//make sure this is the one with the PickableLoad that the Load Spot has
            newPipe.transform.SetParent(pipe.transform.parent);
            newPipe.transform.localPosition = pipe.StartingPosition;
            newPipe.transform.localRotation = pipe.StartingRotation;
            newPipe.name = pipe.name;
            RodeoObject loadLogic = newPipe.GetComponent<RodeoObject>();
            int index = rodeoPipesAreSpecialFlowers.IndexOf(pipe);
            rodeoPipesAreSpecialFlowers[index] = loadLogic;
            Destroy(pipe.gameObject);
            newPipe.gameObject.SetActive(true);
        }
        #endregion


    }

}
