using UnityEngine;
using TalraRix;
using System;
using LitJson;
using System.Collections.Generic;

/// <summary>
/// Represents the add 3d Object command that loads a 3D object from its asset bundle and places it in the jobsite.
/// </summary>
public class Add3DObjectCommand : AbstractCommand
{
    Add3DObjectParameter mSettings;
    GameObject mAddedObject;
    public Add3DObjectCommand(AbstractParameter aObjectSettings) : base(aObjectSettings) {
        mSettings = aObjectSettings as Add3DObjectParameter;

    }

    public override void Execute()
    {
        base.Execute();

        // Rigging Designer loads with the parameter's own version and skips the server version
        // request.
        if (DoNotDestroyData.Instance.ActiveSubApp == SubApps._RiggingDesigner)
        {
            LoadObjectForRD();
            return;
        }

        // Only the final path segment is kept. For example "x/y/Crane.unity3d" becomes
        // "Crane_StandaloneWindows", appended to the asset-version address.
        string _modifiedURL = ModifiedURL(mSettings.URL);
        CommLineOut.Instance.ReceiveDataFromServer(_modifiedURL, LoadAssetVersion);         // Sending request to get the Asset Version from the server

    }

    // This function is to load the asset version from the server
    void LoadAssetVersion(string aParams)
    {
        // Falls back to the parameter's version when the reply is null or carries no asset name.
        int _assetVersion = mSettings.Version;

        if (aParams != null)
        {
            AssetVersionParameter parameters = JsonMapper.ToObject<AssetVersionParameter>(aParams);
            if (!string.IsNullOrEmpty(parameters.assetName))
            {
                _assetVersion = parameters.assetVersion;
            }
        }

        LoadObject(_assetVersion);
    }

    string ModifiedURL(string aBundleURL)
    {
        string _checkType = ".unity3d";
        _checkType = "_StandaloneWindows";
        string[] checkFileType = aBundleURL.Replace(".unity3d", _checkType).Split('/');
        // Split on '/' always yields at least one element, so the last index is valid even without
        // a slash.
        return URILibrary.AssetVersion() + checkFileType[checkFileType.Length - 1];
    }
    void LoadObject(int _version)
    {
        // Objects are looked up by their ID as a name. An ID of -1 always loads a new copy, while
        // any other ID loads only if no such object exists yet.
        var _obj = GameObject.Find(mSettings.ID.ToString());

        if (mSettings.ID != -1 && _obj != null)
        {
            return;
        }

        GameObject foundObj = AssetLoader.Instance.Get3DObject(mSettings.URL, _version);

        if (foundObj != null)
        {
            mAddedObject = foundObj;
            FinishSetup();
        }
        else
        {
            // The bundle is not ready yet, so loading waits for the loader's event. OnBundleLoaded
            // filters by URL and unsubscribes.
            AssetLoader.Instance.OnAssetBundleLoaded += OnBundleLoaded;
        }
    }

    void LoadObjectForRD()
    {
        // Same duplicate check as LoadObject, but uses the parameter's version directly.
        var _obj = GameObject.Find(mSettings.ID.ToString());

        if (mSettings.ID != -1 && _obj != null)
        {
            return;
        }

        GameObject foundObj = AssetLoader.Instance.Get3DObject(mSettings.URL, mSettings.Version);

        if (foundObj != null)
        {
            mAddedObject = foundObj;
            FinishSetup();
        }
        else
        {
            AssetLoader.Instance.OnAssetBundleLoaded += OnBundleLoaded;
        }
    }

    /// <summary>
    /// After the object is loaded and set in mAddedObject
    /// </summary>
    void FinishSetup()
    {
        // An object with a fixed ID is named by that ID, so a later lookup by ID name finds it; an ID
        // of -1 takes the description from the parameter file as its name.
        mAddedObject.name = mSettings.ID != -1 ? mSettings.ID.ToString() : mSettings.Description;

        // Description: As we are getting the parent of the objects from the server so here we assign the parent of the object from the parameters which we are getting from server

        if (mSettings.AddToParentLast == 0 && !string.IsNullOrEmpty(mSettings.Parent))
        {
            mAddedObject.transform.parent = GameObject.Find(mSettings.Parent).transform;
        }

        // Description: Setting the position, rotation and scale of the object from the data received from the server

        mAddedObject.transform.position = new Vector3(mSettings.X, mSettings.Y, mSettings.Z);
        mAddedObject.transform.localEulerAngles = new Vector3(mSettings.RotationX, mSettings.RotationY, mSettings.RotationZ);
        mAddedObject.transform.localScale = new Vector3(mSettings.SizeX, mSettings.SizeY, mSettings.SizeZ);

        // Description: This will change the order in the hierarchy of the object that which will be the parent and which will be the child object.
        if (mSettings.AddToParentLast == 1 && !string.IsNullOrEmpty(mSettings.Parent))
        {
            mAddedObject.transform.parent = GameObject.Find(mSettings.Parent).transform;
        }

        // Description: Taking the Mesh Renderer from the Added Object
        MeshRenderer meshRenderer = mAddedObject.GetComponent<MeshRenderer>();

        if (meshRenderer != null)
        {
            // Looks the shader up again by name and reassigns it to the object's own material
            // instance.
            Material mat = new Material(Shader.Find(meshRenderer.material.shader.name)); // Description: SHADER PLEASE!
            meshRenderer.material.shader = mat.shader;
        }

        Utilities.SetupColliders(mAddedObject);
        Utilities.ValidateStandardShader(mAddedObject);
    }

