using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using TalraRix.Utilities;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;

/// <summary>
/// Helpers for the scene's objects: destroying, finding (by name, by Description, on a crane),
/// placing, measuring, layers, colliders and shaders; and flags of the running app. Cranes are
/// named "C" and their number ("C0", "C1" ...) and a crane's levels are named after the crane,
/// "_L" and the level number ("C0_L9" is the boom of crane 0).
/// </summary>
public static class Utilities
{
    /// <summary>
    /// Crane levels that some callers ask for by number.
    /// </summary>
    public enum LevelObjTypes
    {
        baseComp = (int)CraneLevel.BASE
    }

    public static bool appIsQuitting;
    public static bool appIsFocused = true;
    public static bool changingScenes;

    /// <summary>
    /// Where the scene camera was before another view took it over.
    /// </summary>
    public static Vector3 SceneCameraPos;
    public static Vector3 SceneCameraRot;

    private static int mLastAssignedId;

    public static bool IsMobile
    {
        get { return Application.platform == RuntimePlatform.Android; }
    }

    #region Destroying

    /// <summary>
    /// Destroys the object at the end of the frame; it stays in its parent and works on until then
    /// (callers read a panel they have just destroyed, and its parent). Null is ignored.
    /// </summary>
    public static void DestroyObject(this GameObject aObject)
    {
        if (aObject == null)
        {
            return;
        }
        UnityEngine.Object.Destroy(aObject);
    }

    public static void DestroyObject(this GameObject[] aObjects)
    {
        if (aObjects == null)
        {
            return;
        }
        foreach (GameObject t_Object in aObjects)
        {
            DestroyObject(t_Object);
        }
    }

    /// <summary>
    /// Destroys every object in the list (the object of a component) and empties the list.
    /// </summary>
    public static void DestroyObjectsInList<T>(this List<T> aObjects) where T : UnityEngine.Object
    {
        if (aObjects == null)
        {
            return;
        }
        foreach (T t_Object in aObjects)
        {
            if (t_Object is Component t_Component)
            {
                if (t_Component != null)
                {
                    DestroyObject(t_Component.gameObject);
                }
            }
            else
            {
                DestroyObject(t_Object as GameObject);
            }
        }
        aObjects.Clear();
    }

    public static void DestroyChildren(this GameObject aParent)
    {
        if (aParent != null)
        {
            DestroyChildren(aParent.transform);
        }
    }

    public static void DestroyChildren(this Transform aParent)
    {
        List<GameObject> t_Children = new List<GameObject>();
        foreach (Transform t_Child in aParent)
        {
            t_Children.Add(t_Child.gameObject);
        }
        foreach (GameObject t_Child in t_Children)
        {
            DestroyObject(t_Child);
        }
    }

    #endregion

    #region Finding

    /// <summary>
    /// The first object below aParent (at any depth) named aName, or null. With aIncludeInactive
    /// false, inactive objects and what is below them are skipped.
    /// </summary>
    public static GameObject GetChildByName(this GameObject aParent, string aName, bool aIncludeInactive = true)
    {
        if (aParent == null)
        {
            return null;
        }
        foreach (Transform t_Child in aParent.transform)
        {
            if (!aIncludeInactive && !t_Child.gameObject.activeSelf)
            {
                continue;
            }
            if (t_Child.name == aName)
            {
                return t_Child.gameObject;
            }
            GameObject t_Found = GetChildByName(t_Child.gameObject, aName, aIncludeInactive);
            if (t_Found != null)
            {
                return t_Found;
            }
        }
        return null;
    }

    /// <summary>
    /// The first object below aParent whose Description reads aDescription, or null.
    /// </summary>
    public static GameObject GetChildrenByDescription(GameObject aParent, string aDescription)
    {
        return GetAllChildrenOfDescription(aParent, aDescription).FirstOrDefault();
    }

    /// <summary>
    /// Every object below aParent (itself included) whose Description reads aDescription.
    /// </summary>
    public static List<GameObject> GetAllChildrenOfDescription(this GameObject aParent, string aDescription)
    {
        if (aParent == null)
        {
            return new List<GameObject>();
        }
        return aParent.GetComponentsInChildren<Description>(true)
            .Where(d => d.description == aDescription)
            .Select(d => d.gameObject)
            .ToList();
    }

