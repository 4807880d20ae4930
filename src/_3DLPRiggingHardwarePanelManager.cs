using System.Collections.Generic;
using Battlehub.RTEditor;
using UnityEngine;
using HardwareRow = NovaEditors._3DLPRiggingHardware;

/// <summary>
/// Rigging hardware panel: for the chosen rigging leg, one row per piece of hardware above and
/// below the load. The server's RiggingHardwareCommand fills it; an edit in any row, or a new leg,
/// posts the whole parameter back.
/// </summary>
public class _3DLPRiggingHardwarePanelManager : NetworkedPanelManager
{
    private RiggingHardwareParameter panelParameter;
    private RiggingHardwareParameter PanelParameter
    {
        // Created on first read so GetUpdatedParameter and UpdateMenu never meet null before the
        // server has answered.
        get => panelParameter ?? (panelParameter = new RiggingHardwareParameter());
        set => panelParameter = value;
    }

    [SerializeField] private NovaEditors.DropDownEditor RiggingLeg;
    [SerializeField] private Transform TopHardwareContainer;
    [SerializeField] private Transform BottomHardwareContainer;
    [SerializeField] private HardwareRow HardwareRowPrefab;

    private readonly List<HardwareRow> topRows = new List<HardwareRow>();
    private readonly List<HardwareRow> bottomRows = new List<HardwareRow>();

    private void OnEnable()
    {
        // New data is asked for now and after every completed post. OnDisable removes each handler
        // added here so static events neither call nor hold a disabled panel.
        CommLineOut.PostToServerComplete += RequestServerUpdate;
        RiggingHardwareCommand.SettingsChanged += UpdateMenu;
        RiggingLeg.ValueChanged += SendUpdatesAtEndOfFrame;
        RequestServerUpdate();

        NovaEditors.TopAndBottomBar.NetworkPanelManagerUpdate += RequestServerUpdate;
    }

    private void OnDisable()
    {
        RiggingHardwareCommand.SettingsChanged -= UpdateMenu;
        RiggingLeg.ValueChanged -= SendUpdatesAtEndOfFrame;
        CommLineOut.PostToServerComplete -= RequestServerUpdate;

        NovaEditors.TopAndBottomBar.NetworkPanelManagerUpdate -= RequestServerUpdate;
    }

    public override void UpdateMenu(AbstractParameter _abstractParameter)
    {
        PanelParameter = (RiggingHardwareParameter)_abstractParameter;

        // Options are set before the value so the index points into the new list.
        RiggingLeg.SetOptions(PanelParameter.riggingLegList.listText);
        RiggingLeg.SetValue(PanelParameter.riggingLegList.selectedIndex);

        ShowRows(topRows, TopHardwareContainer, PanelParameter.topHardware, true);
        ShowRows(bottomRows, BottomHardwareContainer, PanelParameter.bottomHardware, false);
    }

    /// <summary>
    /// Keeps one row per model, adding or removing rows as the list grows or shrinks.
    /// </summary>
    private void ShowRows(List<HardwareRow> rows, Transform container, List<BackendUIModel.RiggingHardwareModel> models, bool isTop)
    {
        while (rows.Count > models.Count)
        {
            // Rows are removed from the end so the kept rows stay matched to models by index.
            Destroy(rows[rows.Count - 1].gameObject);
            rows.RemoveAt(rows.Count - 1);
        }
        while (rows.Count < models.Count)
        {
            rows.Add(Instantiate(HardwareRowPrefab, container));
        }
        for (int i = 0; i < models.Count; i++)
        {
            // Rows are reused across updates, so each one gets its side and index again every
            // time.
            rows[i].Init(isTop, i);
            rows[i].SetData(models[i]);
        }
    }

    public override string GetURI()
    {
        return URILibrary.RiggingHardware();
    }

    public override string GetCommandName()
    {
        return "RiggingHardwareCommand";
    }

    public override AbstractParameter GetUpdatedParameter()
    {
        PanelParameter.riggingLegList.selectedIndex = RiggingLeg.GetValue().Item1;
        // Rows and list entries match one to one by index, as ShowRows last left them.
        for (int i = 0; i < topRows.Count; i++)
        {
            PanelParameter.topHardware[i] = topRows[i].GetData();
        }
        for (int i = 0; i < bottomRows.Count; i++)
        {
            PanelParameter.bottomHardware[i] = bottomRows[i].GetData();
        }
        return PanelParameter;
    }
}
