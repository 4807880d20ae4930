using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

namespace Tests.Commands
{
    // Jobsite objects from the server's command lines: added, edited, removed, cleared, duplicated.
    public class ObjectCommandTests : CommandTest
    {
        [Fact]
        public void AddObject_puts_each_type_under_the_Jobsite_in_metres_with_Z_flipped()
        {
            // ObjectCreated is raised once for each object the script creates, in creation order;
            // the list is checked at the end of this test.
            var created = new List<GameObject>();
            System.Action<GameObject, BaseObjectSettingsParameter> onCreated = (go, s) => created.Add(go);
            // The event is static, so the handler is taken off in finally even if Run throws;
            // otherwise it would keep collecting in later tests.
            AddObjectCommand.ObjectCreated += onCreated;
            try
            {
                // The order of these lines matters. Complex 10 must exist before box 11 names "10"
                // as its parent, and it is completed only after its part. Both crane levels must
                // exist before the support line names levels 4 and 9.
                Run("AddObject: {\"Type\":\"Box\",\"ID\":1,\"Parent\":\"Jobsite\",\"X\":10,\"Y\":5,\"Z\":20,\"Length\":10,\"Width\":20,\"Depth\":30,\"strColor\":\"#FF0000\"}",
                    "AddObject: {\"Type\":\"Cylinder\",\"ID\":2,\"Parent\":\"Jobsite\",\"X\":-10,\"Z\":-10,\"Size\":20,\"Radius\":5}",
                    "AddObject: {\"Type\":\"ZCylinder\",\"ID\":3,\"Parent\":\"Jobsite\",\"Size\":20,\"Radius\":5}",
                    "AddObject: {\"Type\":\"Sphere\",\"ID\":4,\"Parent\":\"Jobsite\",\"Y\":10,\"Radius\":2}",
                    "AddObject: {\"Type\":\"Text\",\"ID\":5,\"Parent\":\"Jobsite\",\"X\":1,\"Z\":1,\"TextToDisplay\":\"North gate\",\"Size\":12}",
                    "AddObject: {\"Type\":\"Ground\",\"ID\":6,\"Parent\":\"Jobsite\",\"Length\":100,\"Width\":50,\"Depth\":1}",
                    "AddObject: {\"Type\":\"Pen\",\"ID\":7,\"Parent\":\"Jobsite\",\"LineRendererPositions\":[{\"X\":0,\"Y\":0,\"Z\":0},{\"X\":10,\"Y\":0,\"Z\":10}]}",
                    "AddObject: {\"Type\":\"Map\",\"ID\":8,\"Parent\":\"Jobsite\",\"Length\":300,\"Width\":300,\"Depth\":1,\"Latitude\":45.5,\"Longitude\":-73.5}",
                    "AddObject: {\"Type\":\"Verts\",\"ID\":9,\"Parent\":\"Jobsite\",\"Length\":20,\"Width\":10,\"Depth\":10,\"StartingSize\":{\"X\":10,\"Y\":10,\"Z\":10},\"VertPoints\":[{\"X\":0,\"Y\":0,\"Z\":0},{\"X\":1,\"Y\":0,\"Z\":0},{\"X\":0,\"Y\":1,\"Z\":0}],\"VertNormals\":[{\"X\":0,\"Y\":0,\"Z\":1},{\"X\":0,\"Y\":0,\"Z\":1},{\"X\":0,\"Y\":0,\"Z\":1}],\"VertTris\":[0,1,2],\"Colors\":[\"#808080FF\"]}",
                    "AddObject: {\"Type\":\"Complex\",\"ID\":10,\"Parent\":\"Jobsite\",\"X\":50}",
                    "AddObject: {\"Type\":\"Box\",\"ID\":11,\"Parent\":\"10\",\"X\":2,\"Length\":4,\"Width\":4,\"Depth\":4}",
                    "CompleteComplexObject: {\"ID\":10}",
                    "AddCrane: {\"ID\":\"C0\"}",
                    "AddCraneLevel: {\"ID\":\"C0_L4\",\"Parent\":\"C0\",\"Level\":4,\"Y\":10}",
                    "AddCraneLevel: {\"ID\":\"C0_L9\",\"Parent\":\"C0_L4\",\"Level\":9,\"X\":30,\"Y\":40}",
                    "AddObject: {\"Type\":\"SupportLine\",\"ID\":13,\"Parent\":\"C0\",\"CraneID\":0,\"Level1\":\"4\",\"Level2\":\"9\",\"PartsOfLine\":2,\"Sheave1Radius\":1,\"Sheave2Radius\":1}",
                    "AddObject: {\"Type\":\"Dimension\",\"ID\":12,\"Parent\":\"Jobsite\",\"X1\":0,\"Y1\":0,\"Z1\":0,\"X2\":30,\"Y2\":0,\"Z2\":40,\"Text\":\"@A 1#\"}");
            }
            finally
            {
                AddObjectCommand.ObjectCreated -= onCreated;
            }

            Assert.Empty(Errors);
            GameObject box = Obj("1");
            Assert.Equal(Jobsite.Instance.transform, box.transform.parent);
            // Server X and Y keep their sign, and Z is negated: Z 20 comes out as -M(20).
            Near(new Vector3(M(10), M(5), -M(20)), box.transform.position);
            // Length, Depth and Width go to x, y and z: 10, 30 and 20.
            Near(new Vector3(M(10), M(30), M(20)), box.transform.localScale);
            Assert.Equal(Color.red, box.GetComponent<Renderer>().material.color);
            Assert.Equal((int)ObjectLayer.OBSTRUCTION, box.layer);

            // Server X -10 and Z -10 land at -M(10) and +M(10) once Z is flipped.
            Near(new Vector3(-M(10), 0, M(10)), Obj("2").transform.position);
            Near(new Vector3(M(10), M(10), M(10)), Obj("2").transform.localScale);
            Assert.NotNull(Obj("3").GetComponent<ZCylinderObjectLogic>());
            // Radius 2 gives a diameter of 4 on every axis.
            Near(new Vector3(M(4), M(4), M(4)), Obj("4").transform.localScale);
            Assert.Equal("North gate", Obj("5").GetComponentInChildren<TextMeshPro>().text);
            Assert.Equal("Text", Obj("5").tag);
            Assert.Equal("GroundObject", Obj("6").tag);
            // Ground uses the same axis order as the box: Length 100 on x, Depth 1 on y, Width 50
            // on z.
            Near(new Vector3(M(100), M(1), M(50)), Obj("6").transform.localScale);
            Assert.Equal(2, Obj("7").GetComponent<LineRenderer>().positionCount);
            Assert.NotNull(Obj("8").GetComponent<MapObjectLogic>());
            // The map reports its settings back to the page, with ShowBuildings false.
            Assert.Contains(PageCalls(), c => c.StartsWith("ObjectSettingEdited({\"ID\":8,\"ShowBuildings\":false"));
            // A vert object's scale is its size over StartingSize, and the size is not converted:
            // 20/10, 10/10, 10/10 give (2, 1, 1).
            Near(new Vector3(2, 1, 1), Obj("9").transform.localScale);
            Assert.Equal(3, Obj("9").GetComponent<MeshFilter>().sharedMesh.vertexCount);
            Assert.Equal(Obj("10").transform, Obj("11").transform.parent);
            // CompleteComplexObject is what sets Merged.
            Assert.True(Obj("10").GetComponent<ComplexObjectLogic>().Merged);

            // A support line of two parts is two ropes from the sheave on level 4 to the one on level 9 (50 ft apart).
            Transform[] ropes = Obj("13").GetComponentsInChildren<Transform>().Where(t => t.name == "13_1_line").ToArray();
            Assert.Equal(2, ropes.Length);
            // Level 9 sits at X 30, Y 40 from level 4, so the sheaves are 50 apart (30-40-50).
            // Each rope's y scale times 2 must match that, to two decimals.
            Assert.All(ropes, r => Assert.Equal(M(50), r.localScale.y * 2, 2));

            // A dimension is a label of the distance between its two points, outside the jobsite.
            GameObject dimension = GameObject.Find("12");
            // The distance from (0,0,0) to (30,0,40) is 50. The label's suffix "@A 1#" shows
            // without its space and '#'.
            Assert.Equal("50 ft@A1", dimension.GetComponent<CustomDimensionMeasurementDisplay>().measurementText.text);
            // The dimension is registered with the dimensions manager exactly once.
            Assert.Single(IXTELIXSingleton<MeasuringToolDimensionsManager>.Instance.customDimensions);

            Assert.Equal(new[] { "1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "11", "13" }, created.Select(g => g.name).ToArray());
        }
        /// <summary>
        /// A plain box without a colour, shared by the tests below.
        /// </summary>
        const string Box = "AddObject: {\"Type\":\"Box\",\"ID\":1,\"Parent\":\"Jobsite\",\"X\":10,\"Y\":5,\"Z\":20,\"Length\":10,\"Width\":20,\"Depth\":30}";

        [Fact]
        public void EditObject_moves_and_resizes_only_what_it_names_and_raises_ObjectEdited()
        {
            Run(Box);
            var edited = new List<BaseObjectSettingsParameter>();
            System.Action<GameObject, BaseObjectSettingsParameter> onEdited = (go, s) => edited.Add(s);
            EditObjectCommand.ObjectEdited += onEdited;
            try
            {
                // Only X and Length are named, so Y, Z, Width and Depth must keep their values.
                Run("EditObject: {\"ID\":1,\"X\":20,\"Length\":40}");
            }
            finally
            {
                EditObjectCommand.ObjectEdited -= onEdited;
            }

            Assert.Empty(Errors);
            // X moves from 10 to 20; Y 5 and the flipped Z 20 are unchanged.
            Near(new Vector3(M(20), M(5), -M(20)), Obj("1").transform.position);
            Near(new Vector3(M(40), M(30), M(20)), Obj("1").transform.localScale);
            // One edit line raises one ObjectEdited, carrying the edited object's settings.
            Assert.Single(edited);
            Assert.Equal(1, edited[0].ID);
        }

        // A flat vert object (a roof plane: no starting height, so no depth either) keeps a height scale of 1.
        [Fact]
        public void AddObject_of_a_flat_vert_object_keeps_a_finite_scale()
        {
            Run("AddObject: {\"Type\":\"Verts\",\"ID\":9,\"Parent\":\"Jobsite\",\"Length\":20,\"Width\":10,\"Depth\":0,\"StartingSize\":{\"X\":10,\"Y\":0,\"Z\":10},\"VertPoints\":[{\"X\":0,\"Y\":0,\"Z\":0},{\"X\":1,\"Y\":0,\"Z\":0},{\"X\":0,\"Y\":0,\"Z\":1}],\"VertNormals\":[{\"X\":0,\"Y\":1,\"Z\":0},{\"X\":0,\"Y\":1,\"Z\":0},{\"X\":0,\"Y\":1,\"Z\":0}],\"VertTris\":[0,2,1],\"Colors\":[\"#808080FF\"]}");

            Assert.Empty(Errors);
            // Depth 0 over a starting height of 0 would be 0/0; the y scale stays 1 instead.
            Near(new Vector3(2, 1, 1), Obj("9").transform.localScale);
        }

        // An edit that comes before its object waits for it, then applies.
        [Fact]
        public void EditObject_waits_for_an_object_that_is_not_there_yet()
        {
            Run("EditObject: {\"ID\":1,\"Y\":50}");
            // The edit alone creates nothing.
            Assert.Null(Obj("1"));
            Run(Box);
            // The waiting edit's Y 50 replaces the box line's Y 5; X and Z still come from the box
            // line.
            Near(new Vector3(M(10), M(50), -M(20)), Obj("1").transform.position);
        }

        [Fact]
        public void RemoveObject_and_RemoveCrane_take_objects_cranes_and_dimensions_out_and_raise_ObjectRemoved()
        {
            Run(Box,
                "AddCrane: {\"ID\":\"C0\"}",
                "AddCraneLevel: {\"ID\":\"C0_L1\",\"Parent\":\"C0\",\"Level\":1}",
                "AddObject: {\"Type\":\"Dimension\",\"ID\":12,\"Parent\":\"Jobsite\",\"X2\":10,\"Text\":\"@A 1#\"}");
            int removed = 0;
            System.Action onRemoved = () => removed++;
            RemoveObjectCommand.ObjectRemoved += onRemoved;
            try
            {
                // ID 99 names nothing, and Errors must stay empty, so an unknown ID is not
                // reported.
                Run("RemoveObject: {\"ID\":1}", "RemoveCrane: {\"ID\":\"C0\"}", "RemoveObject: {\"ID\":12}", "RemoveObject: {\"ID\":99}");
            }
            finally
            {
                RemoveObjectCommand.ObjectRemoved -= onRemoved;
            }

            Assert.Empty(Errors);
            Assert.Null(Obj("1"));
            Assert.Null(Obj("C0"));
            Assert.Null(GameObject.Find("12"));
            Assert.Empty(IXTELIXSingleton<MeasuringToolDimensionsManager>.Instance.customDimensions);
            // Only the object and the crane count as removed: a dimension or an unknown ID raises nothing.
            Assert.Equal(2, removed);
        }

        [Fact]
        public void ClearSubObjects_moves_a_complex_objects_parts_into_a_hidden_holder_until_it_is_completed_again()
        {
            Run("AddObject: {\"Type\":\"Complex\",\"ID\":10,\"Parent\":\"Jobsite\"}",
                "AddObject: {\"Type\":\"Box\",\"ID\":11,\"Parent\":\"10\"}",
                "CompleteComplexObject: {\"ID\":10}");

            // The complex object was completed (merged) before it is cleared.
            Run("ClearSubObjects: {\"ID\":10}");

            Assert.Empty(Errors);
            GameObject complex = Obj("10");
            Assert.Equal(0, complex.transform.childCount);
            Assert.False(complex.GetComponent<ComplexObjectLogic>().Merged);
            // The cleared parts sit in the first child of MasterCleared, which is kept inactive.
            Transform holder = IXTELIXSingleton<IXTELIXSceneManager>.Instance.MasterCleared.transform.GetChild(0);
            Assert.False(holder.gameObject.activeSelf);
            Assert.Equal("11", holder.GetChild(0).name);

            Run("AddObject: {\"Type\":\"Box\",\"ID\":13,\"Parent\":\"10\"}", "CompleteComplexObject: {\"ID\":10}");
            // The complex's first child is the new part 13, so cleared part 11 does not come back.
            Assert.Equal("13", complex.transform.GetChild(0).name);
            Assert.True(complex.GetComponent<ComplexObjectLogic>().Merged);
        }

        // The jobsite panel's duplicate: copies spaced along x, each with a new ID, reported to the page and selected.
        [Fact]
        public void Duplicating_an_object_makes_spaced_copies_and_reports_each_to_the_page()
        {
            Run(Box);
            // Two copies, X_BACKWARD, spaced 15 apart.
            Obj("1").GetComponent<BasicObjectLogic>().DuplicateJobsiteObject((int)DuplicateManager.DuplicateDir.X_BACKWARD, 2, 15);
            EngineHost.RunFrames(20);

            Assert.Empty(Errors);
            List<GameObject> copies = Jobsite.Instance.GetComponentsInChildren<BoxObjectLogic>().Select(b => b.gameObject).Where(g => g.name != "1").ToList();
            Assert.Equal(2, copies.Count);
            // Each copy is 15 further along x than the one before: 10 + 15 = 25, then 40. X is not
            // flipped.
            Near(new Vector3(M(25), M(5), -M(20)), copies[0].transform.position);
            Near(new Vector3(M(40), M(5), -M(20)), copies[1].transform.position);
            Near(Obj("1").transform.localScale, copies[1].transform.localScale);
            foreach (GameObject copy in copies)
            {
                // A copy's name is its new ID, parsed as an int.
                Assert.Equal(int.Parse(copy.name), copy.GetComponent<BasicObjectLogic>().Settings.ID);
                Assert.Contains(PageCalls(), c => c.StartsWith("BoxScalingFinished(") && c.Contains("\"ID\":" + copy.name + ","));
            }
            // The original stays where it was.
            Near(new Vector3(M(10), M(5), -M(20)), Obj("1").transform.position);
        }

        // The jobsite menu's duplicate fields hold feet: two copies 12 ft apart of a box at X -20 stand at -8 and 4.
        [Fact]
        public void The_jobsite_menus_duplicate_buttons_space_the_copies_by_the_feet_typed()
        {
            Run("SetViewMode: {\"ViewMode\":4}", "AddObject: {\"Type\":\"Box\",\"ID\":1,\"Parent\":\"Jobsite\",\"X\":-20,\"Length\":4,\"Width\":4,\"Depth\":4}");
            // The box is selected and edited so the jobsite panel holds it before the duplicate
            // fields are typed.
            Run("SelectObject: {\"ID\":\"1\"}", "EditObject: {\"ID\":1}");
            Assert.Null(Player.UserInput.Type("SpaceBetween", "12"));
            Assert.Null(Player.UserInput.Type("Copies", "2"));
            Assert.Null(Player.UserInput.Click("DuplicateObjectXBackButton"));
            EngineHost.RunFrames(20);

            Assert.Empty(Errors);
            // X is read from each copy's BoxScalingFinished JSON. The invariant culture keeps '.'
            // as the decimal point on any machine.
            double[] xs = PageCalls().Where(c => c.StartsWith("BoxScalingFinished(") && !c.Contains("\"ID\":1,"))
                .Select(c => double.Parse(LitJson.JsonMapper.ToObject(c.Substring("BoxScalingFinished(".Length).TrimEnd(';', ')'))["X"].ToString(), System.Globalization.CultureInfo.InvariantCulture)).ToArray();
            Assert.Equal(2, xs.Length);
            // -20 + 12 = -8, then -8 + 12 = 4.
            Assert.Equal(-8, xs[0], 2);
            Assert.Equal(4, xs[1], 2);
        }
    }
}
