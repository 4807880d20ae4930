/*
 * Keeps two catalogs, object DTOs and rigging hardware DTOs, each held in a list backed by a JSON
 * cache file under Application.persistentDataPath. Awake sets the cache paths and creates empty
 * files, so it must run before any load or save call. LoadDTOObjectsData fills an empty list from
 * its cache at once and then asks the server. Each server reply is written to the cache and then
 * parsed into the list. The class also creates a snatch block early when no server is required,
 * and downloads textures for callers.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using LitJson;
using UnityEngine;
using UnityEngine.Networking;

public class ServerObjectsManager : IXTELIXSingleton<ServerObjectsManager>
{
    /// <summary>
    /// Cache names have no extension; Awake appends .json to each.
    /// </summary>
    private readonly string ObjectsDTO_FileName = "ObjectsDTO";
    public List<AddObjectsDTOModel> DTOObjects = new List<AddObjectsDTOModel>();    
    
    private readonly string RiggingHardwareDTOModels_FileName = "RiggingHardwareDTOModels";
    public List<RiggingHardwareDTOModel> RiggingHardwareDTOModels = new List<RiggingHardwareDTOModel>();

    private string ObjectsDTOFullfilePath = "";
    private string RiggingHardwareDTOModelsFullfilePath = "";

    private void Awake()
    {
        ObjectsDTOFullfilePath = Path.Combine(Application.persistentDataPath, ObjectsDTO_FileName + ".json");
        // A missing cache gets an empty file, so later reads find a file. The loaders then skip
        // its empty text.
        if (!File.Exists(ObjectsDTOFullfilePath))
        {
            // Dispose releases the handle returned by File.Create, so later writes to the file are
            // not blocked by it.
            File.Create(ObjectsDTOFullfilePath).Dispose();
        }

        RiggingHardwareDTOModelsFullfilePath = Path.Combine(Application.persistentDataPath, RiggingHardwareDTOModels_FileName + ".json");
        if (!File.Exists(RiggingHardwareDTOModelsFullfilePath))
        {
            File.Create(RiggingHardwareDTOModelsFullfilePath).Dispose();
        }
    }

    public void LoadObjectsDTO()
    {
        //AddObjectsDTOModel
        if (File.Exists(ObjectsDTOFullfilePath))
        {
            string dataAsJson = File.ReadAllText(ObjectsDTOFullfilePath);
            // A new cache file is empty, and in that case the list keeps its current contents
            // instead of being parsed from nothing.
            if (!string.IsNullOrEmpty(dataAsJson))
            {
                DTOObjects = JsonMapper.ToObject<List<AddObjectsDTOModel>>(dataAsJson);
            }
        }
    }

    public void LoadRiggingHardwareDTOModelsDTO()
    {
        //RiggingHardwareDTOModels
        if (File.Exists(RiggingHardwareDTOModelsFullfilePath))
        {
            string dataAsJson = File.ReadAllText(RiggingHardwareDTOModelsFullfilePath);
            if (!string.IsNullOrEmpty(dataAsJson))
            {
                RiggingHardwareDTOModels = JsonMapper.ToObject<List<RiggingHardwareDTOModel>>(dataAsJson);
            }
        }        
    }

    public void SaveObjectsDTO(string json)
    {
        File.WriteAllText(ObjectsDTOFullfilePath, json);
    }

    public void SaveRiggingHardwareDTOModelsDTO(string json)
    {
        File.WriteAllText(RiggingHardwareDTOModelsFullfilePath, json);
    }

    public void LoadObjectsDTOData(string aParams)
    {
        // The raw reply is saved before parsing, so the cache holds it even if parsing then
        // throws.
        SaveObjectsDTO(aParams);
        DTOObjects = JsonMapper.ToObject<List<AddObjectsDTOModel>>(aParams);
    }

    public void LoadRiggingHardwareDTOData(string aParams)
    {
        SaveRiggingHardwareDTOModelsDTO(aParams);
        RiggingHardwareDTOModels = JsonMapper.ToObject<List<RiggingHardwareDTOModel>>(aParams);
    }

    public void LoadDTOObjectsData()
    {
        // Only an empty list triggers loading. Cached data fills it now, and the server reply
        // replaces it when it arrives, so callers may briefly see cached entries.
        if (DTOObjects.Count == 0)
        {
            LoadObjectsDTO();
            // The object request carries the username as a query value; the hardware request
            // carries none.
            IXTELIXSingleton<CommLineOut>.Instance.ReceiveDataFromServer(URILibrary.GetObjectsDTO_URL() + "?Username=" + IXTELIXSingleton<DoNotDestroyData>.Instance.username, LoadObjectsDTOData);
        }
        if (RiggingHardwareDTOModels.Count == 0)
        {
            LoadRiggingHardwareDTOModelsDTO();
            IXTELIXSingleton<CommLineOut>.Instance.ReceiveDataFromServer(URILibrary.GetRiggingHardwareDTOModels_URL(), LoadRiggingHardwareDTOData);
        }

        // This runs whether or not either list was empty.
        if (!URILibrary.RequiresServer)
        {
            IXTELIXSingleton<FunctionDelayer>.Instance.DelayFunction(PreLoadSnatchblock, 0f);
        }
    }

    /// <summary>
    /// Create a snatchblock on initial scene load so there isn't a frame stutter when a user loads the script
    /// </summary>
    void PreLoadSnatchblock()
    {
        GameObject snatchBlockGO = new GameObject();
        CrppObj_SnatchBlock snatchblock = snatchBlockGO.AddComponent<CrppObj_SnatchBlock>();
        snatchblock.Exists = true;
        // The object is left in the scene with a near-zero size for both values.
        snatchblock.UpdateSizeInit(0.00001f, 0.00001f);
    }

    #region Load Image
    public void LoadImageFromURL(string url, System.Action<Texture2D> onComplete)
    {
        StartCoroutine(LoadImageCoroutine(url, onComplete));
    }

    private IEnumerator LoadImageCoroutine(string url, System.Action<Texture2D> onComplete)
    {
        UnityWebRequest request = UnityWebRequestTexture.GetTexture(url);

        yield return request.SendWebRequest();

        // On a connection or protocol error the callback receives null, so onComplete must handle
        // a null texture. Any other result goes to the texture branch.
        if (request.result == UnityWebRequest.Result.ConnectionError || request.result == UnityWebRequest.Result.ProtocolError)
        {
            Debug.LogError(request.error);
            onComplete?.Invoke(null);
        }
        else
        {
            Texture2D texture = DownloadHandlerTexture.GetContent(request);
            onComplete?.Invoke(texture);
        }
    }
    #endregion
}
