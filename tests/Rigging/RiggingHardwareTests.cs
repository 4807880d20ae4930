using System.Linq;
using Battlehub.RTEditor;
using Rigging;
using TMPro;
using UnityEngine;
using Xunit;
using static Battlehub.RTEditor.RiggingHardwareDTOPanelManager;

namespace Tests.Rigging
{
    public class RiggingHardwareTests : RiggingTest
    {
        protected override string HardwareCatalogue =>
            "[{\"type\":\"Shackle\",\"subType\":\"Screw Pin\",\"filename\":\"G-209\",\"name\":\"1/2 in\",\"graphicFilename\":\"Shackle1.wrl\",\"graphicSize\":1,\"size\":0.2,\"weight\":0.8,\"capacity\":2,\"rotation\":0,\"angle\":0,\"width\":0.08},"
            + "{\"type\":\"Sling\",\"subType\":\"Web\",\"filename\":\"EE2\",\"name\":\"Web Sling 2in\",\"graphicFilename\":\"\",\"size\":0.2,\"weight\":1.5,\"capacity\":3,\"width\":0.05}]";

        static void Choose(TMP_Dropdown dropdown, string option)
        {
            dropdown.value = dropdown.options.FindIndex(o => o.text == option);
            EngineHost.RunFrames(2);
        }

        // On the hardware menu a sling layer gets a shackle above it: the slot's kind, then its type, model and item
        // from the server's catalogue. The slot shows the catalogue's weight (0.8 lb), the layer keeps the shackle and the
        // rigging weight list counts it.
        [Fact]
        public void A_shackle_chosen_from_the_catalogue_goes_on_the_sling_layer()
        {
            CreateBoxLoad();
            SetRigType(CRPP_Rigging.RigType.FourSlings);
            SlingLogic sling = Find<SlingLogic>();
            RiggingMenuDialog menu = Find<RiggingMenuDialog>();
            menu.SetMenuIndex((int)RiggingMenuDialog.RiggingMenus.RIGGING_HARDWARE);
            A1ABHEventController.Instance.SelectObject(sling.gameObject);
            EngineHost.RunFrames(3);

            Choose(GameObject.Find("AboveObject1Shape").GetComponentInChildren<TMP_Dropdown>(), "Shackle");
            Choose(GameObject.Find("subTypeDropdownList").GetComponent<TMP_Dropdown>(), "Screw Pin");
            Choose(GameObject.Find("filenameDropdownList").GetComponent<TMP_Dropdown>(), "G-209");
            Choose(GameObject.Find("nameDropdownList").GetComponent<TMP_Dropdown>(), "1/2 in");
            EngineHost.RunFrames(5);

            NoExceptions();
            RiggingHardwareDTOPanelManager slot = GameObject.Find("nameDropdownList").GetComponentInParent<RiggingHardwareDTOPanelManager>();
            Assert.Equal("0.8", slot.transform.Find("Weight").GetComponentInChildren<TMP_InputField>().text);
            RiggingLayer layer = RiggingController.Instance.GetRiggingLayer(sling);
            Assert.Equal("G-209", layer.GetHardwareAtLayer(HardwareLayer.ABOVE_LAYER_1).filename);
            var rows = GameObject.Find("RiggingListContainer").GetComponentsInChildren<TextMeshProUGUI>().Select(t => t.text).ToList();
            Assert.Contains("Shackle Screw Pin 1/2 in", rows);
        }

        // The sling layer's middle menu shows a three-word item by its last two words; picking that label puts the
        // catalogue's sling on the layer.
        [Fact]
        public void A_sling_picked_by_its_shortened_name_goes_on_the_sling_layer()
        {
            CreateBoxLoad();
            SetRigType(CRPP_Rigging.RigType.FourSlings);
            SlingLogic sling = Find<SlingLogic>();
            Find<RiggingMenuDialog>().SetMenuIndex((int)RiggingMenuDialog.RiggingMenus.RIGGING_HARDWARE);
            A1ABHEventController.Instance.SelectObject(sling.gameObject);
            EngineHost.RunFrames(3);

            RiggingHardwareDTOMiddlePanelManager middle = Find<RiggingHardwareDTOMiddlePanelManager>();
            Choose(middle.subTypeDropdownList, "Web");
            Choose(middle.filenameDropdownList, "EE2");
            Choose(middle.nameDropdownList, "Sling 2in");

            NoExceptions();
            RiggingLayer layer = RiggingController.Instance.GetRiggingLayer(sling);
            Assert.Equal("Web Sling 2in", layer.GetHardwareAtLayer(HardwareLayer.MIDDLE_LAYER)?.name);
        }
    }
}
