/*
 * Drives one rigging hardware row: four dropdowns, a name field, flip and rotate toggles, and
 * numeric editors. It finds the scene's rigging hardware panel manager and forwards every editor
 * change to that manager's SendUpdatesAtEndOfFrame. SetData loads a backend model and shows only
 * the parts that apply. Dropdowns B, C and D appear only when they hold more than one option. The
 * properties section, the name field and the remove button appear only when dropdown A has a
 * selection index above 0. GetData writes the editor values back into that same model object.
 * RemoveRiggingHardware puts the row into the index-0 state and asks the panel to send updates at
 * once.
 */
using UnityEngine;

namespace NovaEditors
{
    public class _3DLPRiggingHardware : MonoBehaviour
    {
        private bool isTop = false;
        private int objectIndex;
        private BackendUIModel.RiggingHardwareModel riggingHardware;
        private _3DLPRiggingHardwarePanelManager parentPanel;
        private _3DLPRiggingHardwarePanelManager ParentPanel
        {
            // FindObjectOfType returns the first matching object Unity finds, so with several such
            // panels in the scene the row may bind to any one of them. The ?? repeats the search
            // on each access until a non-null result is cached.
            get { return parentPanel ?? (parentPanel = FindObjectOfType<_3DLPRiggingHardwarePanelManager>()); }
        }

        [Header("Sections")]
        [SerializeField] private GameObject hardwareProperties;
        [SerializeField] private NovaSamples.UIControls.Button removeButton;

        [Header("Editors")]
        [SerializeField] private DropDownEditor DropDownA;
        [SerializeField] private DropDownEditor DropDownB;
        [SerializeField] private DropDownEditor DropDownC;
        [SerializeField] private DropDownEditor DropDownD;
        [SerializeField] private StringEditor RiggingName;
        [SerializeField] private BoolEditor Flip;
        [SerializeField] private BoolEditor Rotate;
        [SerializeField] private NumberEditor Size;
        [SerializeField] private NumberEditor Weight;
        [SerializeField] private NumberEditor Capacity;
        [SerializeField] private NumberEditor Rotation;
        [SerializeField] private NumberEditor Angle;

        public void Init(bool isTop, int objectIndex)
        {
            this.isTop = isTop;
            this.objectIndex = objectIndex;
        }

        private void OnEnable()
        {
            // Each method group binds to the same cached ParentPanel instance, so the matching -=
            // in OnDisable builds an equal delegate and removes the handler.
            DropDownA.ValueChanged += ParentPanel.SendUpdatesAtEndOfFrame;
            DropDownB.ValueChanged += ParentPanel.SendUpdatesAtEndOfFrame;
            DropDownC.ValueChanged += ParentPanel.SendUpdatesAtEndOfFrame;
            DropDownD.ValueChanged += ParentPanel.SendUpdatesAtEndOfFrame;
            RiggingName.ValueChanged += ParentPanel.SendUpdatesAtEndOfFrame;
            Flip.ValueChanged += ParentPanel.SendUpdatesAtEndOfFrame;
            Rotate.ValueChanged += ParentPanel.SendUpdatesAtEndOfFrame;
            Size.ValueChanged += ParentPanel.SendUpdatesAtEndOfFrame;
            Weight.ValueChanged += ParentPanel.SendUpdatesAtEndOfFrame;
            Capacity.ValueChanged += ParentPanel.SendUpdatesAtEndOfFrame;
            Rotation.ValueChanged += ParentPanel.SendUpdatesAtEndOfFrame;
            Angle.ValueChanged += ParentPanel.SendUpdatesAtEndOfFrame;
            removeButton.Clicked += RemoveRiggingHardware;
        }

        private void OnDisable()
        {
            DropDownA.ValueChanged -= ParentPanel.SendUpdatesAtEndOfFrame;
            DropDownB.ValueChanged -= ParentPanel.SendUpdatesAtEndOfFrame;
            DropDownC.ValueChanged -= ParentPanel.SendUpdatesAtEndOfFrame;
            DropDownD.ValueChanged -= ParentPanel.SendUpdatesAtEndOfFrame;
            RiggingName.ValueChanged -= ParentPanel.SendUpdatesAtEndOfFrame;
            Flip.ValueChanged -= ParentPanel.SendUpdatesAtEndOfFrame;
            Rotate.ValueChanged -= ParentPanel.SendUpdatesAtEndOfFrame;
            Size.ValueChanged -= ParentPanel.SendUpdatesAtEndOfFrame;
            Weight.ValueChanged -= ParentPanel.SendUpdatesAtEndOfFrame;
            Capacity.ValueChanged -= ParentPanel.SendUpdatesAtEndOfFrame;
            Rotation.ValueChanged -= ParentPanel.SendUpdatesAtEndOfFrame;
            Angle.ValueChanged -= ParentPanel.SendUpdatesAtEndOfFrame;
            removeButton.Clicked -= RemoveRiggingHardware;
        }

