/*
 * Builds a panel for a selection of several rigging objects. The panel lists one row per rigging
 * layer among the selected logics, offers a layer-merge control and holds X, Y and Z move amounts.
 * The selection is read fresh from the A1ABHEventController singleton each time it is needed. The
 * RiggingController singleton supplies each object's rigging layer and performs merges. Init binds
 * the three FloatEditor fields to the MoveAmount properties, attaches end-edit listeners, then
 * clears and rebuilds the row list; UpdatePanel and a merge rebuild it again. Rows live as
 * children of itemContainer and are tracked in multiSelectRiggingItems, so the two are cleared
 * together.
 */
using Battlehub.UIControls.Dialogs;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using SimpleMan;
using Rigging;
using TMPro;
using UnityEngine.EventSystems;



namespace Battlehub.RTEditor
{
    public class RiggingMultiEditMenuManager : PanelManager
    {
        public Transform itemContainer;
        /// <summary>
        /// Rows created by UpdateSelectedItemsList, mirroring the children of itemContainer;
        /// ClearPanel and each rebuild clear this list together with destroying those children, so
        /// it does not keep references to destroyed rows.
        /// </summary>
        private List<MultiSelectRiggingItem> multiSelectRiggingItems = new List<MultiSelectRiggingItem>();

        /// <summary>
        /// Set active only while LayerMergingActive returns true, and re-evaluated on every row
        /// rebuild, including the one after a merge.
        /// </summary>
        public GameObject mergeLayersContainer;

        [SerializeField]
        private FloatEditor m_MoveAmountX;
        /// <summary>
        /// Backing values for the three move amounts. ApplyMoveAmount adds them to each selected
        /// object's position and then resets all three to 0.
        /// </summary>
        private float moveAmountX;
        [SerializeField]
        private FloatEditor m_MoveAmountY;
        private float moveAmountY;
        [SerializeField]
        private FloatEditor m_MoveAmountZ;
        private float moveAmountZ;


        public float MoveAmountX
        {
            get { return moveAmountX; }
            set
            {
                moveAmountX = value;
            }
        }

        public float MoveAmountY
        {
            get { return moveAmountY; }
            set
            {
                moveAmountY = value;
            }
        }

        public float MoveAmountZ
        {
            get { return moveAmountZ; }
            set
            {
                moveAmountZ = value;
            }
        }

        

        public override void InitInspectors()
        {
            base.InitInspectors();
        }

        public override void CreateProperties()
        {
            base.CreateProperties();
            BHPropertyUtil.CreateProperty(m_MoveAmountX, this, p => p.MoveAmountX, m_localization, "ID_RTEditor_RiggingMultiEditMenuManager_RiggingMultiEditMenuManager", "Move Amount X: ");
            BHPropertyUtil.CreateProperty(m_MoveAmountY, this, p => p.MoveAmountY, m_localization, "ID_RTEditor_RiggingMultiEditMenuManager_RiggingMultiEditMenuManager", "Move Amount Y: ");
            BHPropertyUtil.CreateProperty(m_MoveAmountZ, this, p => p.MoveAmountZ, m_localization, "ID_RTEditor_RiggingMultiEditMenuManager_RiggingMultiEditMenuManager", "Move Amount Z: ");

        }

        public override void Init()
        {
            base.Init();

            CreateProperties();
            SetupInputFieldListeners();

            // ClearPanel empties the row container before UpdateSelectedItemsList fills it from
            // the current selection. This removes any rows already present under itemContainer
            // when Init runs.
            ClearPanel();
            UpdateSelectedItemsList();
            BHPropertyUtil.UpdateLabels();
            Utilities.ApplyColors();

        }

        public void OnDestroy()
        {

        }

        public override void ClearPanel()
        {
            base.ClearPanel();

            Utilities.DestroyChildren(itemContainer.gameObject);
            multiSelectRiggingItems.Clear();
        }
        public override void UpdatePanel(ObjectDataDisplay _objectDataDisplay)
        {

            base.UpdatePanel(_objectDataDisplay);

            UpdateSelectedItemsList();

        }

        public override void UpdateActiveEditors()
        {
            base.UpdateActiveEditors();
        }



        public override void UpdateEditorValues(bool bTransformOnly = false)
        {
            base.UpdateEditorValues(bTransformOnly);

        }