    /// <summary>
    /// Every object in the scene whose Description reads aDescription.
    /// </summary>
    public static List<GameObject> FindAllObjectsByDescription(string aDescription)
    {
        return UnityEngine.Object.FindObjectsOfType<Description>()
            .Where(d => d.description == aDescription)
            .Select(d => d.gameObject)
            .ToList();
    }

    /// <summary>
    /// The object of crane aCraneID whose Description reads aDescription, or null.
    /// </summary>
    public static GameObject FindObjectByDescription(string aDescription, int aCraneID)
    {
        GameObject t_Crane = Jobsite.Instance.FindGameObjectInJobSite("C" + aCraneID);
        return GetChildrenByDescription(t_Crane, aDescription);
    }

    /// <summary>
    /// The number in a crane's name: "C2" and "C2_L9" give 2; a name without one gives -1.
    /// </summary>
    public static int GetCraneID(string aCraneName)
    {
        if (string.IsNullOrEmpty(aCraneName))
        {
            return -1;
        }
        int t_Start = aCraneName.StartsWith("C") ? 1 : 0;
        int t_End = t_Start;
        while (t_End < aCraneName.Length && char.IsDigit(aCraneName[t_End]))
        {
            t_End++;
        }
        int t_ID;
        return int.TryParse(aCraneName.Substring(t_Start, t_End - t_Start), out t_ID) ? t_ID : -1;
    }

    /// <summary>
    /// The object of level aLevel of crane aCraneID ("C0_L9"), or null.
    /// </summary>
    public static GameObject GetLevelObjOnCrane(int aCraneID, int aLevel)
    {
        return Jobsite.Instance.FindGameObjectInJobSite("C" + aCraneID + "_L" + aLevel);
    }

    public static GameObject GetLevelObjOnCrane(int aCraneID, CraneLevel aLevel)
    {
        return GetLevelObjOnCrane(aCraneID, (int)aLevel);
    }

    /// <summary>
    /// The number of the crane that aObject belongs to, or -1.
    /// </summary>
    public static int FindCraneParent(Transform aObject)
    {
        CraneLogic t_Crane = aObject != null ? aObject.GetComponentInParent<CraneLogic>() : null;
        return t_Crane != null ? GetCraneID(t_Crane.name) : -1;
    }

    /// <summary>
    /// The name of the crane level ("C0_L9") that aObject is in, or null.
    /// </summary>
    public static string FindLevelParent(Transform aObject)
    {
        for (Transform t_Current = aObject; t_Current != null; t_Current = t_Current.parent)
        {
            if (t_Current.GetComponent<CranePartLogic>() != null)
            {
                return t_Current.name;
            }
        }
        return null;
    }

    /// <summary>
    /// A readable name of a crane level: 9 gives "Boom".
    /// </summary>
    public static string GetObjectDescription(int aLevel)
    {
        string t_Name = ((CraneLevel)aLevel).ToString();
        return t_Name.Substring(0, 1).ToUpper() + t_Name.Substring(1).ToLower();
    }