        public void SetData(BackendUIModel.RiggingHardwareModel riggingHardware)
        {

            // Kept by reference; GetData later mutates and returns this same object.
            this.riggingHardware = riggingHardware;

            DropDownA.SetOptions(riggingHardware.dropDownA.listText);
            DropDownA.SetValue(riggingHardware.dropDownA.selectedIndex);

            // Index 0 marks the row as empty: with selectedIndex 2 the remove button, properties
            // and name are shown, while with 0 all three are hidden.
            removeButton.gameObject.SetActive(riggingHardware.dropDownA.selectedIndex > 0);

            // A list with one entry leaves nothing to choose, so the dropdown is hidden. Its
            // options and index are still loaded, so GetData reads them back as well.
            DropDownB.gameObject.SetActive(riggingHardware.dropDownB.listText.Count > 1);
            DropDownB.SetOptions(riggingHardware.dropDownB.listText);
            DropDownB.SetValue(riggingHardware.dropDownB.selectedIndex);

            DropDownC.gameObject.SetActive(riggingHardware.dropDownC.listText.Count > 1);
            DropDownC.SetOptions(riggingHardware.dropDownC.listText);
            DropDownC.SetValue(riggingHardware.dropDownC.selectedIndex);

            DropDownD.gameObject.SetActive(riggingHardware.dropDownD.listText.Count > 1);
            DropDownD.SetOptions(riggingHardware.dropDownD.listText);
            DropDownD.SetValue(riggingHardware.dropDownD.selectedIndex);

            hardwareProperties.SetActive(riggingHardware.dropDownA.selectedIndex > 0);

            RiggingName.gameObject.SetActive(riggingHardware.dropDownA.selectedIndex > 0);
            // The text and numeric editors get false as a second argument; the dropdowns and the
            // Flip and Rotate toggles use the one-argument SetValue.
            RiggingName.SetValue(riggingHardware.name.text, false);
            Size.SetValue(riggingHardware.size.value, false);
            Weight.SetValue(riggingHardware.weight.value, false);
            Capacity.SetValue(riggingHardware.capacity.value, false);

            Flip.SetValue(riggingHardware.flip);
            Rotate.SetValue(riggingHardware.rotate);

        }

        /// <summary>
        /// SetData must run first; otherwise riggingHardware is null and the first assignment
        /// throws NullReferenceException.
        /// </summary>
        public BackendUIModel.RiggingHardwareModel GetData()
        {
            // Item1 of the tuple returned by GetValue is stored as the selected index.
            riggingHardware.dropDownA.selectedIndex = DropDownA.GetValue().Item1;
            riggingHardware.dropDownB.selectedIndex = DropDownB.GetValue().Item1;
            riggingHardware.dropDownC.selectedIndex = DropDownC.GetValue().Item1;
            riggingHardware.dropDownD.selectedIndex = DropDownD.GetValue().Item1;
            riggingHardware.name.text = RiggingName.GetValue();
            riggingHardware.size.value = Size.GetValue();
            riggingHardware.weight.value = Weight.GetValue();
            riggingHardware.capacity.value = Capacity.GetValue();
            riggingHardware.flip = Flip.GetValue();
            riggingHardware.rotate = Rotate.GetValue();
            return riggingHardware;
        }

        public void RemoveRiggingHardware()
        {
            // Hides the same elements SetData hides when dropdown A's index is 0. The model is not
            // touched here, so the reset reaches it only when GetData reads the editors.
            DropDownA.SetValue(0);

            DropDownB.gameObject.SetActive(false);
            DropDownC.gameObject.SetActive(false);
            DropDownD.gameObject.SetActive(false);

            hardwareProperties.SetActive(false);

            RiggingName.gameObject.SetActive(false);
            removeButton.gameObject.SetActive(false);

            // Calls the panel's SendServerUpdates directly instead of the end-of-frame send used
            // for ordinary edits.
            ParentPanel.SendServerUpdates();
        }
    }
}
