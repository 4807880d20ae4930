public sealed partial class RTSLTypeModel : ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Runs once, before the first use of RTSLTypeModel, and the runtime lets only one thread run
    /// it. It builds a lookup from a CLR type to an integer. If any statement here throws, for
    /// example a duplicate Add, the type fails to initialise. Every later touch of RTSLTypeModel
    /// then throws TypeInitializationException instead of working with a partly filled table.
    /// </summary>
    static RTSLTypeModel()
    {
        // The capacity of 388 is exactly the number of Add calls that follow, so the table never
        // has to resize while it is filled. Adding a type without raising this number still works
        // but causes a rehash. The table is created here, before any Add, because every Add below
        // writes into it.
        knownTypes = new System.Collections.Generic.Dictionary<System.Type, int>(388);
        // Dictionary.Add throws ArgumentException when a key is already present, so each Type may
        // appear only once in the whole list. Values, however, may repeat. AssetItem gets 186, the
        // same number ProjectItem receives in the consecutive block further down, so a lookup for
        // either type returns 186.
        knownTypes.Add(typeof(Battlehub.RTSL.Interface.AssetItem), 186);
        // This run of 70 entries pairs closed generics over long with the single value 200. That
        // is the same number PersistentObject<long> receives in the consecutive block below. For
        // example, looking up typeof(PersistentMesh<long>) returns 200, exactly as a lookup for
        // PersistentObject<long> would. If that block entry is renumbered, every entry in this run
        // has to change with it to stay equal.
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentGameObject<long>), 200);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentMaterial<long>), 200);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentComponent<long>), 200);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentMesh<long>), 200);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentTexture<long>), 200);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentFlare<long>), 200);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentPhysicMaterial<long>), 200);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentSprite<long>), 200);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentAvatar<long>), 200);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentRuntimeAnimatorController<long>), 200);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentFont<long>), 200);
        // The keys come from several namespaces, not just UnityEngine. Only the Type object
        // matters for lookup, so namespace and position in this list have no effect.
        // PersistentRuntimePrefab<long> and PersistentRuntimePrefab<System.Guid> are distinct
        // keys, because each closed generic is its own Type.
        knownTypes.Add(typeof(Battlehub.RTSL.Battlehub.SL2.PersistentRuntimePrefab<long>), 200);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentTerrainData<long>), 200);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentTerrainLayer<long>), 200);
        knownTypes.Add(typeof(Battlehub.RTEditor.Battlehub.SL2.PersistentRuntimeAnimationClip<long>), 200);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentAudioClip<long>), 200);
        knownTypes.Add(typeof(UnityEngine.Audio.Battlehub.SL2.PersistentAudioMixer<long>), 200);
        knownTypes.Add(typeof(UnityEngine.Audio.Battlehub.SL2.PersistentAudioMixerGroup<long>), 200);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentRenderer<long>), 200);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentMeshRenderer<long>), 200);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentSkinnedMeshRenderer<long>), 200);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemRenderer<long>), 200);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentSpriteRenderer<long>), 200);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentLineRenderer<long>), 200);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentMeshFilter<long>), 200);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentRigidbody<long>), 200);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentBoxCollider<long>), 200);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentCollider<long>), 200);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentSphereCollider<long>), 200);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentCapsuleCollider<long>), 200);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentMeshCollider<long>), 200);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentCamera<long>), 200);
        // Lookup uses Type equality, so a type listed here matches only itself. If a lookup is
        // made with the runtime type of an object that is not listed, the dictionary has no entry
        // for it, even when it is related to one of these types.
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentBehaviour<long>), 200);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentAudioSource<long>), 200);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentLight<long>), 200);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentAnimator<long>), 200);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentAudioListener<long>), 200);
        knownTypes.Add(typeof(UnityEngine.EventSystems.Battlehub.SL2.PersistentBaseInputModule<long>), 200);
        knownTypes.Add(typeof(UnityEngine.EventSystems.Battlehub.SL2.PersistentUIBehaviour<long>), 200);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentMonoBehaviour<long>), 200);
        knownTypes.Add(typeof(UnityEngine.EventSystems.Battlehub.SL2.PersistentPointerInputModule<long>), 200);
        knownTypes.Add(typeof(UnityEngine.UI.Battlehub.SL2.PersistentBaseMeshEffect<long>), 200);
        knownTypes.Add(typeof(UnityEngine.UI.Battlehub.SL2.PersistentShadow<long>), 200);
        knownTypes.Add(typeof(UnityEngine.EventSystems.Battlehub.SL2.PersistentBaseRaycaster<long>), 200);
        knownTypes.Add(typeof(UnityEngine.UI.Battlehub.SL2.PersistentGraphicRaycaster<long>), 200);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentCanvas<long>), 200);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentSkybox<long>), 200);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentTerrain<long>), 200);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemForceField<long>), 200);
        knownTypes.Add(typeof(UnityEngine.UI.Battlehub.SL2.PersistentButton<long>), 200);
        knownTypes.Add(typeof(UnityEngine.UI.Battlehub.SL2.PersistentSelectable<long>), 200);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentTerrainCollider<long>), 200);
        // Insertion order within this run does not affect lookup results. Adding a new long-keyed
        // type here means choosing its value and, for the table to stay full-sized, raising the
        // capacity passed to the constructor by one.
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentTransform<long>), 200);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystem<long>), 200);
        knownTypes.Add(typeof(UnityEngine.EventSystems.Battlehub.SL2.PersistentEventSystem<long>), 200);
        knownTypes.Add(typeof(UnityEngine.UI.Battlehub.SL2.PersistentGraphic<long>), 200);
        knownTypes.Add(typeof(UnityEngine.UI.Battlehub.SL2.PersistentMaskableGraphic<long>), 200);
        knownTypes.Add(typeof(UnityEngine.UI.Battlehub.SL2.PersistentImage<long>), 200);
        knownTypes.Add(typeof(UnityEngine.UI.Battlehub.SL2.PersistentText<long>), 200);
        knownTypes.Add(typeof(Battlehub.RTCommon.Battlehub.SL2.PersistentExposeToEditor<long>), 200);
        knownTypes.Add(typeof(Battlehub.RTEditor.Battlehub.SL2.PersistentGameViewCamera<long>), 200);
        knownTypes.Add(typeof(Battlehub.RTEditor.Battlehub.SL2.PersistentRuntimeAnimation<long>), 200);
        knownTypes.Add(typeof(UnityEngine.UI.Battlehub.SL2.PersistentOutline<long>), 200);
        knownTypes.Add(typeof(UnityEngine.EventSystems.Battlehub.SL2.PersistentStandaloneInputModule<long>), 200);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentRectTransform<long>), 200);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentRenderTexture<long>), 200);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentTexture2D<long>), 200);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentTexture3D<long>), 200);
        knownTypes.Add(typeof(Battlehub.RTSL.Battlehub.SL2.PersistentRuntimeScene<long>), 200);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentRuntimeSerializableObject<long>), 200);
        // These four event types map to 221, the value PersistentUnityEventBase<long> receives in
        // the consecutive block. They do not share 200 with the run above, so lookups split the
        // long-keyed types into two groups: 200 for the larger run and 221 for these events.
        knownTypes.Add(typeof(UnityEngine.UI.Battlehub.SL2.PersistentButtonNestedButtonClickedEvent<long>), 221);
        knownTypes.Add(typeof(UnityEngine.Events.Battlehub.SL2.PersistentUnityEvent<long>), 221);
        knownTypes.Add(typeof(UnityEngine.UI.Battlehub.SL2.PersistentMaskableGraphicNestedCullStateChangedEvent<long>), 221);
        knownTypes.Add(typeof(Battlehub.RTCommon.Battlehub.SL2.PersistentExposeToEditorUnityEvent<long>), 221);
        // This run repeats the 70 long-keyed types above in the same order, now closed over
        // System.Guid. All of them map to 312, the value PersistentObject<System.Guid> receives
        // later. For example, typeof(PersistentGameObject<System.Guid>) gives 312, while
        // typeof(PersistentGameObject<long>) gives 200, so the generic argument alone selects the
        // group.
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentGameObject<System.Guid>), 312);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentMaterial<System.Guid>), 312);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentComponent<System.Guid>), 312);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentMesh<System.Guid>), 312);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentTexture<System.Guid>), 312);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentFlare<System.Guid>), 312);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentPhysicMaterial<System.Guid>), 312);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentSprite<System.Guid>), 312);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentAvatar<System.Guid>), 312);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentRuntimeAnimatorController<System.Guid>), 312);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentFont<System.Guid>), 312);
        knownTypes.Add(typeof(Battlehub.RTSL.Battlehub.SL2.PersistentRuntimePrefab<System.Guid>), 312);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentTerrainData<System.Guid>), 312);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentTerrainLayer<System.Guid>), 312);
        knownTypes.Add(typeof(Battlehub.RTEditor.Battlehub.SL2.PersistentRuntimeAnimationClip<System.Guid>), 312);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentAudioClip<System.Guid>), 312);
        knownTypes.Add(typeof(UnityEngine.Audio.Battlehub.SL2.PersistentAudioMixer<System.Guid>), 312);
        knownTypes.Add(typeof(UnityEngine.Audio.Battlehub.SL2.PersistentAudioMixerGroup<System.Guid>), 312);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentRenderer<System.Guid>), 312);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentMeshRenderer<System.Guid>), 312);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentSkinnedMeshRenderer<System.Guid>), 312);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemRenderer<System.Guid>), 312);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentSpriteRenderer<System.Guid>), 312);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentLineRenderer<System.Guid>), 312);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentMeshFilter<System.Guid>), 312);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentRigidbody<System.Guid>), 312);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentBoxCollider<System.Guid>), 312);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentCollider<System.Guid>), 312);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentSphereCollider<System.Guid>), 312);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentCapsuleCollider<System.Guid>), 312);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentMeshCollider<System.Guid>), 312);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentCamera<System.Guid>), 312);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentBehaviour<System.Guid>), 312);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentAudioSource<System.Guid>), 312);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentLight<System.Guid>), 312);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentAnimator<System.Guid>), 312);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentAudioListener<System.Guid>), 312);
        knownTypes.Add(typeof(UnityEngine.EventSystems.Battlehub.SL2.PersistentBaseInputModule<System.Guid>), 312);
        // The same order as the long run is kept here, which makes it easy to check that each
        // long-keyed type has a Guid twin. A type added to one run without the other yields a
        // lookup hit for one identifier type only.
        knownTypes.Add(typeof(UnityEngine.EventSystems.Battlehub.SL2.PersistentUIBehaviour<System.Guid>), 312);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentMonoBehaviour<System.Guid>), 312);
        knownTypes.Add(typeof(UnityEngine.EventSystems.Battlehub.SL2.PersistentPointerInputModule<System.Guid>), 312);
        knownTypes.Add(typeof(UnityEngine.UI.Battlehub.SL2.PersistentBaseMeshEffect<System.Guid>), 312);
        knownTypes.Add(typeof(UnityEngine.UI.Battlehub.SL2.PersistentShadow<System.Guid>), 312);
        knownTypes.Add(typeof(UnityEngine.EventSystems.Battlehub.SL2.PersistentBaseRaycaster<System.Guid>), 312);
        knownTypes.Add(typeof(UnityEngine.UI.Battlehub.SL2.PersistentGraphicRaycaster<System.Guid>), 312);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentCanvas<System.Guid>), 312);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentSkybox<System.Guid>), 312);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentTerrain<System.Guid>), 312);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemForceField<System.Guid>), 312);
        knownTypes.Add(typeof(UnityEngine.UI.Battlehub.SL2.PersistentButton<System.Guid>), 312);
        knownTypes.Add(typeof(UnityEngine.UI.Battlehub.SL2.PersistentSelectable<System.Guid>), 312);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentTerrainCollider<System.Guid>), 312);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentTransform<System.Guid>), 312);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystem<System.Guid>), 312);
        knownTypes.Add(typeof(UnityEngine.EventSystems.Battlehub.SL2.PersistentEventSystem<System.Guid>), 312);
        knownTypes.Add(typeof(UnityEngine.UI.Battlehub.SL2.PersistentGraphic<System.Guid>), 312);
        knownTypes.Add(typeof(UnityEngine.UI.Battlehub.SL2.PersistentMaskableGraphic<System.Guid>), 312);
        knownTypes.Add(typeof(UnityEngine.UI.Battlehub.SL2.PersistentImage<System.Guid>), 312);
        // Every entry in this Guid run still maps to 312. A new Guid-keyed type added here needs a
        // different Type key from every existing entry, or Add throws during type initialisation.
        knownTypes.Add(typeof(UnityEngine.UI.Battlehub.SL2.PersistentText<System.Guid>), 312);
        knownTypes.Add(typeof(Battlehub.RTCommon.Battlehub.SL2.PersistentExposeToEditor<System.Guid>), 312);
        knownTypes.Add(typeof(Battlehub.RTEditor.Battlehub.SL2.PersistentGameViewCamera<System.Guid>), 312);
        knownTypes.Add(typeof(Battlehub.RTEditor.Battlehub.SL2.PersistentRuntimeAnimation<System.Guid>), 312);
        knownTypes.Add(typeof(UnityEngine.UI.Battlehub.SL2.PersistentOutline<System.Guid>), 312);
        knownTypes.Add(typeof(UnityEngine.EventSystems.Battlehub.SL2.PersistentStandaloneInputModule<System.Guid>), 312);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentRectTransform<System.Guid>), 312);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentRenderTexture<System.Guid>), 312);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentTexture2D<System.Guid>), 312);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentTexture3D<System.Guid>), 312);
        knownTypes.Add(typeof(Battlehub.RTSL.Battlehub.SL2.PersistentRuntimeScene<System.Guid>), 312);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentRuntimeSerializableObject<System.Guid>), 312);
        // These Guid event types mirror the four long event types and map to 323. That is the
        // value PersistentUnityEventBase<System.Guid> receives later, just as the long versions
        // share 221 with PersistentUnityEventBase<long>.
        knownTypes.Add(typeof(UnityEngine.UI.Battlehub.SL2.PersistentButtonNestedButtonClickedEvent<System.Guid>), 323);
        knownTypes.Add(typeof(UnityEngine.Events.Battlehub.SL2.PersistentUnityEvent<System.Guid>), 323);
        knownTypes.Add(typeof(UnityEngine.UI.Battlehub.SL2.PersistentMaskableGraphicNestedCullStateChangedEvent<System.Guid>), 323);
        knownTypes.Add(typeof(Battlehub.RTCommon.Battlehub.SL2.PersistentExposeToEditorUnityEvent<System.Guid>), 323);
        // This block holds 36 closed PrimitiveContract generics, all mapped to 369, the value the
        // non-generic PrimitiveContract receives near the end. Each of 18 element types appears
        // twice, as an array and as a scalar. For example, PrimitiveContract<int[]> and
        // PrimitiveContract<int> are separate keys that both return 369.
        knownTypes.Add(typeof(Battlehub.RTSL.PrimitiveContract<bool[]>), 369);
        knownTypes.Add(typeof(Battlehub.RTSL.PrimitiveContract<bool>), 369);
        knownTypes.Add(typeof(Battlehub.RTSL.PrimitiveContract<char[]>), 369);
        knownTypes.Add(typeof(Battlehub.RTSL.PrimitiveContract<char>), 369);
        knownTypes.Add(typeof(Battlehub.RTSL.PrimitiveContract<byte[]>), 369);
        knownTypes.Add(typeof(Battlehub.RTSL.PrimitiveContract<byte>), 369);
        knownTypes.Add(typeof(Battlehub.RTSL.PrimitiveContract<short[]>), 369);
        knownTypes.Add(typeof(Battlehub.RTSL.PrimitiveContract<short>), 369);
        knownTypes.Add(typeof(Battlehub.RTSL.PrimitiveContract<int[]>), 369);
        knownTypes.Add(typeof(Battlehub.RTSL.PrimitiveContract<int>), 369);
        knownTypes.Add(typeof(Battlehub.RTSL.PrimitiveContract<long[]>), 369);
        knownTypes.Add(typeof(Battlehub.RTSL.PrimitiveContract<long>), 369);
        knownTypes.Add(typeof(Battlehub.RTSL.PrimitiveContract<ushort[]>), 369);
        knownTypes.Add(typeof(Battlehub.RTSL.PrimitiveContract<ushort>), 369);
        knownTypes.Add(typeof(Battlehub.RTSL.PrimitiveContract<uint[]>), 369);
        knownTypes.Add(typeof(Battlehub.RTSL.PrimitiveContract<uint>), 369);
        knownTypes.Add(typeof(Battlehub.RTSL.PrimitiveContract<ulong[]>), 369);
        knownTypes.Add(typeof(Battlehub.RTSL.PrimitiveContract<ulong>), 369);
        // The string and string[] entries follow the same scalar-and-array pattern as the value
        // types. Lookup distinguishes them only by Type, not by whether the element type is a
        // reference or value type.
        knownTypes.Add(typeof(Battlehub.RTSL.PrimitiveContract<string[]>), 369);
        knownTypes.Add(typeof(Battlehub.RTSL.PrimitiveContract<string>), 369);
        knownTypes.Add(typeof(Battlehub.RTSL.PrimitiveContract<float[]>), 369);
        knownTypes.Add(typeof(Battlehub.RTSL.PrimitiveContract<float>), 369);
        knownTypes.Add(typeof(Battlehub.RTSL.PrimitiveContract<double[]>), 369);
        knownTypes.Add(typeof(Battlehub.RTSL.PrimitiveContract<double>), 369);
        knownTypes.Add(typeof(Battlehub.RTSL.PrimitiveContract<decimal[]>), 369);
        knownTypes.Add(typeof(Battlehub.RTSL.PrimitiveContract<decimal>), 369);
        // Here the generic argument is itself a closed generic, such as PersistentColor<long>. The
        // resulting PrimitiveContract<PersistentColor<long>> is a different Type from
        // PrimitiveContract<PersistentColor<System.Guid>>, so both identifier variants need their
        // own entry, and both still return 369.
        knownTypes.Add(typeof(Battlehub.RTSL.PrimitiveContract<UnityEngine.Battlehub.SL2.PersistentColor<long>[]>), 369);
        knownTypes.Add(typeof(Battlehub.RTSL.PrimitiveContract<UnityEngine.Battlehub.SL2.PersistentColor<long>>), 369);
        knownTypes.Add(typeof(Battlehub.RTSL.PrimitiveContract<UnityEngine.Battlehub.SL2.PersistentVector4<long>[]>), 369);
        knownTypes.Add(typeof(Battlehub.RTSL.PrimitiveContract<UnityEngine.Battlehub.SL2.PersistentVector4<long>>), 369);
        // System.Guid and Guid[] are registered as contract arguments in the same way as the
        // primitive numeric types. They sit between the long-keyed and Guid-keyed color and vector
        // contracts, mirroring the element order used by the List entries at the end.
        knownTypes.Add(typeof(Battlehub.RTSL.PrimitiveContract<System.Guid[]>), 369);
        knownTypes.Add(typeof(Battlehub.RTSL.PrimitiveContract<System.Guid>), 369);
        knownTypes.Add(typeof(Battlehub.RTSL.PrimitiveContract<UnityEngine.Battlehub.SL2.PersistentColor<System.Guid>[]>), 369);
        knownTypes.Add(typeof(Battlehub.RTSL.PrimitiveContract<UnityEngine.Battlehub.SL2.PersistentColor<System.Guid>>), 369);
        knownTypes.Add(typeof(Battlehub.RTSL.PrimitiveContract<UnityEngine.Battlehub.SL2.PersistentVector4<System.Guid>[]>), 369);
        knownTypes.Add(typeof(Battlehub.RTSL.PrimitiveContract<UnityEngine.Battlehub.SL2.PersistentVector4<System.Guid>>), 369);
        // From here to the end, each value is one greater than the previous, running from 185 to
        // 387 across 203 entries. Every repeated value above points into this block. For example,
        // 200 is the value of PersistentObject<long>, 221 of PersistentUnityEventBase<long>, 312
        // of PersistentObject<System.Guid>, 323 of PersistentUnityEventBase<System.Guid> and 369
        // of PrimitiveContract. Inserting an entry in the middle shifts every later number unless
        // the values are rewritten by hand.
        knownTypes.Add(typeof(Battlehub.RTSL.IntArray), 185);
        // ProjectItem holds 186, the value also given to AssetItem at the top. Of those two keys,
        // only this one belongs to the consecutive sequence; the earlier one reuses its number.
        knownTypes.Add(typeof(Battlehub.RTSL.Interface.ProjectItem), 186);
        knownTypes.Add(typeof(Battlehub.RTSL.Interface.AssetBundleItemInfo), 187);
        knownTypes.Add(typeof(Battlehub.RTSL.Interface.AssetBundleInfo), 188);
        knownTypes.Add(typeof(Battlehub.RTSL.Interface.ProjectInfo), 189);
        knownTypes.Add(typeof(Battlehub.RTSL.Interface.PrefabPart), 190);
        knownTypes.Add(typeof(Battlehub.RTSL.Interface.Preview), 191);
        // Long and Guid variants are interleaved here rather than grouped.
        // PersistentDescriptor<long> gets 192 and PersistentDescriptor<System.Guid> gets 197,
        // while the two PersistentBlendShapeFrame variants sit side by side at 195 and 196.
        knownTypes.Add(typeof(Battlehub.RTSL.PersistentDescriptor<long>), 192);
        knownTypes.Add(typeof(UnityEngine.Events.Battlehub.SL2.PersistentPersistentCall<long>), 193);
        knownTypes.Add(typeof(UnityEngine.Events.Battlehub.SL2.PersistentArgumentCache<long>), 194);
        knownTypes.Add(typeof(Battlehub.RTSL.Battlehub.SL2.PersistentBlendShapeFrame<long>), 195);
        knownTypes.Add(typeof(Battlehub.RTSL.Battlehub.SL2.PersistentBlendShapeFrame<System.Guid>), 196);
        knownTypes.Add(typeof(Battlehub.RTSL.PersistentDescriptor<System.Guid>), 197);
        knownTypes.Add(typeof(UnityEngine.Events.Battlehub.SL2.PersistentPersistentCall<System.Guid>), 198);
        knownTypes.Add(typeof(UnityEngine.Events.Battlehub.SL2.PersistentArgumentCache<System.Guid>), 199);
        // PersistentObject<long> takes 200, the number shared by the 70 long-keyed types at the
        // top. Its own entry is what makes 200 part of the consecutive run, so changing this value
        // without updating those 70 entries would leave them pointing at a number no entry in the
        // run owns.
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentObject<long>), 200);
        // From here the long-keyed wrappers come in pairs with the plain Unity type they are named
        // after: the wrapper gets n and the Unity type gets n plus one. For example,
        // PersistentVector2<long> is 201 and UnityEngine.Vector2 is 202, and
        // PersistentVector3<long> is 203 and UnityEngine.Vector3 is 204.
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentVector2<long>), 201);
        knownTypes.Add(typeof(UnityEngine.Vector2), 202);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentVector3<long>), 203);
        knownTypes.Add(typeof(UnityEngine.Vector3), 204);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentVector4<long>), 205);
        knownTypes.Add(typeof(UnityEngine.Vector4), 206);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentColor<long>), 207);
        knownTypes.Add(typeof(UnityEngine.Color), 208);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentColor32<long>), 209);
        knownTypes.Add(typeof(UnityEngine.Color32), 210);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentMatrix4x4<long>), 211);
        knownTypes.Add(typeof(UnityEngine.Matrix4x4), 212);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentAnimationCurve<long>), 213);
        // AnimationCurve follows the same wrapper-then-plain pairing, 213 and 214. Reference types
        // from UnityEngine are registered alongside structs, and lookup treats them the same way.
        knownTypes.Add(typeof(UnityEngine.AnimationCurve), 214);
        knownTypes.Add(typeof(UnityEngine.UI.Battlehub.SL2.PersistentAnimationTriggers<long>), 215);
        knownTypes.Add(typeof(UnityEngine.UI.AnimationTriggers), 216);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentBoneWeight<long>), 217);
        knownTypes.Add(typeof(UnityEngine.BoneWeight), 218);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentBounds<long>), 219);
        knownTypes.Add(typeof(UnityEngine.Bounds), 220);
        // PersistentUnityEventBase<long> breaks the pairing: it takes 221, the value shared by the
        // four long event types, and no plain Unity type follows it. The next wrapper,
        // PersistentColorBlock<long>, therefore starts a new pair at 222 with
        // UnityEngine.UI.ColorBlock at 223.
        knownTypes.Add(typeof(UnityEngine.Events.Battlehub.SL2.PersistentUnityEventBase<long>), 221);
        knownTypes.Add(typeof(UnityEngine.UI.Battlehub.SL2.PersistentColorBlock<long>), 222);
        knownTypes.Add(typeof(UnityEngine.UI.ColorBlock), 223);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentDetailPrototype<long>), 224);
        knownTypes.Add(typeof(UnityEngine.DetailPrototype), 225);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentGradient<long>), 226);
        knownTypes.Add(typeof(UnityEngine.Gradient), 227);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentGradientAlphaKey<long>), 228);
        knownTypes.Add(typeof(UnityEngine.GradientAlphaKey), 229);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentGradientColorKey<long>), 230);
        knownTypes.Add(typeof(UnityEngine.GradientColorKey), 231);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentKeyframe<long>), 232);
        knownTypes.Add(typeof(UnityEngine.Keyframe), 233);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentLayerMask<long>), 234);
        knownTypes.Add(typeof(UnityEngine.LayerMask), 235);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentLightBakingOutput<long>), 236);
        knownTypes.Add(typeof(UnityEngine.LightBakingOutput), 237);
        knownTypes.Add(typeof(UnityEngine.UI.Battlehub.SL2.PersistentNavigation<long>), 238);
        knownTypes.Add(typeof(UnityEngine.UI.Navigation), 239);
        // The ParticleSystem nested module types continue the wrapper-then-plain pairing from 240
        // to 287. Keys such as UnityEngine.ParticleSystem.CollisionModule are nested struct types,
        // and each is a separate Type from its wrapper.
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedCollisionModule<long>), 240);
        knownTypes.Add(typeof(UnityEngine.ParticleSystem.CollisionModule), 241);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedColorBySpeedModule<long>), 242);
        knownTypes.Add(typeof(UnityEngine.ParticleSystem.ColorBySpeedModule), 243);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedColorOverLifetimeModule<long>), 244);
        knownTypes.Add(typeof(UnityEngine.ParticleSystem.ColorOverLifetimeModule), 245);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedCustomDataModule<long>), 246);
        knownTypes.Add(typeof(UnityEngine.ParticleSystem.CustomDataModule), 247);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedEmissionModule<long>), 248);
        knownTypes.Add(typeof(UnityEngine.ParticleSystem.EmissionModule), 249);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedExternalForcesModule<long>), 250);
        knownTypes.Add(typeof(UnityEngine.ParticleSystem.ExternalForcesModule), 251);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedForceOverLifetimeModule<long>), 252);
        knownTypes.Add(typeof(UnityEngine.ParticleSystem.ForceOverLifetimeModule), 253);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedInheritVelocityModule<long>), 254);
        knownTypes.Add(typeof(UnityEngine.ParticleSystem.InheritVelocityModule), 255);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedLightsModule<long>), 256);
        knownTypes.Add(typeof(UnityEngine.ParticleSystem.LightsModule), 257);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedLimitVelocityOverLifetimeModule<long>), 258);
        knownTypes.Add(typeof(UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule), 259);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedMainModule<long>), 260);
        knownTypes.Add(typeof(UnityEngine.ParticleSystem.MainModule), 261);
        // MinMaxCurve and MinMaxGradient are paired the same way as the modules, 262 to 265.
        // Keeping each wrapper directly before its plain type is what keeps the wrapper value even
        // and the plain value odd throughout this stretch.
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedMinMaxCurve<long>), 262);
        knownTypes.Add(typeof(UnityEngine.ParticleSystem.MinMaxCurve), 263);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedMinMaxGradient<long>), 264);
        knownTypes.Add(typeof(UnityEngine.ParticleSystem.MinMaxGradient), 265);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedNoiseModule<long>), 266);
        knownTypes.Add(typeof(UnityEngine.ParticleSystem.NoiseModule), 267);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedRotationBySpeedModule<long>), 268);
        knownTypes.Add(typeof(UnityEngine.ParticleSystem.RotationBySpeedModule), 269);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedRotationOverLifetimeModule<long>), 270);
        knownTypes.Add(typeof(UnityEngine.ParticleSystem.RotationOverLifetimeModule), 271);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedShapeModule<long>), 272);
        knownTypes.Add(typeof(UnityEngine.ParticleSystem.ShapeModule), 273);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedSizeBySpeedModule<long>), 274);
        knownTypes.Add(typeof(UnityEngine.ParticleSystem.SizeBySpeedModule), 275);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedSizeOverLifetimeModule<long>), 276);
        knownTypes.Add(typeof(UnityEngine.ParticleSystem.SizeOverLifetimeModule), 277);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedSubEmittersModule<long>), 278);
        knownTypes.Add(typeof(UnityEngine.ParticleSystem.SubEmittersModule), 279);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedTrailModule<long>), 280);
        knownTypes.Add(typeof(UnityEngine.ParticleSystem.TrailModule), 281);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedTriggerModule<long>), 282);
        knownTypes.Add(typeof(UnityEngine.ParticleSystem.TriggerModule), 283);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedVelocityOverLifetimeModule<long>), 284);
        knownTypes.Add(typeof(UnityEngine.ParticleSystem.VelocityOverLifetimeModule), 285);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedTextureSheetAnimationModule<long>), 286);
        knownTypes.Add(typeof(UnityEngine.ParticleSystem.TextureSheetAnimationModule), 287);
        // Quaternion, Rect, Scene, SpriteState and the tree types continue the pairing from 288 to
        // 299. UnityEngine.SceneManagement.Scene is registered as a plain type here, next to its
        // long wrapper.
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentQuaternion<long>), 288);
        knownTypes.Add(typeof(UnityEngine.Quaternion), 289);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentRect<long>), 290);
        knownTypes.Add(typeof(UnityEngine.Rect), 291);
        knownTypes.Add(typeof(UnityEngine.SceneManagement.Battlehub.SL2.PersistentScene<long>), 292);
        knownTypes.Add(typeof(UnityEngine.SceneManagement.Scene), 293);
        knownTypes.Add(typeof(UnityEngine.UI.Battlehub.SL2.PersistentSpriteState<long>), 294);
        knownTypes.Add(typeof(UnityEngine.UI.SpriteState), 295);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentTreeInstance<long>), 296);
        knownTypes.Add(typeof(UnityEngine.TreeInstance), 297);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentTreePrototype<long>), 298);
        knownTypes.Add(typeof(UnityEngine.TreePrototype), 299);
        // ParticleSystem.Burst is paired at 300 and 301, after the tree prototypes rather than
        // with the other particle system types. Its position only affects its number, not how it
        // is looked up.
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedBurst<long>), 300);
        knownTypes.Add(typeof(UnityEngine.ParticleSystem.Burst), 301);
        // This pair, 302 and 303, uses a plain type from Battlehub.RTEditor instead of
        // UnityEngine. The wrapper-then-plain pattern applies to it exactly as to the Unity types.
        knownTypes.Add(typeof(Battlehub.RTEditor.Battlehub.SL2.PersistentRuntimeAnimationProperty<long>), 302);
        knownTypes.Add(typeof(Battlehub.RTEditor.RuntimeAnimationProperty), 303);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentHumanBone<long>), 304);
        knownTypes.Add(typeof(UnityEngine.HumanBone), 305);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentHumanDescription<long>), 306);
        knownTypes.Add(typeof(UnityEngine.HumanDescription), 307);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentHumanLimit<long>), 308);
        knownTypes.Add(typeof(UnityEngine.HumanLimit), 309);
        // SkeletonBone closes the long-keyed pairs at 310 and 311. The next value, 312, starts the
        // Guid-keyed wrappers.
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentSkeletonBone<long>), 310);
        knownTypes.Add(typeof(UnityEngine.SkeletonBone), 311);
        // The Guid-keyed wrappers run from 312 to 368, 57 entries in the same order as the
        // long-keyed wrappers above, but without the plain Unity types. Those plain types are
        // already keys in the table, so adding them again here would make Add throw.
        // PersistentObject<System.Guid> takes 312, the number shared by the 70 Guid-keyed types at
        // the top.
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentObject<System.Guid>), 312);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentVector2<System.Guid>), 313);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentVector3<System.Guid>), 314);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentVector4<System.Guid>), 315);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentColor<System.Guid>), 316);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentColor32<System.Guid>), 317);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentMatrix4x4<System.Guid>), 318);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentAnimationCurve<System.Guid>), 319);
        knownTypes.Add(typeof(UnityEngine.UI.Battlehub.SL2.PersistentAnimationTriggers<System.Guid>), 320);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentBoneWeight<System.Guid>), 321);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentBounds<System.Guid>), 322);
        // PersistentUnityEventBase<System.Guid> takes 323, matching the four Guid event types
        // earlier. As with the long version, no plain type follows it.
        knownTypes.Add(typeof(UnityEngine.Events.Battlehub.SL2.PersistentUnityEventBase<System.Guid>), 323);
        knownTypes.Add(typeof(UnityEngine.UI.Battlehub.SL2.PersistentColorBlock<System.Guid>), 324);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentDetailPrototype<System.Guid>), 325);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentGradient<System.Guid>), 326);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentGradientAlphaKey<System.Guid>), 327);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentGradientColorKey<System.Guid>), 328);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentKeyframe<System.Guid>), 329);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentLayerMask<System.Guid>), 330);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentLightBakingOutput<System.Guid>), 331);
        knownTypes.Add(typeof(UnityEngine.UI.Battlehub.SL2.PersistentNavigation<System.Guid>), 332);
        // The Guid particle system modules run from 333 to 356 in the same order as their long
        // counterparts. Each value is one more than the last, with no plain types in between.
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedCollisionModule<System.Guid>), 333);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedColorBySpeedModule<System.Guid>), 334);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedColorOverLifetimeModule<System.Guid>), 335);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedCustomDataModule<System.Guid>), 336);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedEmissionModule<System.Guid>), 337);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedExternalForcesModule<System.Guid>), 338);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedForceOverLifetimeModule<System.Guid>), 339);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedInheritVelocityModule<System.Guid>), 340);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedLightsModule<System.Guid>), 341);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedLimitVelocityOverLifetimeModule<System.Guid>), 342);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedMainModule<System.Guid>), 343);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedMinMaxCurve<System.Guid>), 344);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedMinMaxGradient<System.Guid>), 345);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedNoiseModule<System.Guid>), 346);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedRotationBySpeedModule<System.Guid>), 347);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedRotationOverLifetimeModule<System.Guid>), 348);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedShapeModule<System.Guid>), 349);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedSizeBySpeedModule<System.Guid>), 350);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedSizeOverLifetimeModule<System.Guid>), 351);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedSubEmittersModule<System.Guid>), 352);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedTrailModule<System.Guid>), 353);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedTriggerModule<System.Guid>), 354);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedVelocityOverLifetimeModule<System.Guid>), 355);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedTextureSheetAnimationModule<System.Guid>), 356);
        // Quaternion through SkeletonBone complete the Guid-keyed wrappers. Their order mirrors
        // the long-keyed pairs, so the Guid value for a wrapper can be found by counting along the
        // same sequence.
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentQuaternion<System.Guid>), 357);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentRect<System.Guid>), 358);
        knownTypes.Add(typeof(UnityEngine.SceneManagement.Battlehub.SL2.PersistentScene<System.Guid>), 359);
        knownTypes.Add(typeof(UnityEngine.UI.Battlehub.SL2.PersistentSpriteState<System.Guid>), 360);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentTreeInstance<System.Guid>), 361);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentTreePrototype<System.Guid>), 362);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentParticleSystemNestedBurst<System.Guid>), 363);
        knownTypes.Add(typeof(Battlehub.RTEditor.Battlehub.SL2.PersistentRuntimeAnimationProperty<System.Guid>), 364);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentHumanBone<System.Guid>), 365);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentHumanDescription<System.Guid>), 366);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentHumanLimit<System.Guid>), 367);
        knownTypes.Add(typeof(UnityEngine.Battlehub.SL2.PersistentSkeletonBone<System.Guid>), 368);
        // The non-generic PrimitiveContract is a distinct Type from every closed PrimitiveContract
        // generic registered earlier, so it needs its own key. It takes 369, the value those 36
        // generic entries share.
        knownTypes.Add(typeof(Battlehub.RTSL.PrimitiveContract), 369);
        // Closed List types take the final values, 370 to 387. Their element types follow the same
        // order as the PrimitiveContract arguments: bool through decimal, then
        // PersistentColor<long>, PersistentVector4<long>, System.Guid,
        // PersistentColor<System.Guid> and PersistentVector4<System.Guid>. Only scalar element
        // types appear; there is no List over an array type.
        knownTypes.Add(typeof(System.Collections.Generic.List<bool>), 370);
        knownTypes.Add(typeof(System.Collections.Generic.List<char>), 371);
        knownTypes.Add(typeof(System.Collections.Generic.List<byte>), 372);
        knownTypes.Add(typeof(System.Collections.Generic.List<short>), 373);
        knownTypes.Add(typeof(System.Collections.Generic.List<int>), 374);
        knownTypes.Add(typeof(System.Collections.Generic.List<long>), 375);
        knownTypes.Add(typeof(System.Collections.Generic.List<ushort>), 376);
        knownTypes.Add(typeof(System.Collections.Generic.List<uint>), 377);
        knownTypes.Add(typeof(System.Collections.Generic.List<ulong>), 378);
        // List<string> is registered like the value-type lists. List<string> and List<char> are
        // unrelated Types, so each lookup returns only its own number, 379 or 371.
        knownTypes.Add(typeof(System.Collections.Generic.List<string>), 379);
        knownTypes.Add(typeof(System.Collections.Generic.List<float>), 380);
        knownTypes.Add(typeof(System.Collections.Generic.List<double>), 381);
        knownTypes.Add(typeof(System.Collections.Generic.List<decimal>), 382);
        knownTypes.Add(typeof(System.Collections.Generic.List<UnityEngine.Battlehub.SL2.PersistentColor<long>>), 383);
        knownTypes.Add(typeof(System.Collections.Generic.List<UnityEngine.Battlehub.SL2.PersistentVector4<long>>), 384);
        // List<System.Guid> takes 385, placed between the long-keyed and Guid-keyed color and
        // vector lists, the same position System.Guid holds in the PrimitiveContract block.
        knownTypes.Add(typeof(System.Collections.Generic.List<System.Guid>), 385);
        knownTypes.Add(typeof(System.Collections.Generic.List<UnityEngine.Battlehub.SL2.PersistentColor<System.Guid>>), 386);
        // This last entry takes 387, the top of the consecutive run. Any type added after it would
        // continue at 388. It would also need the capacity given to the dictionary constructor
        // raised by one to keep the table from resizing.
        knownTypes.Add(typeof(System.Collections.Generic.List<UnityEngine.Battlehub.SL2.PersistentVector4<System.Guid>>), 387);
    }
}