    /// <summary>
    /// Objects tagged IgnoreCollisions, and all below them, take no part in clearance checks.
    /// </summary>
    public static bool ShouldIgnoreCollisions(Transform aObject)
    {
        for (Transform t_Current = aObject; t_Current != null; t_Current = t_Current.parent)
        {
            if (t_Current.CompareTag("IgnoreCollisions"))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The custom (3D model) objects whose model URL contains aURLName.
    /// </summary>
    public static List<BasicObjectLogic> FindAllCustomObjectLogicsWithURLName(string aURLName)
    {
        return UnityEngine.Object.FindObjectsOfType<CustomObjectLogic>()
            .Where(c => IsObjectOfCustomType(c.gameObject, aURLName))
            .Cast<BasicObjectLogic>()
            .ToList();
    }

    public static bool IsObjectOfCustomType(GameObject aObject, string aURLName)
    {
        CustomObjectLogic t_Logic = aObject != null ? aObject.GetComponent<CustomObjectLogic>() : null;
        CustomSettingsParameter t_Settings = t_Logic != null ? t_Logic.Settings as CustomSettingsParameter : null;
        return t_Settings != null && !string.IsNullOrEmpty(t_Settings.URL) && !string.IsNullOrEmpty(aURLName)
            && t_Settings.URL.IndexOf(aURLName, StringComparison.OrdinalIgnoreCase) >= 0;
    }

    /// <summary>
    /// An ID that no object of the jobsite has and that was not handed out before: one more than
    /// the largest number that names an object below the jobsite. The measuring tool's dimensions
    /// are not counted: their IDs run down from int.MaxValue (DrawMeasurement), apart from these.
    /// </summary>
    public static int AssignNewId()
    {
        int t_Max = mLastAssignedId;
        foreach (Transform t_Object in Jobsite.Instance.GetComponentsInChildren<Transform>(true))
        {
            int t_ID;
            if (int.TryParse(t_Object.name, out t_ID) && t_ID > t_Max && t_Object.GetComponent<MeasurementDisplay>() == null)
            {
                t_Max = t_ID;
            }
        }
        mLastAssignedId = t_Max + 1;
        return mLastAssignedId;
    }

    #endregion

    #region Placing and measuring

    public static GameObject CreateObject(string aName, Vector3 aPosition, Vector3 aEulerAngles, Vector3 aScale, Transform aParent)
    {
        GameObject t_Object = new GameObject(aName);
        SetObjectTransform(t_Object, aPosition, aEulerAngles, aScale, aParent);
        return t_Object;
    }

    /// <summary>
    /// Parents aObject to aParent and sets its place, turn and scale: in world space when aWorld,
    /// else relative to the parent. The scale is always the local scale.
    /// </summary>
    public static void SetObjectTransform(GameObject aObject, Vector3 aPosition, Vector3 aEulerAngles, Vector3 aScale, Transform aParent, bool aWorld = false)
    {
        aObject.transform.SetParent(aParent, aWorld);
        if (aWorld)
        {
            aObject.transform.position = aPosition;
            aObject.transform.eulerAngles = aEulerAngles;
        }
        else
        {
            aObject.transform.localPosition = aPosition;
            aObject.transform.localEulerAngles = aEulerAngles;
        }
        aObject.transform.localScale = aScale;
    }

    /// <summary>
    /// As above, with the parent given as its object; a null parent leaves aObject at the root.
    /// </summary>
    public static void SetObjectTransform(GameObject aObject, Vector3 aPosition, Vector3 aEulerAngles, Vector3 aScale, GameObject aParent, bool aWorld = false)
    {
        SetObjectTransform(aObject, aPosition, aEulerAngles, aScale, aParent != null ? aParent.transform : null, aWorld);
    }

    /// <summary>
    /// Gives aTarget the place, turn, scale and parent of aSource, each when asked for (all but
    /// the parent by default).
    /// </summary>
    public static void CopyObjectTransform(GameObject aTarget, GameObject aSource, bool aPosition = true, bool aRotation = true, bool aScale = true, bool aParent = false)
    {
        if (aParent)
        {
            aTarget.transform.SetParent(aSource.transform.parent);
        }
        if (aPosition)
        {
            aTarget.transform.position = aSource.transform.position;
        }
        if (aRotation)
        {
            aTarget.transform.rotation = aSource.transform.rotation;
        }
        if (aScale)
        {
            aTarget.transform.localScale = aSource.transform.localScale;
        }
    }

    public static void AssignNewParent(GameObject aChild, GameObject aParent, bool aWorldPositionStays)
    {
        aChild.transform.SetParent(aParent != null ? aParent.transform : null, aWorldPositionStays);
    }

    /// <summary>
    /// A copy of aObject beside it. With aWithoutScripts the copy keeps its shape and colliders
    /// but none of the program's components, so it takes no part in the plan.
    /// </summary>
    public static GameObject CreateCloneObj(GameObject aObject, bool aWithoutScripts)
    {
        // The copy is made under an inactive holder, so its scripts are removed before they ever run
        // (a load's copy would otherwise wake and, when removed, unhook the slings of the load it copies).
        GameObject t_Holder = new GameObject();
        t_Holder.SetActive(false);
        GameObject t_Clone = UnityEngine.Object.Instantiate(aObject, t_Holder.transform);
        if (aWithoutScripts)
        {
            foreach (MonoBehaviour t_Script in t_Clone.GetComponentsInChildren<MonoBehaviour>(true))
            {
                UnityEngine.Object.DestroyImmediate(t_Script);
            }
        }
        t_Clone.transform.SetParent(aObject.transform.parent);
        UnityEngine.Object.Destroy(t_Holder);
        t_Clone.transform.position = aObject.transform.position;
        t_Clone.transform.rotation = aObject.transform.rotation;
        t_Clone.transform.localScale = aObject.transform.localScale;
        return t_Clone;
    }

    /// <summary>
    /// Copies of the children of aSource under aTarget, with the same local places. The target
    /// comes first, as in CopyObjectTransform (a resized snatch block takes its template's parts).
    /// </summary>
    public static void CloneChildren(GameObject aTarget, GameObject aSource)
    {
        foreach (Transform t_Child in aSource.transform)
        {
            GameObject t_Copy = UnityEngine.Object.Instantiate(t_Child.gameObject, aTarget.transform);
            t_Copy.name = t_Child.name;
            t_Copy.transform.localPosition = t_Child.localPosition;
            t_Copy.transform.localRotation = t_Child.localRotation;
            t_Copy.transform.localScale = t_Child.localScale;
        }
    }

    /// <summary>
    /// The world bounds of everything aObject shows (its enabled renderers and those below it, so
    /// hidden snap points don't count); without renderers those of its colliders; without either a
    /// point at its position.
    /// </summary>
    public static Bounds ComputeBounds(GameObject aObject)
    {
        Renderer[] t_Renderers = aObject.GetComponentsInChildren<Renderer>().Where(r => r.enabled).ToArray();
        if (t_Renderers.Length > 0)
        {
            Bounds t_Bounds = t_Renderers[0].bounds;
            foreach (Renderer t_Renderer in t_Renderers)
            {
                t_Bounds.Encapsulate(t_Renderer.bounds);
            }
            return t_Bounds;
        }
        Collider[] t_Colliders = aObject.GetComponentsInChildren<Collider>();
        if (t_Colliders.Length > 0)
        {
            Bounds t_Bounds = t_Colliders[0].bounds;
            foreach (Collider t_Collider in t_Colliders)
            {
                t_Bounds.Encapsulate(t_Collider.bounds);
            }
            return t_Bounds;
        }
        return new Bounds(aObject.transform.position, Vector3.zero);
    }

    /// <summary>
    /// Length (x), height (y) and width (z) of what aObject shows, in metres. By default they are
    /// measured along the object's own axes (its turn taken out); with aOwnAxes false along the
    /// world's axes as it stands.
    /// </summary>
    public static Vector3 GetObjectLHW(this GameObject aObject, bool aOwnAxes = true)
    {
        if (!aOwnAxes)
        {
            return ComputeBounds(aObject).size;
        }
        Quaternion t_Rotation = aObject.transform.rotation;
        aObject.transform.rotation = Quaternion.identity;
        Renderer t_Own = aObject.GetComponent<Renderer>(); // its own body, not what hangs on it (snap spheres)
        Vector3 t_Size = (t_Own != null ? t_Own.bounds : ComputeBounds(aObject)).size;
        aObject.transform.rotation = t_Rotation;
        return t_Size;
    }

    /// <summary>
    /// The diagonal of the object's bounds, in metres.
    /// </summary>
    public static float GetDiagnalSize(GameObject aObject)
    {
        return ComputeBounds(aObject).size.magnitude;
    }

    /// <summary>
    /// aPoint turned about the origin by the Euler angles aEulerAngles.
    /// </summary>
    public static Vector3 FindRotatedPoint(Vector3 aPoint, Vector3 aEulerAngles)
    {
        return Quaternion.Euler(aEulerAngles) * aPoint;
    }

    public static float DegreesToRadiansF(this float aDegrees)
    {
        return aDegrees * (float)(Math.PI / 180.0);
    }

    public static bool NearlyEqual(double aA, double aB, double aEpsilon)
    {
        return Math.Abs(aA - aB) <= aEpsilon;
    }

    /// <summary>
    /// The label of the user's length unit, put after a number: " m" or " ft".
    /// </summary>
    public static string GetMetricLabel()
    {
        return ExtensionMethods.IsMetric ? " m" : " ft";
    }

    #endregion

    #region Layers, colliders, bodies and shaders

    public static void ChangeLayersRecursively(Transform aObject, int aLayer)
    {
        aObject.gameObject.layer = aLayer;
        foreach (Transform t_Child in aObject)
        {
            ChangeLayersRecursively(t_Child, aLayer);
        }
    }

    /// <summary>
    /// Moves the objects below aParent that are on layer aFromLayer to layer aToLayer.
    /// </summary>
    public static void ChangeChildrenLayers(Transform aParent, string aFromLayer, string aToLayer)
    {
        int t_From = LayerMask.NameToLayer(aFromLayer);
        int t_To = LayerMask.NameToLayer(aToLayer);
        foreach (Transform t_Child in aParent.GetComponentsInChildren<Transform>(true))
        {
            if (t_Child != aParent && t_Child.gameObject.layer == t_From)
            {
                t_Child.gameObject.layer = t_To;
            }
        }
    }

    /// <summary>
    /// Gives every part of a loaded model that has a mesh and no collider a mesh collider, so it
    /// can be picked and measured.
    /// </summary>
    public static void SetupColliders(GameObject aObject)
    {
        foreach (MeshFilter t_Filter in aObject.GetComponentsInChildren<MeshFilter>(true))
        {
            if (t_Filter.GetComponent<Collider>() == null)
            {
                MeshCollider t_Collider = t_Filter.gameObject.AddComponent<MeshCollider>();
                t_Collider.sharedMesh = t_Filter.sharedMesh;
            }
        }
    }

    /// <summary>
    /// A box collider around what aObject shows, in its own space.
    /// </summary>
    public static void GenerateBoxCollider(GameObject aObject)
    {
        Quaternion t_Rotation = aObject.transform.rotation;
        aObject.transform.rotation = Quaternion.identity;
        Bounds t_Bounds = ComputeBounds(aObject);
        aObject.transform.rotation = t_Rotation;

        BoxCollider t_Box = aObject.GetComponent<BoxCollider>();
        if (t_Box == null)
        {
            t_Box = aObject.AddComponent<BoxCollider>();
        }
        Vector3 t_Scale = aObject.transform.lossyScale;
        t_Box.center = (t_Bounds.center - aObject.transform.position).DivideValuesBy(t_Scale);
        t_Box.size = t_Bounds.size.DivideValuesBy(t_Scale);
    }

    /// <summary>
    /// A mesh collider that follows the object's own (non-convex) shape.
    /// </summary>
    public static void AddNonConvexCollider(GameObject aObject)
    {
        MeshFilter t_Filter = aObject.GetComponent<MeshFilter>();
        if (t_Filter == null)
        {
            SetupColliders(aObject);
            return;
        }
        MeshCollider t_Collider = aObject.GetComponent<MeshCollider>();
        if (t_Collider == null)
        {
            t_Collider = aObject.AddComponent<MeshCollider>();
        }
        t_Collider.convex = false;
        t_Collider.sharedMesh = t_Filter.sharedMesh;
    }

    /// <summary>
    /// Gives aTarget the mesh of aSource and a mesh collider of that mesh; aSource is destroyed
    /// afterwards unless aDestroySource is false.
    /// </summary>
    public static void ApplyMeshDataAndCollider(GameObject aTarget, GameObject aSource, bool aDestroySource = true)
    {
        MeshFilter t_SourceFilter = aSource.GetComponent<MeshFilter>();
        MeshFilter t_TargetFilter = aTarget.GetComponent<MeshFilter>();
        if (t_SourceFilter != null && t_TargetFilter != null)
        {
            t_TargetFilter.sharedMesh = t_SourceFilter.sharedMesh;
            Collider t_Old = aTarget.GetComponent<Collider>();
            if (t_Old != null && !(t_Old is MeshCollider))
            {
                UnityEngine.Object.Destroy(t_Old);
            }
            MeshCollider t_Collider = aTarget.GetComponent<MeshCollider>();
            if (t_Collider == null)
            {
                t_Collider = aTarget.AddComponent<MeshCollider>();
            }
            t_Collider.sharedMesh = t_SourceFilter.sharedMesh;
        }
        if (aDestroySource)
        {
            DestroyObject(aSource);
        }
    }

    public static void FreezeRigidbody(GameObject aObject)
    {
        Rigidbody t_Body = aObject.GetComponent<Rigidbody>();
        if (t_Body != null)
        {
            t_Body.isKinematic = true;
        }
    }

    public static void UnfreezeRigidbody(GameObject aObject)
    {
        Rigidbody t_Body = aObject.GetComponent<Rigidbody>();
        if (t_Body != null)
        {
            t_Body.isKinematic = false;
        }
    }

    /// <summary>
    /// The shader that shows an applied image: a transparent one for images with alpha, else the
    /// standard one.
    /// </summary>
    public static void AddShader(GameObject aObject)
    {
        Renderer t_Renderer = aObject.GetComponent<Renderer>();
        if (t_Renderer == null)
        {
            return;
        }
        Texture2D t_Texture = t_Renderer.material.mainTexture as Texture2D;
        bool t_HasAlpha = t_Texture != null && t_Texture.GetPixels().Any(p => p.a < 1f);
        t_Renderer.material.shader = Shader.Find(t_HasAlpha ? "Legacy Shaders/Transparent/Diffuse" : "Standard");
    }

    /// <summary>
    /// Gives every material of a loaded model that has no shader the standard one.
    /// </summary>
    public static void ValidateStandardShader(GameObject aObject)
    {
        foreach (Renderer t_Renderer in aObject.GetComponentsInChildren<Renderer>(true))
        {
            foreach (Material t_Material in t_Renderer.materials)
            {
                if (t_Material != null && t_Material.shader == null)
                {
                    t_Material.shader = Shader.Find("Standard");
                }
            }
        }
    }

    #endregion

    #region User interface

    /// <summary>
    /// Applies the colours of the editor's appearance to the user interface, new parts included.
    /// </summary>
    public static void ApplyColors(GameObject aRoot = null)
    {
        IXTELIXSceneManager t_SceneManager = UnityEngine.Object.FindObjectOfType<IXTELIXSceneManager>();
        if (t_SceneManager != null && t_SceneManager.RTEAppearance != null)
        {
            t_SceneManager.RTEAppearance.ApplyColors();
        }
    }

    /// <summary>
    /// Presses the button of the object named aButtonName, as a click would.
    /// </summary>
    public static void ClickButton(string aButtonName)
    {
        GameObject t_Object = GameObject.Find(aButtonName);
        UnityEngine.UI.Button t_Button = t_Object != null ? t_Object.GetComponent<UnityEngine.UI.Button>() : null;
        if (t_Button != null)
        {
            t_Button.onClick.Invoke();
        }
    }

    /// <summary>
    /// Adds aCallback to aTrigger for events of type aType.
    /// </summary>
    public static void AddListener(EventTrigger aTrigger, EventTriggerType aType, UnityAction<BaseEventData> aCallback)
    {
        EventTrigger.Entry t_Entry = new EventTrigger.Entry();
        t_Entry.eventID = aType;
        t_Entry.callback.AddListener(aCallback);
        aTrigger.triggers.Add(t_Entry);
    }

    /// <summary>
    /// Text from the page with its HTML character references decoded: "&amp;#39;" gives "'".
    /// </summary>
    public static string DecodeHtmlChars(string aText)
    {
        return aText == null ? null : WebUtility.HtmlDecode(aText);
    }

    #endregion

    #region Developer keys

    /// <summary>
    /// Never: the developer tools unlock every app whatever the account's licence, so this build
    /// has no key for them and the licence checks stay in force.
    /// </summary>
    public static bool ToggleDeveloperTools()
    {
        return false;
    }

    /// <summary>
    /// Control+Shift+I, pressed this frame, fills panels with test input.
    /// </summary>
    public static bool DebugInput()
    {
        return DeveloperKey(Key.I);
    }

    /// <summary>
    /// Control+Shift+H, pressed this frame, shows the connected hardware.
    /// </summary>
    public static bool DebugHardware()
    {
        return DeveloperKey(Key.H);
    }

    private static bool DeveloperKey(Key aKey)
    {
        return InputUtils.GetKey(Key.LeftCtrl) && InputUtils.GetKey(Key.LeftShift) && InputUtils.GetKeyDown(aKey);
    }

    #endregion
}
