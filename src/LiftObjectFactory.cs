/*
 * Builds a scene GameObject for a settings object, choosing the builder by the settings' runtime
 * type. Awake stores the single instance and calls Init, which maps each settings type to a
 * private Create method. CreateObject looks up that map and runs the matching method. Each method
 * makes or loads the object, adds or finds a logic component, and hands it the settings. Several
 * primitive builders swap the default collider for a convex MeshCollider.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class LiftObjectFactory : MonoBehaviour
{
    #region Singleton
    static LiftObjectFactory mInstance;
    public static LiftObjectFactory Instance { get => mInstance; }
    /// <summary>
    /// Builds a new dictionary on each call, so calling it again replaces the mapping rather than
    /// failing on duplicate keys. Each key must be the exact concrete settings type, because
    /// CreateObject looks up GetType().
    /// </summary>
    public void Init()
    {
        mObjectsCallback=new Dictionary<Type, ObjectCallback>();
        mObjectsCallback.Add(typeof(BoxSettingsParameter), CreateBox);
        mObjectsCallback.Add(typeof(CylinderSettingsParameter), CreateCylinder);
        mObjectsCallback.Add(typeof(SphereSettingsParameter), CreateSphere);
        mObjectsCallback.Add(typeof(TextSettingsParameter), CreateText);
        mObjectsCallback.Add(typeof(CustomSettingsParameter), CreateCustom);
        mObjectsCallback.Add(typeof(ZCylinderSettingsParameter), CreateZCylinder);
        mObjectsCallback.Add(typeof(CraneSettingParameter), CreateCrane);
        mObjectsCallback.Add(typeof(WidthHeightLengthSettingsParameter), CreateComplex);
        mObjectsCallback.Add(typeof(SupportLinesParameter), CreateSupportLines);
        mObjectsCallback.Add(typeof(GroundSettingsParameter), CreateGround);
        mObjectsCallback.Add(typeof(MapObjectSettingsParameter), CreateMap);
        mObjectsCallback.Add(typeof(PenObjectSettingsParameter), CreatePen);
        mObjectsCallback.Add(typeof(VertObjectSettingsParameter), CreateVertObject);
    }
    /// <summary>
    /// Signature shared by every Create method: it takes the base settings and casts them to the
    /// concrete type that was registered for it.
    /// </summary>
    private delegate GameObject ObjectCallback(BaseObjectSettingsParameter aSetting);
    #endregion
    /// <summary>
    /// Init runs here, so CreateObject works only after this object's Awake has run.
    /// </summary>
    void Awake()
    {
        mInstance = this;
        Init();
    }
    /// <summary>
    /// Prefab cloned by CreateText; it is expected to carry a BasicObjectLogic component.
    /// </summary>
    public GameObject textObjectPrefab;
    private Dictionary<Type, ObjectCallback> mObjectsCallback;
    /// <summary>
    /// Matches exact runtime types only, so a subclass of a registered settings type returns null,
    /// as does any unregistered type. A null argument throws at GetType.
    /// </summary>
    public GameObject CreateObject(BaseObjectSettingsParameter aSetting)
    {        
        if (!mObjectsCallback.ContainsKey(aSetting.GetType()))
            return null;
        return mObjectsCallback[aSetting.GetType()](aSetting);
    }
    private bool IsComplex(GameObject aObject)
    {
        return aObject.GetComponent<ComplexObjectLogic>() != null || aObject.GetComponent<CraneLogic>() != null || aObject.GetComponent<CranePartLogic>() != null;
    }
    private GameObject CreateComplex(BaseObjectSettingsParameter aSetting)
    {
        GameObject go = new GameObject();
        ComplexObjectLogic logic = go.AddComponent<ComplexObjectLogic>();
        logic.Settings = (WidthHeightLengthSettingsParameter)aSetting;
        return go;
    }
    private GameObject CreateGround(BaseObjectSettingsParameter aSetting)
    {
        GameObject go = GameObject.CreatePrimitive(PrimitiveType.Cube);
        // DestroyImmediate removes the primitive's collider at once; Destroy would wait until the
        // end of the frame, leaving two colliders until then.
        DestroyImmediate(go.GetComponent<Collider>());
        MeshCollider mesh = go.AddComponent<MeshCollider>();
        // Convex mesh colliders are the kind Unity lets collide with other mesh colliders and be
        // used on non-kinematic rigidbodies.
        mesh.convex = true;
        GroundObjectLogic logic = go.AddComponent<GroundObjectLogic>();
        logic.Settings = (GroundSettingsParameter)aSetting;
        return go;
    }
    private GameObject CreateMap(BaseObjectSettingsParameter aSetting)
    {
        // Loads the map prefab from Resources by path and clones it; the collider swap below
        // expects the clone to have a collider.
        GameObject go = Instantiate(Resources.Load("Sketchpad/OnlineMapPrefab")) as GameObject;

        DestroyImmediate(go.GetComponent<Collider>());
        MeshCollider mesh = go.AddComponent<MeshCollider>();
        mesh.convex = true;
        MapObjectLogic logic = go.AddComponent<MapObjectLogic>();
        MapObjectSettingsParameter param = (MapObjectSettingsParameter)aSetting;
        // The flag is set on the settings object itself before it is assigned, so the logic and
        // the caller's settings both start with buildings hidden.
        param.ShowBuildings = false;
        logic.Settings = param;
        logic.SendShowBuildings(false);
        return go;
    }
    private GameObject CreatePen(BaseObjectSettingsParameter aSetting)
    {
        GameObject go = new GameObject();
        PenObjectLogic mesh = go.AddComponent<PenObjectLogic>();
        mesh.Settings = (PenObjectSettingsParameter)aSetting;
        return go;
    }
    private GameObject CreateVertObject(BaseObjectSettingsParameter aSetting)
    {
        GameObject go = new GameObject();
        VertObjectLogic logic = go.AddComponent<VertObjectLogic>();
        logic.Settings = (VertObjectSettingsParameter)aSetting;
        return go;
    }
    private GameObject CreateSupportLines(BaseObjectSettingsParameter aSetting)
    {
        GameObject go = new GameObject();
        SupportLinesLogic mesh = go.AddComponent<SupportLinesLogic>();
        mesh.Settings = (SupportLinesParameter)aSetting;
        return go;
    }
    private GameObject CreateBox(BaseObjectSettingsParameter aSetting)
    {
        GameObject go = GameObject.CreatePrimitive(PrimitiveType.Cube);
        DestroyImmediate(go.GetComponent<Collider>());
        MeshCollider mesh = go.AddComponent<MeshCollider>();
        mesh.convex = true;
        BoxObjectLogic logic = go.AddComponent<BoxObjectLogic>();

        logic.Settings = (BoxSettingsParameter)aSetting;
        return go;
    }

    private GameObject CreateCylinder(BaseObjectSettingsParameter aSetting)
    {
        GameObject go = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
        DestroyImmediate(go.GetComponent<Collider>());
        MeshCollider mesh = go.AddComponent<MeshCollider>();
        mesh.convex = true;
        CylinderObjectLogic logic = go.AddComponent<CylinderObjectLogic>();

        logic.Settings = (CylinderSettingsParameter)aSetting;
        return go;
    }

    private GameObject CreateSphere(BaseObjectSettingsParameter aSetting)
    {
        // Unlike the box and cylinders, the sphere keeps the SphereCollider that CreatePrimitive
        // gives it.
        GameObject go = GameObject.CreatePrimitive(PrimitiveType.Sphere);
        SphereObjectLogic logic = go.AddComponent<SphereObjectLogic>();

        logic.Settings = (SphereSettingsParameter)aSetting;
        return go;
    }

    private GameObject CreateText(BaseObjectSettingsParameter aSetting)
    {
        GameObject go = Instantiate(textObjectPrefab);
        // The logic component comes from the prefab rather than being added here, and it receives
        // the settings without a cast.
        BasicObjectLogic logic = go.GetComponent<BasicObjectLogic>();

        logic.Settings = aSetting;
        return go;
    }

        private GameObject CreateCustom(BaseObjectSettingsParameter aSetting)
    {
        CustomSettingsParameter param = (CustomSettingsParameter)aSetting;
        // Rewrites the URL in place on the shared settings object, so the logic assigned below
        // sees the rewritten address. A URL containing "Unity_WSA" keeps that segment. Otherwise
        // the local "/Unity" prefix becomes the remote host plus "/Unity_PC". A URL with neither
        // prefix is left unchanged.
        if (URILibrary.useLocal)
        {
                            if (param.URL.Contains("Unity_WSA"))
                            {
                                param.URL =  param.URL.Replace("http://localhost:59513/Unity_WSA",URILibrary.GetRemoteHost(false)+"/Unity_WSA");
                            }
                            else
                            {
                                param.URL =  param.URL.Replace("http://localhost:59513/Unity", URILibrary.GetRemoteHost(false) + "/Unity_PC");
                            }
        }

        // AssetLoader may return null; then no logic is attached and null is passed back to
        // CreateObject's caller.
        GameObject result = AssetLoader.Instance.GetObject(param.URL, param.Version);
        if (result != null)
        {
            CustomObjectLogic logic = result.AddComponent<CustomObjectLogic>();

            logic.Settings = (CustomSettingsParameter)aSetting;
        }
        return result;
    }
    private GameObject CreateCrane(BaseObjectSettingsParameter aSetting)
    {
        CraneSettingParameter param = (CraneSettingParameter)aSetting;

        // Unlike CreateCustom, the URL is used as given, with no local-to-remote rewrite.
        GameObject result = AssetLoader.Instance.GetObject(param.URL, param.Version);
        if (result != null)
        {
            CraneObjectLogic logic = result.AddComponent<CraneObjectLogic>();
            logic.Settings = (CraneSettingParameter)aSetting;
        }
        return result;
    }
    private GameObject CreateZCylinder(BaseObjectSettingsParameter aSetting)
    {
        GameObject go = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
        DestroyImmediate(go.GetComponent<Collider>());
        MeshCollider mesh = go.AddComponent<MeshCollider>();
        mesh.convex = true;

        // Unity's cylinder primitive stands along its local Y axis. Adding 90 degrees about X
        // turns Y onto Z, so the cylinder lies along Z. A fresh primitive goes from (0,0,0) to
        // (90,0,0).
        Vector3 rotation = go.transform.rotation.eulerAngles;
        rotation.x += 90;
        go.transform.rotation = Quaternion.Euler(rotation);

        ZCylinderObjectLogic logic = go.AddComponent<ZCylinderObjectLogic>();

        logic.Settings = (ZCylinderSettingsParameter)aSetting;
        return go;
    }
}
