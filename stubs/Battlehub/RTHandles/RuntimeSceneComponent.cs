// Stand-in for Battlehub.RTHandles.RuntimeSceneComponent (runtime-editor asset): the scene window's camera control (focus, orbit, zoom, views), its view cube and input switches.
using Battlehub.RTCommon;
using UnityEngine;

namespace Battlehub.RTHandles
{
    public class RuntimeSceneComponent : RuntimeSelectionComponent, IRuntimeSceneComponent
    {
        public SceneGizmo SceneGizmo { get; private set; }
        public RuntimeSceneInput RuntimeSceneInput { get; private set; }

        // The program's sub-application the scene is showing; kept for the program.
        public System.Enum ActiveSubApp { get; set; }

        public GameObject GameObject
        {
            get { return gameObject; }
        }

        private Vector3 m_pivot;
        private float m_distance = 10.0f;

        private Camera SceneCamera
        {
            get { return Window != null ? Window.Camera : null; }
        }

        protected override void Awake()
        {
            base.Awake();

            GameObject gizmo = new GameObject("SceneGizmo");
            gizmo.transform.SetParent(transform, false);
            SceneGizmo = gizmo.AddComponent<SceneGizmo>();
            SceneGizmo.SceneCamera = SceneCamera;

            RuntimeSceneInput = gameObject.AddComponent<RuntimeSceneInput>();

            if (Window != null)
            {
                Window.IOCContainer.Register<IRuntimeSceneComponent>(this);
            }
            if (SceneCamera != null)
            {
                m_pivot = SceneCamera.transform.position + SceneCamera.transform.forward * m_distance;
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            if (Window != null)
            {
                Window.IOCContainer.Unregister<IRuntimeSceneComponent>(this);
            }
        }

        // The camera keeps its direction and looks at the point from the given distance.
        public void Focus(Vector3 objPosition, float objSize)
        {
            m_pivot = objPosition;
            m_distance = Mathf.Max(objSize, 0.01f);
            PlaceCamera();
        }

        // Turns the camera about the point it looks at: x about the world's up axis, y about the
        // camera's right axis, both in degrees; z moves the camera nearer by that distance.
        public void Orbit(float deltaX, float deltaY, float deltaZ)
        {
            Camera camera = SceneCamera;
            if (camera == null)
            {
                return;
            }
            Quaternion rotation = Quaternion.AngleAxis(deltaX, Vector3.up) * Quaternion.AngleAxis(-deltaY, camera.transform.right) * camera.transform.rotation;
            camera.transform.rotation = rotation;
            m_distance = Mathf.Max(m_distance - deltaZ, 0.01f);
            PlaceCamera();
        }

        private float m_zoomAmount;
        // A share of the distance to the point looked at: 0.1 brings the camera a tenth nearer.
        public float ZoomAmount
        {
            get { return m_zoomAmount; }
            set
            {
                m_zoomAmount = value;
                m_distance = Mathf.Max(m_distance * (1.0f - value), 0.01f);
                PlaceCamera();
            }
        }

        // Takes the view object's direction, still looking at the same point.
        public void CameraLookAt(GameObject view)
        {
            Camera camera = SceneCamera;
            if (camera == null || view == null)
            {
                return;
            }
            camera.transform.rotation = view.transform.rotation;
            PlaceCamera();
        }

        public void HideSceneGizmo(bool hide)
        {
            SceneGizmo.gameObject.SetActive(!hide);
        }

        private void PlaceCamera()
        {
            Camera camera = SceneCamera;
            if (camera != null)
            {
                camera.transform.position = m_pivot - camera.transform.forward * m_distance;
            }
        }
    }
}
