/*
 * Combines a set of mesh objects into one vertex object, and rebuilds such an object from saved
 * settings. To create one, CreateJobsiteObject gathers MeshFilters. GetCombinedSubMeshData then
 * flattens them into points, triangles, normals, UVs, per-material colors and submesh index
 * ranges, centered on their average position. The material textures are JPEG-encoded to base64,
 * written to a text file and posted; once uploads finish with at least one success,
 * SendCreateObjectCommand has sent the geometry out and this object destroys itself. To display
 * one, ApplySettings builds the mesh, collider and plain materials, places and scales the
 * transform, and starts one texture download that replaces the materials. The combine methods
 * overwrite the shared field parameter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LitJson;
using NovaEditors;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Rendering;

public class VertObjectLogic : BasicObjectLogic
{
	#region Static Events
	private static event Func<bool> ObjectCreationComplete;
	#endregion

	#region Private Members
	/// <summary>
	/// Settings currently shown by this object; ApplySettings reads it from mObjectSettings, and
	/// the combine methods replace it with their result.
	/// </summary>
	private VertObjectSettingsParameter parameter;
	private MeshFilter meshFilter;
	private MeshRenderer meshRenderer;
	private Material combinedMaterial;
	/// <summary>
	/// Set before the download coroutine starts, so a later ApplySettings does not start a second
	/// download, even if the first one fails.
	/// </summary>
	private bool texturesLoaded = false;
	/// <summary>
	/// Combined data waiting for its upload; each UploadFile copies it when it starts, because a
	/// later create call may overwrite it.
	/// </summary>
	private VertObjectSettingsParameter createObjectParam;
	/// <summary>
	/// Filled by GetCombinedSubMeshData with one material per color entry, and cleared once its
	/// textures have been handed to ProcessAndUploadMaterials.
	/// </summary>
	private List<Material> materialsToSend;
	/// <summary>
	/// Counts uploads still in flight; together with uploadSucceeded it decides when this temporary
	/// object destroys itself.
	/// </summary>
	private int pendingUploads = 0;
	private bool uploadSucceeded = false;
	#endregion

	#region Overrides
	protected override void ApplySettings()
	{

		parameter = mObjectSettings as VertObjectSettingsParameter;
		// The mesh is built only on the first call, while the components are still missing; later
		// calls only update the transform and color.
		if (meshFilter == null || meshRenderer == null)
		{
			CreateSubMeshVertObjectFromData(parameter);
		}

		base.ApplySettings();
		SetTransformSettings();

		// Only objects that have a VertID have textures stored on the server.
		if (!texturesLoaded && !string.IsNullOrEmpty(parameter.VertID))
		{
			texturesLoaded = true;
			StartCoroutine(DownloadVertTextureFile(ApplyDownloadedTextures));
		}
	}

	protected override void SetShaderAndColor()
	{
		Color fillColor = ColorUtil.ColorFromHex(parameter.strColor);
		// Only the renderer's first material gets the fill color; it also runs after the
		// downloaded materials are applied, so it overrides the color those got from Colors.
		meshRenderer.material.SetColor("_Color", fillColor);
	}
	#endregion

	#region Private Methods
	private void SetTransformSettings()
	{
		// Z is negated to go from the settings' axis to Unity's, then the feet values are
		// converted to meters.
		transform.position = new Vector3(parameter.X, parameter.Y, -parameter.Z).ToMeters();
		transform.localEulerAngles = new Vector3(0, parameter.Rotation, parameter.Angle);
		// Each axis scales the combined mesh from its starting size to the requested size, e.g.
		// Length 20 with StartingSize.X 10 gives an X scale of 2. Right after creation the sizes
		// equal StartingSize, so the scale is 1.
		transform.localScale = new Vector3(GetAxisScale(parameter.Length, parameter.StartingSize.X), GetAxisScale(parameter.Depth, parameter.StartingSize.Y), GetAxisScale(parameter.Width, parameter.StartingSize.Z));
	}

	private static float GetAxisScale(float size, float startingSize)
	{
		// A flat axis has no starting extent to scale from, so it keeps a scale of 1.
		return startingSize != 0 ? size / startingSize : 1f;
	}

	/// <summary>
	/// Works like GetCombinedSubMeshData, but collects only points, triangles and normals, with no
	/// UVs, colors or submeshes.
	/// </summary>
	private VertObjectSettingsParameter GetCombinedMeshData(List<MeshFilter> objectsToCombine)
	{
		List<Vector3Serializable> vertPoints = new List<Vector3Serializable>();
		List<int> vertTriangles = new List<int>();
		List<Vector3Serializable> vertNormals = new List<Vector3Serializable>();

		// Calculate the average position for centering
		Vector3 averagePosition = objectsToCombine.Aggregate(Vector3.zero, (current, obj) => current + obj.transform.position) / objectsToCombine.Count;
		foreach (var selectedObject in objectsToCombine)
		{
			// The object is moved temporarily so that its position is relative to the group's
			// center, and it is moved back after its vertices are read.
			selectedObject.transform.position -= averagePosition;

			Vector3 selectedObjectLocation = selectedObject.transform.position;
			int triangleCount = vertPoints.Count;

			foreach (Vector3 point in selectedObject.mesh.vertices)
			{
				Vector3 scaleVertObjects = Vector3.Scale(point, selectedObject.transform.lossyScale);
				Vector3 rotatedVertObject = selectedObject.transform.rotation * scaleVertObjects; // Apply both the scale and rotation

				vertPoints.Add(rotatedVertObject + selectedObjectLocation);
			}

			// Each mesh's indices are shifted by the number of points already collected, so they
			// point at that mesh's own vertices in the combined list.
			vertTriangles.AddRange(selectedObject.mesh.triangles.Select(tri => tri + triangleCount));
			vertNormals.AddRange(selectedObject.mesh.normals.Select(x => (Vector3Serializable)x));
			selectedObject.transform.position += averagePosition;
		}

		parameter = new VertObjectSettingsParameter
		{
			X = averagePosition.x.ToFeet(), Y = averagePosition.y.ToFeet(), Z = -averagePosition.z.ToFeet(),
			VertPoints = vertPoints.ToArray(), VertTris = vertTriangles.ToArray(), VertNormals = vertNormals.ToArray(),
		};
		return parameter;
	}

	private VertObjectSettingsParameter GetCombinedSubMeshData(List<MeshFilter> objectsToCombine)
	{
		// The lookup returns one MeshFilter per input object, so meshFilters[i] and
		// objectsToCombine[i] share a transform.
		MeshFilter[] meshFilters = objectsToCombine.Select(o => o.GetComponent<MeshFilter>()).ToArray();

		List<Vector3Serializable> vertPoints = new();
		List<int> vertTriangles = new();
		List<Vector3Serializable> vertNormals = new();
		List<int> subMeshEndPoints = new(); // submesh start & end points
		List<float> uvs = new();
		List<Material> colors = new();

		// Calculate the average position for centering
		Vector3 averagePosition = objectsToCombine.Aggregate(Vector3.zero, (current, obj) => current + obj.transform.position) / objectsToCombine.Count;
		// Running index into VertTris where the next submesh starts; it advances by each submesh's
		// index count.
		int startPointIndex  = 0;
		for (int i = 0; i < meshFilters.Length; i++)
		{
			objectsToCombine[i].transform.position -= averagePosition;

			Vector3 selectedObjectLocation = meshFilters[i].transform.position;
			int triangleCount = vertPoints.Count;

			// Adds one color entry per material slot, in the same order as the submeshes appended
			// below, so color i matches submesh i.
			colors.AddRange(meshFilters[i].GetComponent<MeshRenderer>().materials.ToList<Material>());

			foreach (Vector3 point in meshFilters[i].mesh.vertices)
			{
				// The vertex is taken to world orientation by hand (scale first, then rotation),
				// then offset by the centered position.
				Vector3 scaleVertObjects = Vector3.Scale(point, meshFilters[i].transform.lossyScale);
				Vector3 rotatedVertObject = meshFilters[i].transform.rotation * scaleVertObjects; // Apply both scale and rotation

				vertPoints.Add(rotatedVertObject + selectedObjectLocation);
			}

			vertTriangles.AddRange(meshFilters[i].mesh.triangles.Select(tri => tri + triangleCount));
			vertNormals.AddRange(meshFilters[i].mesh.normals.Select(x => (Vector3Serializable)x));
			foreach (Vector2 uvCoord in meshFilters[i].mesh.uv)
			{
				// UVs are stored flattened as x,y pairs; GetUVs rebuilds the Vector2 values from
				// them.
				uvs.Add(uvCoord.x);
				uvs.Add(uvCoord.y);
			}

			for (int subMeshIndex = 0; subMeshIndex < meshFilters[i].sharedMesh.subMeshCount; subMeshIndex++)
			{
				subMeshEndPoints.Add(startPointIndex);
				// GetSubmesh makes one vertex per index, so its vertexCount equals the submesh's
				// index count. Each pair is therefore [start, end) in VertTris, e.g. two submeshes
				// of 36 indices give 0,36,36,72.
				subMeshEndPoints.Add(startPointIndex + GetSubmesh(meshFilters[i].mesh, subMeshIndex).vertexCount);
				startPointIndex += GetSubmesh(meshFilters[i].mesh, subMeshIndex).vertexCount;
			}
			// Restores the object to its real world position after its data has been read.
			objectsToCombine[i].transform.position += averagePosition;
		}

		parameter = new VertObjectSettingsParameter
		{
			X = averagePosition.x.ToFeet(), Y = averagePosition.y.ToFeet(), Z = -averagePosition.z.ToFeet(),
			VertPoints = vertPoints.ToArray(), VertTris = vertTriangles.ToArray(), VertNormals = vertNormals.ToArray(),
			Colors = colors.Select(m => "#" + ColorUtility.ToHtmlStringRGBA(m.GetColor("_Color"))).ToArray(),
			Uvs = uvs.ToArray(),
			TextureFile = "",
			SubMeshEndPoints = subMeshEndPoints.ToArray(),
		};

		// The Materials themselves are kept so that their textures can be uploaded alongside the
		// colors.
		materialsToSend = colors;
		// Must run after parameter is assigned, since it checks parameter.Colors.
		ValidateParameterColors(materialsToSend);
		return parameter;
	}
	private byte[] CompressImage(Texture2D texture, int quality)
	{
		// The texture is first copied into a readable one, so encoding also works for textures
		// whose pixels the CPU cannot read directly.
		Texture2D readableTexture = CreateReadableTexture(texture);
		byte[] imageBytes = readableTexture.EncodeToJPG(quality); // 0-100, 100 is best but biggest size
		return imageBytes;
	}

	private Texture2D CreateReadableTexture(Texture2D texture)
	{
		// Create a RenderTexture with the same dimensions as the original texture
		RenderTexture renderTexture = RenderTexture.GetTemporary(texture.width, texture.height, 0, RenderTextureFormat.Default, RenderTextureReadWrite.Linear); // Copy the original texture to the RenderTexture
		Graphics.Blit(texture, renderTexture);

		// Create a new Texture2D with the same format and size as the RenderTexture
		RenderTexture previousRenderTexture = RenderTexture.active;
		// ReadPixels reads from the active RenderTexture, so it is swapped in here and the
		// previous one is restored afterwards.
		RenderTexture.active = renderTexture;

		Texture2D readableTexture = new(texture.width, texture.height);
		readableTexture.ReadPixels(new Rect(0, 0, renderTexture.width, renderTexture.height), 0, 0);
		readableTexture.Apply();

		// Restore the previous RenderTexture
		RenderTexture.active = previousRenderTexture;
		RenderTexture.ReleaseTemporary(renderTexture);
		return readableTexture;
	}

	private string GetCompressedImagesStrings(List<Material> materials, int quality)
	{
		// Output holds one space-separated token per material, in order. Base64 contains no
		// spaces, so a space is enough to split the tokens apart again.
		string compressedImageBytes = ""; // quality is 1 to 100, 100 is best but biggest file size
		foreach (var material in materials)
		{
			if (material.mainTexture is Texture2D texture2D)
			{
				compressedImageBytes += Convert.ToBase64String(CompressImage(texture2D, quality)) + " ";
			}
			else
			{
				// Keeps a slot for materials without a 2D texture, so the token positions stay
				// aligned with the color entries.
				compressedImageBytes += "NoTexture ";
			}
		}
		return compressedImageBytes.TrimEnd();
	}

	private void ValidateParameterColors(List<Material> materials)
	{
		// Colors is replaced only when it is missing or its count differs from the material count;
		// in that case every entry becomes white.
		if (parameter.Colors == null || parameter.Colors.Length != materials.Count)
		{
			parameter.Colors = new string[materials.Count];
			for (int i = 0; i < materials.Count; i++)
			{
				parameter.Colors[i] = "#FFFFFF"; // If the object doesn't have any materials set to white
			}
		}
	}

	private void SaveToTextFile(string data, string filePath)
	{
		Directory.CreateDirectory(Path.GetDirectoryName(filePath));
		File.WriteAllText(filePath, data);
	}

	private IEnumerator UploadFile(string serverUrl, string filePath, string ID) //Send Multiple to one TextFile
	{
		// Copied before the first yield, so later writes to createObjectParam by another create
		// call do not change what this upload sends.
		VertObjectSettingsParameter uploadParam = createObjectParam;
		// Check if the file exists
		if (!File.Exists(filePath))
		{
			Debug.LogError("File not found: " + filePath);
			yield break;
		}

		// Read the file content
		byte[] fileData = File.ReadAllBytes(filePath);

		// Create the upload form
		WWWForm form = new WWWForm();
		form.AddBinaryData("file", fileData, "YourTextFile.txt", "text/plain");
		// Counted only after the file check, so an early exit leaves the counter unchanged.
		pendingUploads++;

		using (UnityWebRequest request = UnityWebRequest.Post(serverUrl, form))
		{
			// Send the request
			yield return request.SendWebRequest();
			if (request.result == UnityWebRequest.Result.Success)
			{
				Debug.Log("File uploaded successfully!");

				// The object is created elsewhere only after its texture file has reached the
				// server.
				SendCreateObjectCommand(uploadParam);
				uploadSucceeded = true;
			}
			else
			{
				Debug.LogError("File upload failed: " + request.error);
			}
		}

		pendingUploads--;
		// The temporary object is removed once no uploads are left and at least one has succeeded.
		// If every upload fails, it stays.
		if (pendingUploads == 0 && uploadSucceeded)
		{
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Encodes each material's texture, writes the tokens to one file under the streaming assets
	/// folder, and starts the upload of that file.
	/// </summary>
	public void ProcessAndUploadMaterials(string url, List<Material> materials, int quality, string ID)
	{
		string stringBase64Images = GetCompressedImagesStrings(materials, quality);

		string filePath = Path.Combine(Application.streamingAssetsPath, "compressed_images.txt");
		SaveToTextFile(stringBase64Images, filePath);
		StartCoroutine(UploadFile(url, filePath, ID));
	}

	public IEnumerator DownloadVertTextureFile(Action<List<string>> onSuccess)
    {
        UnityWebRequest request = UnityWebRequest.Get(URILibrary.GetVertTexture(parameter.VertID));
        yield return request.SendWebRequest();

        if (request.result == UnityWebRequest.Result.Success)
        {
            List<string> dataList = new List<string>();
            // Backslashes and double quotes are removed, and the text is split on spaces into the
            // tokens written by GetCompressedImagesStrings.
            string[] items = request.downloadHandler.text.Replace("\\", "").Replace("\"", "").Split(new[] { " " }, StringSplitOptions.None);
            
            foreach (string item in items)
            {
                if (item.Trim() == "NoTexture")
                {
                    dataList.Add("NoTexture");
                }
                else
                {
                    // Any token may also be split on commas, and empty pieces are dropped. Base64
                    // contains no commas, so a single encoded image stays whole.
                    string[] subItems = item.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string subItem in subItems)
                    {
                        dataList.Add(subItem.Trim());
                    }
                }
            }

            onSuccess.Invoke(dataList);

            // Runs after the new materials are in place, so the fill color lands on the new first
            // material.
            SetShaderAndColor();
        }
        else
        {
            Debug.LogError("Vert texture download failed: " + request.error);
        }
    }

	private void ApplyDownloadedTextures(List<string> dataList)
	{
		List<Material> materials = new List<Material>();
		// Entry i is paired with parameter.Colors[i], so the order of the downloaded entries has
		// to match the stored colors.
		for (int i = 0; i < dataList.Count; i++)
		{
			string data = dataList[i];
			if (data == "NoTexture")
			{
                // A material with no texture keeps only its stored color, with highlights and
                // reflections turned off as in the textured branch.
                Material newMaterial = new Material(Shader.Find("Standard"));

                if (ColorUtility.TryParseHtmlString(parameter.Colors[i], out Color color))
                {
                    newMaterial.SetColor("_Color", color);
                }

                //disabling all of the reflections, highlights, and shininessness
                newMaterial.EnableKeyword("_SPECULARHIGHLIGHTS_OFF");
                newMaterial.SetFloat("_SpecularHighlights", 0f);
                newMaterial.EnableKeyword("_GLOSSYREFLECTIONS_OFF");
                newMaterial.SetFloat("_GlossyReflections", 0f);
                newMaterial.SetFloat("_Glossiness", 0f);

                materials.Add(newMaterial);

			}
			else
			{
				try
				{
					byte[] compressedImage = Convert.FromBase64String(data);
					// The 2x2 size is only a placeholder, since LoadImage resizes the texture to
					// the decoded JPEG.
					Texture2D texture = new Texture2D(2, 2);
					texture.LoadImage(compressedImage);

					Material newMaterial = new Material(Shader.Find("Standard"))
					{
						mainTexture = texture
					};

                    if (ColorUtility.TryParseHtmlString(parameter.Colors[i], out Color color))
                    {
                        newMaterial.SetColor("_Color", color);
                    }

                    //disabling all of the reflections, highlights, and shininessness
                    newMaterial.EnableKeyword("_SPECULARHIGHLIGHTS_OFF");
                    newMaterial.SetFloat("_SpecularHighlights", 0f);
                    newMaterial.EnableKeyword("_GLOSSYREFLECTIONS_OFF");
                    newMaterial.SetFloat("_GlossyReflections", 0f);
                    newMaterial.SetFloat("_Glossiness", 0f);

                    materials.Add(newMaterial);

				}
				catch (FormatException ex)
				{
					Debug.LogError("Invalid Base-64 string: " + data + " - " + ex.Message);
					// No material is added for an entry that fails to decode, so any later
					// materials move down one slot.
					continue; // Skip to the next data
				}
			}
		}

		Renderer renderer = GetComponent<Renderer>();
		if (renderer != null)
		{
			// The whole material array is replaced, one material per entry, in submesh order.
			renderer.materials = materials.ToArray();
			texturesLoaded = true;
			Debug.Log("Textures applied successfully!");
		}
		else
		{
			Debug.LogError("Renderer component is missing.");
		}

		// Close the download popup
		var downloadPopup = FindAnyObjectByType<DialogPopUp>();
		if (downloadPopup != null)
		{
			downloadPopup.Close();
		}
	}

	/// <summary>
	/// Returns a mesh made only from one submesh, with one vertex per index. For example, a submesh
	/// of 12 indices gives 12 vertices and triangles 0 to 11. An out-of-range index returns null.
	/// </summary>
	private Mesh GetSubmesh(Mesh aMesh, int aSubMeshIndex)
	{
		// Sanity checks...
		if (aSubMeshIndex < 0 || aSubMeshIndex >= aMesh.subMeshCount)
			return null;

		int[] tris = aMesh.GetTriangles(aSubMeshIndex);
		Vector3[] verts = aMesh.vertices;

		// Create an entirely new mesh
		Mesh mesh = new Mesh();

		// 16-bit indices cannot address 65536 or more vertices, so large submeshes switch to
		// 32-bit indices before the vertices are assigned.
		if (tris.Length >= 65536)
		{
			mesh.indexFormat = IndexFormat.UInt32;
		}

		mesh.vertices = tris.Select(t => verts[t]).ToArray(); // Assign new vertex positions to the mesh, keeping only the mapped subset

		mesh.triangles = Enumerable.Range(0, tris.Length).ToArray();// Create new indices for the submesh including all elements (all are used elsewhere)

		return mesh;
	}
	#endregion

	#region SubMesh Object
	private void CreateSubMeshVertObjectFromData(VertObjectSettingsParameter parameter)
	{
		// Create a new mesh
		meshFilter = gameObject.AddComponent<MeshFilter>();

		// The index format is chosen before vertices are assigned, because 16-bit indices can only
		// address vertices 0 to 65535.
		meshFilter.mesh = new Mesh()
		{
			indexFormat = parameter.VertPoints.Length >= 65536 ? IndexFormat.UInt32 : IndexFormat.UInt16
		};

		meshRenderer = gameObject.AddComponent<MeshRenderer>();


		meshFilter.mesh.vertices = parameter.VertPoints.Select(x => (Vector3)x).ToArray();
		meshFilter.mesh.triangles = parameter.VertTris;
		meshFilter.mesh.normals = parameter.VertNormals.Select(x => (Vector3)x).ToArray();
		meshFilter.mesh.uv = GetUVs(parameter.Uvs);

		if (parameter.SubMeshEndPoints.Length > 0) // The mesh has submeshes
		{
			List<SubMeshDescriptor> subMeshes = new();
			// Each start,end pair becomes one submesh over the index range [start, end). For
			// example, 0,36,36,72 gives submeshes (0,36) and (36,36).
			for (int i = 0; i < parameter.SubMeshEndPoints.Length / 2; i++)
			{
				subMeshes.Add(new SubMeshDescriptor(parameter.SubMeshEndPoints[2 * i], parameter.SubMeshEndPoints[2 * i + 1] - parameter.SubMeshEndPoints[2 * i], MeshTopology.Triangles));
			}

			meshFilter.mesh.subMeshCount = subMeshes.Count;
			meshFilter.mesh.SetSubMeshes(subMeshes);
		}

		meshFilter.mesh.RecalculateBounds();

		// One material per stored color; the renderer pairs material i with submesh i.
		meshRenderer.materials = GetMaterials(parameter.Colors);

        // Add mesh collider to allow object to be selected by clicking it at the 3d object level
        MeshCollider meshCollider = gameObject.AddComponent<MeshCollider>();
        meshCollider.sharedMesh = meshFilter.mesh;
        meshCollider.convex = true;
	}

	private Vector2[] GetUVs(float[] uvs)
	{
		List<Vector2> uvList = new();
		// Expects the flattened x,y pairs from GetCombinedSubMeshData, so the count should be
		// even.
		for (int i = 0; i < uvs.Length; i+=2)
		{
			uvList.Add(new Vector2(uvs[i], uvs[i+1]));
		}

		return uvList.ToArray();
	}
	
	private Material[] GetMaterials(string[] colors)
	{
		return colors.Select(colorString =>
		{
			Material material = new(Shader.Find("Standard"));
			ColorUtility.TryParseHtmlString(colorString, out Color color);
			material.SetColor("_Color", color);
			return material;
		}).ToArray();
	}
	#endregion

	#region Create Object
	public override void CreateJobsiteObject()
	{
		ShowCreateVertObjectDialog();
		var manager = IXTELIXSingleton<A1ABHEventController>.Instance;

		// Objects whose names contain "Terrain" and map objects are skipped; every MeshFilter
		// under each remaining selection is combined.
		List<MeshFilter> selectedObjects = manager.selectedObjects
			.Where(selectedObject => !selectedObject.name.Contains("Terrain") && selectedObject.GetComponent<MapObjectLogic>() == null)
			.SelectMany(selectedObject => selectedObject.GetComponentsInChildren<MeshFilter>())
			.ToList();

		if (selectedObjects.Count == 0)
			return;

		createObjectParam = GetCombinedSubMeshData(selectedObjects);

		// StartingSize is the combined bounding box in feet. SetTransformSettings later divides
		// the requested sizes by it.
		createObjectParam.StartingSize = GetMeshSize(createObjectParam).ToFeet();
		createObjectParam.VertID = Guid.NewGuid().ToString();
		if (materialsToSend != null)
		{
			// Textures are JPEG-encoded at quality 75 and uploaded under the new VertID. Clearing
			// the list afterwards stops a later call from sending them again.
			ProcessAndUploadMaterials(URILibrary.VertTexture(createObjectParam.VertID), materialsToSend, 75, createObjectParam.VertID);
			materialsToSend = null;
		}
	}

	public void CreateJobsiteObject(GameObject drawnGameObject, bool addMapTexture = false)
	{
		if (addMapTexture)
		{
			// Done before combining, so the roof UVs and roof texture changed here become part of
			// the combined data.
			CopyMapTextureToBuildingRoof(drawnGameObject);
		}

		List<MeshFilter> selectedObjects = new() { drawnGameObject.GetComponentInChildren<MeshFilter>() };

		CreateJobsiteObject(selectedObjects);
	}

	public void CreateJobsiteObject(List<OnlineMapsBuildingBuiltIn> buildingObjects)
	{
		// Each building becomes its own object and upload, and the original building is then
		// hidden.
		foreach (var buildingObject in buildingObjects)
		{
			List<MeshFilter> buildingObjectInList = new() { buildingObject.GetComponent<MeshFilter>() };
			CreateJobsiteObject(buildingObjectInList);
			buildingObject.gameObject.SetActive(false);
		}
	}

	private void CreateJobsiteObject(List<MeshFilter> selectedObjects)
	{
		ShowCreateVertObjectDialog();

		createObjectParam = GetCombinedSubMeshData(selectedObjects);

		createObjectParam.StartingSize = GetMeshSize(createObjectParam).ToFeet();
		createObjectParam.VertID = Guid.NewGuid().ToString();
		if (materialsToSend != null)
		{
			ProcessAndUploadMaterials(URILibrary.VertTexture(createObjectParam.VertID), materialsToSend, 75, createObjectParam.VertID);
			materialsToSend = null;
		}
	}

	// Gathers texture from 2d map and adds it to the object mesh UV and Texture
	private void CopyMapTextureToBuildingRoof(GameObject building, int size = 512)
	{
		// Check that the map is available
		if (OnlineMaps.instance == null || OnlineMapsTileSetControl.instance == null)
		{
			Debug.LogError("OnlineMaps or OnlineMapsTileSetControl is null - can't take screenshot.");
			return;
		}
		
		// The map is turned to a fixed heading and moved to layer 13 for the capture. Afterwards
		// its rotation is restored, but its layer is set to 18.
		var mapObject = FindFirstObjectByType<MapObjectLogic>().gameObject;

		var tempMapRotation = mapObject.transform.rotation;
		mapObject.transform.rotation = Quaternion.Euler(0, -180, 0);
		SetLayerRecursively(mapObject, 13);

		var screenshotCameraObject = new GameObject("MapScreenshotCamera");
		var screenshotCamera = screenshotCameraObject.AddComponent<Camera>();
		screenshotCamera.orthographic = true;
		screenshotCamera.transform.eulerAngles = new Vector3(90, 0, 0); // Looking down

		var meshRenderer = building.GetComponent<MeshRenderer>();
		Vector3 buildingSize = meshRenderer.bounds.size;
		// Half of the largest bounds extent. It is both the orthographic half-height and the
		// distance the roof UVs are mapped over.
		float size2 = Mathf.Max(buildingSize.x, buildingSize.y, buildingSize.z) / 2; // This is also the max distance from the center that gets captured

		screenshotCamera.transform.position = new Vector3(building.transform.position.x, 10, building.transform.position.z);
		screenshotCamera.orthographicSize = size2;
		screenshotCamera.cullingMask = LayerMask.GetMask("Terrain");

		MeshFilter meshFilter = building.GetComponent<MeshFilter>();
		Vector2[] uvs = meshFilter.mesh.uv;
		for (int i = 0; i < meshFilter.mesh.normals.Length; i++)
		{
			// A dot product above 0.9 means the normal is within about 26 degrees of straight up;
			// only those vertices get new UVs.
			if (Vector3.Dot(meshFilter.mesh.normals[i], Vector3.up) > 0.9) // Check if the normal is mostly pointing up (to detect the roof)
			{
				Vector2 UVs = new Vector2(meshFilter.mesh.vertices[i].x, meshFilter.mesh.vertices[i].z);
				Vector2 mapCameraOffset = new Vector2(size2, size2);
				// Maps a local X or Z in [-size2, size2] to [0, 1]. With size2 = 10, x = -10 gives
				// 0, x = 0 gives 0.5 and x = 10 gives 1.
				uvs[i] = (UVs + mapCameraOffset) / (size2 * 2); //convert UVs to be within 0-1
			}
		}

		meshFilter.mesh.uv = uvs;

		RenderTexture screenshotTexture = new RenderTexture(size, size, 24);
		screenshotTexture.Create();

		screenshotCamera.targetTexture = screenshotTexture;
		screenshotCamera.Render();

		Texture2D screenshot = new Texture2D(size, size, TextureFormat.RGB24, false);
		RenderTexture.active = screenshotTexture;
		screenshot.ReadPixels(new Rect(0, 0, size, size), 0, 0);

		Color[] pixels = screenshot.GetPixels();
		// Reversing the flat pixel array flips the image both horizontally and vertically, which
		// turns it by 180 degrees.
		pixels = pixels.Reverse().ToArray();

		screenshot.SetPixels(pixels);
		screenshot.Apply();

		// Apply the captured texture to the building's roof
		var material = building.GetComponent<MeshRenderer>().materials[1];
		material.SetTexture("_MainTex", screenshot);
		material.color = Color.white;

		building.GetComponent<MeshRenderer>().materials[0].color = Color.grey;

		// Reset the original rotation
		mapObject.transform.rotation = tempMapRotation;

		// Clean up
		Destroy(screenshotCamera);
		SetLayerRecursively(mapObject, 18);
	}

	private void SetLayerRecursively(GameObject obj, int newLayer)
	{
		// Sets the layer on this object first, then on every descendant, depth first.
		obj.layer = newLayer;

		foreach (Transform child in obj.transform)
		{
			SetLayerRecursively(child.gameObject, newLayer);
		}
	}
	private void ShowCreateVertObjectDialog()
	{
		DialogPopUp.CreateNew("Please wait while we create the new object.", "Creating New Jobsite Object").HideDoNotShow();
	}

	private static void SendCreateObjectCommand(VertObjectSettingsParameter parameter)
	{
		// Shape 15 with Length, Depth and Width set to the starting size, so the new object starts
		// at a scale of 1. Arrays are serialized with LitJson, while TextureFile is inserted as it
		// stands.
		WebCallsUtil.ExternalCall("CreateJobsiteObject",
			"{" + WebCallsUtil.CreateParamNoBrackets("Shape", 15) + "," +
			WebCallsUtil.CreateParamNoBrackets("X", parameter.X) + "," +
			WebCallsUtil.CreateParamNoBrackets("Y", parameter.Y) + "," +
			WebCallsUtil.CreateParamNoBrackets("Z", parameter.Z) + "," +
			WebCallsUtil.CreateParamNoBrackets("Length", parameter.StartingSize.X) + "," +
			WebCallsUtil.CreateParamNoBrackets("Depth", parameter.StartingSize.Y) + "," +
			WebCallsUtil.CreateParamNoBrackets("Width", parameter.StartingSize.Z) + "," +
			WebCallsUtil.CreateParamNoBrackets("VertID", parameter.VertID) + "," +
			WebCallsUtil.CreateParamNoBracketsNonString("StartingSize", JsonMapper.ToJson(parameter.StartingSize)) + "," +
			WebCallsUtil.CreateParamNoBracketsNonString("VertPoints", JsonMapper.ToJson(parameter.VertPoints)) + "," +
			WebCallsUtil.CreateParamNoBracketsNonString("VertTris", JsonMapper.ToJson(parameter.VertTris)) + "," +
			WebCallsUtil.CreateParamNoBracketsNonString("VertNormals", JsonMapper.ToJson(parameter.VertNormals)) + "," +
			WebCallsUtil.CreateParamNoBracketsNonString("Uvs", JsonMapper.ToJson(parameter.Uvs)) + "," +
			WebCallsUtil.CreateParamNoBracketsNonString("Colors", JsonMapper.ToJson(parameter.Colors)) + "," +
			WebCallsUtil.CreateParamNoBracketsNonString("Textures", parameter.TextureFile) + "," +
			WebCallsUtil.CreateParamNoBracketsNonString("SubMeshEndPoints", JsonMapper.ToJson(parameter.SubMeshEndPoints)) + "}");
	}

	/// <summary>
	/// Size of the axis-aligned box around the combined points, in the same units as the points. An
	/// empty point array makes Min throw.
	/// </summary>
	private Vector3 GetMeshSize(VertObjectSettingsParameter parameter)
	{
		float minX = parameter.VertPoints.Min(vert => vert.X);
		float maxX = parameter.VertPoints.Max(vert => vert.X);
		float minY = parameter.VertPoints.Min(vert => vert.Y);
		float maxY = parameter.VertPoints.Max(vert => vert.Y);
		float minZ = parameter.VertPoints.Min(vert => vert.Z);
		float maxZ = parameter.VertPoints.Max(vert => vert.Z);

		return new Vector3(maxX - minX, maxY - minY, maxZ - minZ);
	}

	#endregion

	#region Overides
	public override void RefreshEditorList()
	{
		base.RefreshEditorList();
		// These editors are appended to the ones the base class lists. The first rotation entry
		// depends on whether the object is currently tilted about Z.
		MyVisibleEditors.AddRange(new[]
		{
			EditObjectPanelEditors.DescriptionContainer,
			EditObjectPanelEditors.PositionContainer,
			EditObjectPanelEditors.DimensionsContainer,
			EditObjectPanelEditors.m_ObjectCenterX,
			transform.localEulerAngles.z != 0 ? EditObjectPanelEditors.m_ObjectRotation : EditObjectPanelEditors.m_ObjectAngle,
			EditObjectPanelEditors.m_ObjectCenterZ,
			EditObjectPanelEditors.m_ObjectRotation,
			EditObjectPanelEditors.m_ObjectAngle,
			EditObjectPanelEditors.CustomizationsContainer,
			EditObjectPanelEditors.m_ObjectColor,
			EditObjectPanelEditors.m_ObjectWidth,
			EditObjectPanelEditors.m_ObjectHeight,
			EditObjectPanelEditors.m_ObjectLength,
			EditObjectPanelEditors.m_ShowX,
			EditObjectPanelEditors.m_ShowY,
			EditObjectPanelEditors.m_ShowZ,
		});
	}

	public override Vector3 GetLHW()
	{
		// Measured from the object as it currently is in the scene, then converted to feet.
		return Utilities.GetObjectLHW(gameObject, false).ToFeet();
	}
	public override float Bottom()
	{
		return CenterY();
	}
	public override void SendObjectBottom(float objectBottom, float objectHeight, float objectDiameter)
	{
		// Only the bottom is used, written as the object's Y; the height and diameter are ignored.
		EditObject("Y", objectBottom);
	}
	#endregion
}
