using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests.Plans
{
    // The object and rigging-hardware catalogues from the server, and the object licence that gates them.
    public class CatalogueTests : PlanTest
    {
        const string Objects = "[{\"filename\":\"Forklift\",\"category\":\"Vehicles\",\"subCategory\":\"Lifts\",\"pricingTier\":1,\"price\":5,\"defaultL\":10,\"defaultW\":4,\"defaultD\":6},"
            + "{\"filename\":\"Dumper\",\"category\":\"Vehicles\",\"subCategory\":\"Trucks\",\"pricingTier\":1,\"price\":8,\"defaultL\":20,\"defaultW\":8,\"defaultD\":9},"
            + "{\"filename\":\"Cone\",\"category\":\"Vehicles\",\"subCategory\":\"Trucks\",\"pricingTier\":0,\"price\":0,\"defaultL\":1,\"defaultW\":1,\"defaultD\":2},"
            + "{\"filename\":\"Oak\",\"category\":\"Trees and Shrubs\",\"subCategory\":\"\",\"pricingTier\":0,\"price\":0,\"defaultL\":5,\"defaultW\":5,\"defaultD\":20}]";

        const string Hardware = "[{\"type\":\"Shackle\",\"subType\":\"Bow\",\"filename\":\"Shackle_12\",\"name\":\"12t shackle\",\"graphicFilename\":\"Shackle12\",\"graphicSize\":1,\"size\":0.1,\"weight\":20,\"capacity\":12000,\"rotation\":0,\"angle\":0,\"width\":0.08}]";

        [Fact]
        public void The_catalogues_come_from_the_server_and_are_cached_for_the_next_start()
        {
            lock (Server.Store)
            {
                Server.Store.ObjectCatalogues["tester"] = Objects;
                Server.Store.RiggingHardware = Hardware;
            }
            OpenLiftPlanScene();
            ServerObjectsManager catalogues = IXTELIXSingleton<ServerObjectsManager>.Instance;
            Assert.True(EngineHost.RunUntil(() => catalogues.DTOObjects.Count == 4 && catalogues.RiggingHardwareDTOModels.Count == 1));
            Assert.Equal("Dumper", catalogues.DTOObjects[1].filename);
            Assert.Equal(12000f, catalogues.RiggingHardwareDTOModels[0].capacity);
            Assert.Equal(Objects, File.ReadAllText(Path.Combine(Application.persistentDataPath, "ObjectsDTO.json")));
            Assert.Equal(Hardware, File.ReadAllText(Path.Combine(Application.persistentDataPath, "RiggingHardwareDTOModels.json")));

            // A bundle that can't be had gives no object (the engine's missing bundle), and nothing is asked of any host.
            int before = Requests().Count;
            Assert.Null(AssetLoader.Instance.Get3DObject(URILibrary.GetJobsiteObjectsAssetURL("Forklift"), 1));
            EngineHost.RunFrames(5);
            Assert.Equal(before, Requests().Count);
        }

        // A search shows its hits under "Search Results"; their category, browsed after it, shows them under their own
        // subcategories again.
        [Fact]
        public void After_a_search_a_category_shows_its_objects_under_their_own_subcategories()
        {
            lock (Server.Store) { Server.Store.ObjectCatalogues["tester"] = Objects; }
            OpenLiftPlanScene();
            Assert.True(EngineHost.RunUntil(() => IXTELIXSingleton<ServerObjectsManager>.Instance.DTOObjects.Count == 4));
            GlobalSettings.MenuData.DTOObjects3DLP.LoadMenu();
            NovaEditors.DTOModels3DLP catalogue = null;
            Assert.True(EngineHost.RunUntil(() => (catalogue = Object.FindObjectOfType<NovaEditors.DTOModels3DLP>()) != null));
            string[] Headers() => catalogue.GetComponentsInChildren<Nova.ItemView>(true).Select(v => v.Visuals).OfType<DTOSubCategoryVisual>().Select(v => v.Header.Text).ToArray();

            catalogue.GetComponentsInChildren<NovaEditors.StringEditor>(true).Single(e => e.name == "Search").SetValue("dump", true);
            EngineHost.RunFrames(2);
            Assert.Equal(new[] { "Search Results" }, Headers());

            catalogue.GetComponentsInChildren<NovaSamples.UIControls.Dropdown>(true).First().SetValue((int)NovaEditors.DTOModels3DLP.DTOCategory.Vehicles);
            EngineHost.RunFrames(2);
            Assert.Equal(new[] { "Lifts", "Trucks" }, Headers());
        }

        [Fact]
        public void With_the_object_licence_expired_only_free_and_purchased_objects_can_be_added()
        {
            lock (Server.Store) { Server.Store.ObjectCatalogues["tester"] = Objects; }
            OpenLiftPlanScene();
            Assert.True(EngineHost.RunUntil(() => IXTELIXSingleton<ServerObjectsManager>.Instance.DTOObjects.Count == 4));

            GlobalSettings.MenuData.DTOObjects3DLP.LoadMenu();
            NovaEditors.DTOModels3DLP catalogue = Object.FindObjectOfType<NovaEditors.DTOModels3DLP>();
            Assert.NotNull(catalogue);
            Assert.True(EngineHost.RunUntil(() => Requests().Any(r => r.Path == "/API/Plan/PurchasedObjectInfo")));
            EngineHost.RunFrames(5);
            Assert.True(catalogue.GetComponentsInChildren<Transform>(true).First(t => t.name == "licenseMessageParent").gameObject.activeSelf);

            catalogue.GetComponentsInChildren<NovaSamples.UIControls.Dropdown>(true).First().SetValue((int)NovaEditors.DTOModels3DLP.DTOCategory.Vehicles);
            EngineHost.RunFrames(2);
            DTOButtonVisuals[] buttons = catalogue.GetComponentsInChildren<Nova.ItemView>(true).Select(v => v.Visuals).OfType<DTOButtonVisuals>().ToArray();
            Assert.Equal(3, buttons.Length);
            DTOButtonVisuals Button(string file) => buttons.Single(b => b.image.name == file + "Image");
            Assert.True(Button("Cone").addObjectButton.Interactable);
            Assert.False(Button("Forklift").addObjectButton.Interactable);
            Assert.True(Button("Forklift").purchaseButton.gameObject.activeSelf);
            Assert.Equal("Credits: 8", Button("Dumper").cost.Text);
            Assert.False(Button("Dumper").addObjectButton.Interactable);

            Button("Forklift").purchaseButton.SimulateClick();
            Assert.Contains(EngineHost.OpenedUrls, u => u.EndsWith("/Account/PurchaseCredits.aspx"));
        }
    }
}
