/*
 * Spawns looping two-way traffic on every road object in the scene once the GalraTix scene-loaded
 * event fires. Initialize collects the roads first. GetVehicles then imports four vehicle models
 * below the scene, and each finished import is wrapped in a parent object and stored as a template
 * in vehicleCopies. When all four templates exist, one DoTraffic coroutine per road sends vehicles
 * down its two lanes in turn. Vehicles come from a pool shared by all roads, which finished
 * vehicles rejoin through AddVehicleToQueue; a new one is cloned from a random template only when
 * the pool is empty.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace GalraTix
{
    public class RoadController : MonoBehaviour
    {
        /// <summary>
        /// Holds a road and the four named child transforms that mark its lanes: Start_1 to End_1
        /// is one lane and Start_2 to End_2 the other. Transform.Find returns null for a child that
        /// is not there.
        /// </summary>
        [System.Serializable]
        private class RoadObject
        {
            public GameObject roadObject;
            public Transform start1;
            public Transform end1;
            public Transform start2;
            public Transform end2;

            public RoadObject(GameObject roadObject)
            {
                this.roadObject = roadObject;
                start1 = roadObject.transform.Find("Start_1");
                end1 = roadObject.transform.Find("End_1");
                start2 = roadObject.transform.Find("Start_2");
                end2 = roadObject.transform.Find("End_2");
            }
        }

        /// <summary>
        /// Templates the traffic is cloned from, filled by FinishVehicleImport; GetVehicles waits
        /// for at least four entries before any traffic starts.
        /// </summary>
        [SerializeField] private List<GameObject> vehicleCopies = new List<GameObject>();
        /// <summary>
        /// Minimum (x) and maximum (y) seconds between two spawns on one road.
        /// </summary>
        [SerializeField] private Vector2 vehicleInterval = new Vector2(1, 4);

        private Queue<VehicleController> vehicles = new Queue<VehicleController>();

        private List<RoadObject> roads = new List<RoadObject>();

        /// <summary>
        /// Read each time DoTraffic initializes a vehicle, so keyboard changes reach only vehicles
        /// spawned afterwards.
        /// </summary>
        [SerializeField] private float vehicleSpeed = 5;

        /// <summary>
        /// Spaces are written as %20; the same string builds the download URL, names the load being
        /// waited on and is looked up with GameObject.Find.
        /// </summary>
        private const string TRUCK = "Flatbed%20Truck";
        private const string CAR = "VW";
        private const string PETERBUILT = "Peterbilt%20Tow%20Truck";
        private const string GREENTRUCK = "Green%20Truck";

        private void OnEnable()
        {
            LoadGalraTix.galraTixSceneLoaded += Initialize;
        }

        private void OnDisable()
        {
            StopAllCoroutines();
            LoadGalraTix.galraTixSceneLoaded -= Initialize;
        }

        public void Initialize()
        {
            FindRoads();
            // FindRoads must run first, because GetVehicles quits at once when the road list is
            // empty and then no models are downloaded.
            StartCoroutine(GetVehicles());
        }

        private void Update()
        {
            // increase or decrease vehicle speed when ctrl + shift + plus or minus is pressed
            if (UnityEngine.InputSystem.Keyboard.current.ctrlKey.isPressed &&
                UnityEngine.InputSystem.Keyboard.current.shiftKey.isPressed &&
                UnityEngine.InputSystem.Keyboard.current.equalsKey.wasPressedThisFrame)
            {
                // Steps of 5 with no bound in either direction.
                vehicleSpeed += 5;
            }
            else if (UnityEngine.InputSystem.Keyboard.current.ctrlKey.isPressed &&
                     UnityEngine.InputSystem.Keyboard.current.shiftKey.isPressed &&
                     UnityEngine.InputSystem.Keyboard.current.minusKey.wasPressedThisFrame)
            {
                vehicleSpeed -= 5;
            }
        }

        private void FindRoads()
        {
            // Cleared so a repeated call does not add the same roads twice.
            roads.Clear();
            CustomObjectLogic[] customObjects = GameObject.FindObjectsOfType<CustomObjectLogic>();

            foreach (CustomObjectLogic customObject in customObjects)
            {
                // With settings of any other type the as cast yields null, and reading URL then
                // throws.
                CustomSettingsParameter param = customObject.Settings as CustomSettingsParameter;
                // A road is recognised only by its URL containing both "LV" and "Road",
                // case-sensitive.
                if (param.URL.Contains("LV") && param.URL.Contains("Road"))
                {
                    roads.Add(new RoadObject(customObject.gameObject));

                    // Tiles the texture along x by the road's x scale divided by METERS_PER_FOOT.
                    // sharedMaterial is used by every renderer that references it, so roads
                    // sharing one material all end with the tiling of the last road handled.
                    customObject.gameObject.GetComponent<MeshRenderer>().sharedMaterial.mainTextureScale =
                        new Vector2(customObject.transform.localScale.x / ExtensionMethods.METERS_PER_FOOT, 1);
                }
            }
        }

        private IEnumerator GetVehicles()
        {
            if (roads.Count == 0) yield break;

            // The second argument is the yaw in degrees that FinishVehicleImport applies to the
            // model.
            DownloadVehicle(TRUCK, -90);
            DownloadVehicle(GREENTRUCK, -90);
            DownloadVehicle(CAR, 180);
            DownloadVehicle(PETERBUILT, 90);


            // wait until al the vehicle copies are created
            yield return new WaitUntil(() => vehicleCopies.Count >= 4);

            // The count check alone can pass while an entry is still null, so this wait holds
            // until every template is set.
            yield return new WaitUntil(() => vehicleCopies.All(x => x != null));

            yield return null;

            // send vehicles down each road
            roads.ForEach(x => { StartCoroutine(DoTraffic(x)); });
        }

        /// <summary>
        /// use the DTO/Build3DObject api to import the vehicle model at 0,-10,0 and prep the prefab
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="rotation"></param>
        private void DownloadVehicle(string fileName, float rotation)
        {
            string url = URILibrary.GetDTOImageFullURL(fileName);

            WebCallsUtil.Add3DObject(null, -1, url, -1, fileName, -Vector3.up * 10f, Vector3.zero, Vector3.one,
                0);

            // The import finishes asynchronously: FinishVehicleImport runs once FunctionDelayer
            // reports the object named fileName as loaded, and GetVehicles learns of it only
            // through vehicleCopies.
            FunctionDelayer.Instance.DelayFunctionUntilObjectLoaded(() => FinishVehicleImport(fileName, rotation),
                fileName);
        }

        private void FinishVehicleImport(string fileName, float rotation)
        {
            // GameObject.Find returns only an active object and the first match, so the model must
            // be active and uniquely named here.
            GameObject vehicle = GameObject.Find(fileName);
            vehicle.transform.Rotate(Vector3.up, rotation);
            vehicle.transform.localScale = Vector3.one * 0.25f;

            // add parent to vehicle
            GameObject parent = new GameObject(fileName);
            // SetParent keeps the world position, so the model sits at zero offset inside the
            // wrapper and keeps its yaw and scale; GetNewVehicle clones this wrapper.
            parent.transform.position = vehicle.transform.position;
            vehicle.transform.SetParent(parent.transform);


            vehicleCopies.Add(parent);
        }

        /// <summary>
        /// Loops until the component is disabled: lane 1 spawns, then a wait, then lane 2, then
        /// another wait. With the default 1 to 4 second interval, each lane gets a vehicle about
        /// every 2 to 8 seconds.
        /// </summary>
        private IEnumerator DoTraffic(RoadObject roadObject)
        {
            while (true)
            {
                // start vehilcle 1
                VehicleController vehicle1 = GetVehicle();
                vehicle1.gameObject.SetActive(true);
                // AddVehicleToQueue is the callback the vehicle uses to return itself to the pool.
                vehicle1.Initialize(roadObject.start1, roadObject.end1, vehicleSpeed, AddVehicleToQueue);

                // Float Random.Range, so the delay can be any value from x to y inclusive.
                yield return new WaitForSeconds(Random.Range(vehicleInterval.x, vehicleInterval.y));

                // start vehicle 2
                VehicleController vehicle2 = GetVehicle();
                vehicle2.gameObject.SetActive(true);
                vehicle2.Initialize(roadObject.start2, roadObject.end2, vehicleSpeed, AddVehicleToQueue);

                yield return new WaitForSeconds(Random.Range(vehicleInterval.x, vehicleInterval.y));
            }
        }

        private VehicleController GetVehicle()
        {
            // The pool is first-in first-out, so the vehicle that has waited longest goes out
            // next.
            if (vehicles.Count > 0)
            {
                return vehicles.Dequeue();
            }
            else
            {
                return GetNewVehicle();
            }
        }

        private VehicleController GetNewVehicle()
        {
            // Integer Random.Range excludes the upper bound, so with four templates the index is 0
            // to 3. A reused vehicle keeps the model it was cloned from.
            GameObject vehicle = Instantiate(vehicleCopies[Random.Range(0, vehicleCopies.Count)]);
            // Pooled vehicles already carry these components, so they are added only to fresh
            // clones.
            vehicle.AddComponent<Rigidbody>();
            return vehicle.AddComponent<VehicleController>();
        }

        public void AddVehicleToQueue(VehicleController vehicle)
        {
            vehicles.Enqueue(vehicle);
            vehicle.gameObject.SetActive(false);
        }
    }
}
