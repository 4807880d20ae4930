/*
 * Base MonoBehaviour for inspector-style panels. Awake resolves the localizer, and Init sets up a
 * parent Dialog so it shows only a localized Close button. It also exposes virtual hooks such as
 * InitInspectors, CreateProperties, ClearPanel, UpdatePanel and SetupInputFieldListeners for
 * subclasses to override. Private helpers use reflection over the runtime subclass's non-public
 * fields to wire them to child components by GameObject name. Reset runs that wiring when the
 * object carries a Nova UIBlock. Awake must run before either Init overload, because both read
 * m_localization.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Battlehub.RTCommon;
using NovaSamples.UIControls;
using Nova;
using Battlehub.UIControls.Dialogs;
using System.Linq;
using System.Reflection;
using NovaEditors;

namespace Battlehub.RTEditor
{
    public class PanelManager : MonoBehaviour
    {
        /// <summary>
        /// Filled in Awake from the IOC container rather than by serialization, so it is hidden in
        /// the Inspector.
        /// </summary>
        [HideInInspector] public ILocalization m_localization;

        /// <summary>
        /// Set by Init to the nearest Dialog among the parents; it stays null when the panel is not
        /// inside a dialog.
        /// </summary>
        public Dialog m_parentDialog;

        public PropertyEditor FindPropertyEditor(string editorName)
        {
            return null;
        }

        /// <summary>
        /// Unity calls Reset in the editor when the component is added or reset, so the field
        /// wiring happens at edit time.
        /// </summary>
        protected void Reset()
        {
            TryAssignNovaFields();
        }
        public virtual void InitInspectors()
        {
           
        }

        public virtual void CreateProperties()
        {
            
        }

        void Awake()
        {
            // Both Init overloads read this, so a lookup that fails here makes their GetString
            // call throw.
            m_localization = IOC.Resolve<ILocalization>();
        }

        // Start is called before the first frame update
        void Start()
        {
        }

        public virtual void Init()
        {
            // Searches this object and its parents, so a panel outside a dialog skips the button
            // setup below.
            m_parentDialog = GetComponentInParent<Dialog>();
            if(m_parentDialog != null)
            {
                m_parentDialog.IsOkVisible = false;
                m_parentDialog.IsCancelVisible = true;

                // Looks up the Close label by its key, with "Close" as the fallback text.
                m_parentDialog.CancelText = m_localization.GetString("ID_RTEditor_SettingsDialog_Close", "Close");

            }
            // UpdateLabels is handed to FunctionDelayer with zero delay instead of being called
            // directly, so the label refresh is deferred out of Init.
            FunctionDelayer.Instance.DelayFunction(BHPropertyUtil.UpdateLabels, 0f);
        }

        /// <summary>
        /// Same dialog setup as Init(), but it does not schedule the label refresh.
        /// </summary>
        public virtual void Init(GameObject obj)
        {
            m_parentDialog = GetComponentInParent<Dialog>();
            if (m_parentDialog != null)
            {
                m_parentDialog.IsOkVisible = false;
                m_parentDialog.IsCancelVisible = true;

                m_parentDialog.CancelText = m_localization.GetString("ID_RTEditor_SettingsDialog_Close", "Close");

            }

        }

        #region panel delegates
        public virtual void ClearPanel()
        {
            

        }


        public virtual void UpdatePanel(ObjectDataDisplay _objectDataDisplay)
        {

        }

        public virtual void UpdateActiveEditors()
        {
          
        }

        public virtual void UpdateEditorValues(bool bTransformOnly = false)
        {
            // Labels are refreshed at once, and only while the active sub-app is _RiggingDesigner;
            // overrides such as PanelManagerTemplate's call this base first.
            if (DoNotDestroyData.Instance.ActiveSubApp == SubApps._RiggingDesigner)
            {
                BHPropertyUtil.UpdateLabels();
            }
        }
        public virtual void OnEndEditUpdateEditorValues(bool bTransformOnly = false)
        {

        }
        public virtual void SetupInputFieldListeners()
        {

        }
        #endregion panel delegates

        public void TryAssignFloatEditors()
        {
            // GetType() is the runtime subclass, so this reflects over the non-public fields
            // visible on it, where serialized editor references are declared.
            FieldInfo[] floatEditorFields = GetType().GetFields(BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic);

            // Keeps only fields whose type derives directly from CustomFloatEditor; a type two
            // levels below it is not matched.
            floatEditorFields = floatEditorFields.Where(f => f.FieldType.BaseType == typeof(CustomFloatEditor)).ToArray();

            CustomFloatEditor[] floatEditors = GetComponentsInChildren<CustomFloatEditor>(true);

            // A count mismatch is only logged, and matching still runs for as many pairs as both
            // arrays allow.
            if (floatEditorFields.Length != floatEditors.Length)
            {
                Debug.LogError("FloatEditor count mismatch - probably means some fields/components aren't of the right type");
            }

            // The first pass pairs fields and child editors by index. It fills only empty fields
            // whose exact type matches and whose name contains the child's GameObject name, e.g.
            // field m_HeightEditor with a child named Height.
            for (int i = 0; i < floatEditorFields.Length; i++)
            {
                if (i >= floatEditors.Length || i >= floatEditors.Length)
                {
                    break;
                }

                if (floatEditorFields[i].GetValue(this) == null && floatEditorFields[i].FieldType == floatEditors[i].GetType() && floatEditorFields[i].Name.Contains(floatEditors[i].name))
                {
                    floatEditorFields[i].SetValue(this, floatEditors[i]);
                }
            }

            // The second pass fills fields still null with the first child in hierarchy order
            // whose exact type matches and whose name the field name contains, so children in a
            // different order than the fields are still found.
            for (int i = 0; i < floatEditorFields.Length; i++)
            {
                if (floatEditorFields[i].GetValue(this) == null)
                {
                    if (floatEditors.Any(f => floatEditorFields[i].Name.Contains(f.name) && f.GetType() == floatEditorFields[i].FieldType))
                    {
                        floatEditorFields[i].SetValue(this, floatEditors.First(f => floatEditorFields[i].Name.Contains(f.name) && f.GetType() == floatEditorFields[i].FieldType));
                    }
                }
            }
        }


        private void AssignEditors()
        {            
            // Takes the first PanelManager on this GameObject and calls its virtual
            // InitInspectors, so a subclass override runs.
            PanelManager inspector = GetComponent<PanelManager>();
            inspector.InitInspectors();
        }

        private void FixEditorObjectNaming()
        {
            PropertyEditor[] propertyEditors = GetComponentsInChildren<PropertyEditor>(true);

            for (int i = 0; i < propertyEditors.Length; i++)
            {
                string objectName = propertyEditors[i].name;
                // HeaderLabel editors and the one named EnableDisable are exempt. Any other editor
                // whose GameObject name matches no public property on this type gets renamed.
                if (propertyEditors[i].GetType() != typeof(HeaderLabel) && objectName != "EnableDisable" && GetType().GetProperty(objectName) == null)
                {
                    string oldName = propertyEditors[i].name;

                    propertyEditors[i].name = TryFindClosestMatch(propertyEditors[i]);


                    Debug.Log("Renamed " + oldName + " to " + propertyEditors[i].name, propertyEditors[i].gameObject);
                }
            }
        }

        private string TryFindClosestMatch(PropertyEditor propertyEditor)
        {
            FieldInfo[] fieldInfos = GetType().GetFields(BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic);

            fieldInfos = fieldInfos.Where(f => f.FieldType.IsSubclassOf(typeof(PropertyEditor))).ToArray();


            foreach (FieldInfo editorMember in fieldInfos)
            {
                if (editorMember.GetValue(this) as PropertyEditor == propertyEditor)
                {
                    // Drops the two-character prefix and capitalizes the rest, e.g. field
                    // m_sampleBool gives SampleBool. That name is returned only if a property with
                    // it exists.
                    string possibleName = editorMember.Name.Remove(0, 2);
                    possibleName = possibleName[0].ToString().ToUpper() + possibleName.Substring(1);

                    if (GetType().GetProperties(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Any(p => p.Name == possibleName))
                    {
                        return possibleName;
                    }
                }
            }

            // Without a field holding this editor and a matching property, the editor keeps its
            // current name.
            return propertyEditor.name;
        }

        private bool HasNameMisMatch()
        {
            PropertyEditor[] propertyEditors = GetComponentsInChildren<PropertyEditor>(true);

            for (int i = 0; i < propertyEditors.Length; i++)
            {
                string objectName = propertyEditors[i].name;
                // Same test as FixEditorObjectNaming, returning true on the first editor that
                // fails it.
                if (propertyEditors[i].GetType() != typeof(HeaderLabel) && objectName != "EnableDisable" && GetType().GetProperty(objectName) == null)
                {
                    return true;
                }
            }

            return false;
        }

        private void TryAssignNovaFields()
        {
            // The wiring runs only on objects that carry a Nova UIBlock.
            if (GetComponent<UIBlock>() == null) { return; }

            // Each call wires fields of one exact type. For Transform, the search also includes
            // this object's own Transform.
            TryFindClosestMatch<Transform>();

            TryFindClosestMatch<NovaEditors.NumberEditor>();
            TryFindClosestMatch<NovaEditors.DropDownEditor>();
            TryFindClosestMatch<NovaEditors.StringEditor>();
            TryFindClosestMatch<NovaEditors.BoolEditor>();
            TryFindClosestMatch<NovaEditors.ColorEditor>();
            TryFindClosestMatch<NovaEditors.LabelEditor>();
            TryFindClosestMatch<NovaSamples.UIControls.Button>();
        }

        private void TryFindClosestMatch<T>() where T : UnityEngine.Object
        {
            FieldInfo[] fieldInfos = GetType().GetFields(BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic);

            fieldInfos = fieldInfos.Where(f => f.FieldType == typeof(T)).ToArray();

            T[] transformComponents = GetComponentsInChildren<T>(true);


            for (int i = 0; i < transformComponents.Length; i++)
            {
                foreach (FieldInfo editorMember in fieldInfos)
                {
                    // Names must match exactly, case included. If several children share a name,
                    // the last one found wins, and fields that are already set are overwritten.
                    if (transformComponents[i].name == editorMember.Name)
                    {
                        editorMember.SetValue(this, transformComponents[i]);
                    }
                }
            }
        }

        public virtual void RequestServerUpdate()
        {
            return;
        }

        public virtual void OnDestroy()
        {
        }
    }
}