    void OnBundleLoaded(string aURL, AssetBundle aBundle)
    {
        // Every pending command hears every loaded bundle, so bundles for other URLs are ignored
        // and the subscription is kept.
        if (aURL != mSettings.URL)
        {
            return;
        }

        AssetLoader.Instance.OnAssetBundleLoaded -= OnBundleLoaded; // Description: Stops listening for loaded bundles

        mAddedObject = (GameObject)GameObject.Instantiate(aBundle.mainAsset); // Description: Instantiates the object 
        if (mAddedObject != null)
            FinishSetup();
    }

    public void MergeChilds(List<GameObject> children)
    {
        // Children without a MeshFilter are skipped. An empty list returns with nothing changed.
        if (children.Count == 0)
            return;

        List<MeshFilter> npchilds = new List<MeshFilter>();
        for (int i = 0; i < children.Count; i++)
        {
            MeshFilter temp = children[i].GetComponent<MeshFilter>();
            if (temp != null)
                npchilds.Add(temp);
        }

        MeshFilter[] filters = npchilds.ToArray();
        Dictionary<Color, MergeInfos> components = SortMeshFilters(filters);

        int count = 1;
        GameObject combined = null;
        // One combined object is created per colour group. Only the last one is kept in `combined`
        // for the steps below.
        foreach (var key in components.Keys)
        {
            combined = MergeParts(key, components[key]);
            combined.name = mAddedObject.name + "_mesh" + count;
            combined.transform.SetParent(mAddedObject.transform, false);
            combined.transform.SetParent(Jobsite.Instance.transform, true);
            count++;
        }

        // The source children are destroyed once their meshes are captured in the combine
        // instances.
        for (int i = 0; i < filters.Length; i++)
        {
            GameObject.Destroy(filters[i].gameObject);
        }

        combined.transform.localPosition = mAddedObject.transform.position;
        MeshRenderer comRenderer = mAddedObject.GetComponent<MeshRenderer>();
        if (comRenderer == null)
        {
            comRenderer = mAddedObject.AddComponent<MeshRenderer>();
        }
        // mAddedObject takes the last group's material, mesh and collider mesh, then the combined
        // helper object is destroyed.
        comRenderer.material = combined.GetComponent<MeshRenderer>().material;

        MeshFilter comFilter = mAddedObject.GetComponent<MeshFilter>();
        if (comFilter == null)
        {
            comFilter = mAddedObject.AddComponent<MeshFilter>();
        }
        comFilter.mesh = combined.GetComponent<MeshFilter>().mesh;

        MeshCollider comCollider = mAddedObject.GetComponent<MeshCollider>();
        if (comCollider == null)
        {
            comCollider = mAddedObject.AddComponent<MeshCollider>();
        }
        comCollider.sharedMesh = combined.GetComponent<MeshFilter>().mesh;

        Utilities.DestroyObject(combined);
    }

    Dictionary<Color, MergeInfos> SortMeshFilters(MeshFilter[] aFilters)
    {
        Dictionary<Color, MergeInfos> components = new Dictionary<Color, MergeInfos>();
        // The colour key is read from each filter, so filters are grouped by their colour.
        // Requires filters with Renderers.
        foreach (var filter in aFilters)
        {
            Color rendered = filter.GetComponent<Renderer>().material.color;
            if (!components.ContainsKey(rendered))
            {
                MergeInfos info = new MergeInfos();
                info.material = filter.GetComponent<Renderer>().material;
                components.Add(rendered, info);
            }

            CombineInstance combine = new CombineInstance();
            combine.mesh = filter.sharedMesh;
            // Baking relative to mAddedObject puts the merged vertices in its local space.
            combine.transform = mAddedObject.transform.worldToLocalMatrix * filter.transform.localToWorldMatrix;
            filter.gameObject.SetActive(true);
            components[rendered].toCombine.Add(combine);
        }

        return components;
    }

    GameObject MergeParts(Color aRenderedColor, MergeInfos aParts)
    {
        GameObject combined = new GameObject();
        MeshRenderer combineRenderer = combined.AddComponent<MeshRenderer>();
        combineRenderer.material = aParts.material;
        // Tints the renderer's material instance with the group colour.
        combineRenderer.material.color = aRenderedColor;

        MeshFilter combineFilter = combined.AddComponent<MeshFilter>();
        combineFilter.mesh = new Mesh();
        combineFilter.mesh.CombineMeshes(aParts.toCombine.ToArray());

        if (combined != mAddedObject)
            Utilities.SetupColliders(combined);

        return combined;
    }

    /// <summary>
    /// A small class to collect info for combining meshes.
    /// </summary>
    public class MergeInfos
    {
        public List<CombineInstance> toCombine;
        public Material material;
        public MergeInfos()
        {
            toCombine = new List<CombineInstance>();
        }
    }
}