        public override void SetupInputFieldListeners()
        {
            base.SetupInputFieldListeners();

            BHPropertyUtil.OnEndEditListenerToIF(m_MoveAmountX.transform, OnMoveAmountXChanged, true);
            BHPropertyUtil.OnEndEditListenerToIF(m_MoveAmountY.transform, OnMoveAmountYChanged, true);
            BHPropertyUtil.OnEndEditListenerToIF(m_MoveAmountZ.transform, OnMoveAmountZChanged, true);
        }

        void OnMoveAmountXChanged()
        {
        }
        void OnMoveAmountYChanged()
        {
        }
        void OnMoveAmountZChanged()
        {
        }

        //3d layer checks
        bool LayerMergingActive()
        {
            // Merging is offered only when two or more logics are selected and all share the first
            // one's LayerDescription. For example, BASE, BASE returns true, while BASE followed by
            // any other type returns false at the second element. With exactly one selection it
            // returns false; with none, the loop is skipped and it returns true.
            List<BaseLogic> selectedLogics = IXTELIXSingleton<A1ABHEventController>.Instance.GetSelectedLogics();
            BaseLogic.LayerType lastType = BaseLogic.LayerType.BASE;
            if(selectedLogics.Count == 1)
            {
                return false;
            }

            for(int i = 0; i < selectedLogics.Count; i++)
            {
                if(i == 0)
                {
                    lastType = selectedLogics[i].LayerDescription;
                }
                else
                {
                    if(lastType != selectedLogics[i].LayerDescription)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        void OnMergeLayerPressed()
        {
            // Merges every currently selected logic through RiggingController, then rebuilds the
            // rows and the merge control so they reflect the new layer assignment.
            IXTELIXSingleton<RiggingController>.Instance.MergeIntoRiggingLayer(IXTELIXSingleton<A1ABHEventController>.Instance.GetSelectedLogics());
            UpdateSelectedItemsList();
        }

        void ApplyMoveAmount()
        {
            List<BaseLogic> selectedLogics = IXTELIXSingleton<A1ABHEventController>.Instance.GetSelectedLogics();

            for (int i = 0; i < selectedLogics.Count; i++)
            {
                Vector3 position = selectedLogics[i].transform.position;
                // The same converted offset is applied to every object. For example, amounts X=2,
                // Y=0, Z=0 move each selected object along x only, by 2 after ConvertIfFeet.
                Vector3 offsetAmount = new Vector3(moveAmountX, moveAmountY, moveAmountZ).ConvertIfFeet();
                selectedLogics[i].transform.position = new Vector3(position.x + offsetAmount.x, position.y + offsetAmount.y,position.z + offsetAmount.z);
            }
            // Resetting to 0 keeps a second call from moving the selection again by the same
            // amounts.
            moveAmountY = moveAmountZ = moveAmountX = 0;
        }

        void UpdateSelectedItemsList()
        {
            // Evaluated before the rows are rebuilt, using its own read of the selection rather
            // than selectedObjs.
            mergeLayersContainer.SetActive(LayerMergingActive());
            List<BaseLogic> selectedObjs = IXTELIXSingleton<A1ABHEventController>.Instance.GetSelectedLogics();

            Utilities.DestroyChildren(itemContainer.gameObject);
            multiSelectRiggingItems.Clear();

            for (int i = 0; i < selectedObjs.Count; i++)
            {
                // A row is added only if no existing row's MyLayer equals this object's rigging
                // layer. An object whose layer already matches a row therefore adds nothing.
                // GetRiggingLayer is called once per existing row during the search.
                if(multiSelectRiggingItems.Find(x => x.MyLayer == IXTELIXSingleton<RiggingController>.Instance.GetRiggingLayer(selectedObjs[i])) == null)
                {
                    // Each row is a new instance of the MultiSelectRiggingItem prefab loaded from
                    // Resources and parented under itemContainer; Init receives the selected
                    // logic's GameObject.
                    MultiSelectRiggingItem item = Instantiate(Resources.Load("RiggingDesigner/MultiEdit/MultiSelectRiggingItem") as GameObject, itemContainer).GetComponent<MultiSelectRiggingItem>();
                    item.Init(selectedObjs[i].gameObject);
                    multiSelectRiggingItems.Add(item);
                }
            }

            Utilities.ApplyColors();
        }

        
    }
}
