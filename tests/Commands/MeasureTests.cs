using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests.Commands
{
    // The measuring tool: two clicks on the scene send the dimension to the page, whose echo draws it.
    public class MeasureTests : CommandTest
    {
        [Fact]
        public void Two_clicks_on_the_ground_send_a_dimension_to_the_page_and_its_echo_is_drawn()
        {
            Run("SetViewMode: {\"ViewMode\":0}", "AddObject: {\"Type\":\"Ground\",\"ID\":6,\"Parent\":\"Jobsite\",\"Length\":200,\"Width\":200,\"Depth\":2}");
            Camera camera = IXTELIXSingleton<IXTELIXSceneManager>.Instance.SceneCamera;
            // 30 m up, looking straight down (a 90° turn about X points the camera at -Y).
            camera.transform.position = new Vector3(0, 30, 0);
            camera.transform.rotation = Quaternion.Euler(90, 0, 0);
            DrawMeasurement tool = Object.FindObjectOfType<DrawMeasurement>();

            tool.StartAction();
            // The 2 ft deep ground has its top at 1 ft, the height both clicks aim at.
            Click(camera.WorldToScreenPoint(new Vector3(0, M(1), 0)));
            // Scene Z = -M(40) is a Z of 40 in the page's figures: the dimension is 30 by 40, 50
            // ft long.
            Click(camera.WorldToScreenPoint(new Vector3(M(30), M(1), -M(40))));

            // RunUntil, since the page call may reach the server only after some frames.
            Assert.True(EngineHost.RunUntil(() => PageCalls().Any(c => c.StartsWith("CustomDimensionFinished("))));
            Assert.Empty(Errors);
            string call = PageCalls().Single(c => c.StartsWith("CustomDimensionFinished("));
            // The JSON between "CustomDimensionFinished(" and the trailing ");".
            LitJson.JsonData data = LitJson.JsonMapper.ToObject(call.Substring("CustomDimensionFinished(".Length).TrimEnd(';', ')'));
            Assert.Equal(30.0, Num(data["EndX"]), 1);
            Assert.Equal(40.0, Num(data["EndZ"]), 1);
            Assert.Equal(1.0, Num(data["StartY"]), 1);
            // Nothing is drawn until the server's echo comes back.
            Assert.Null(GameObject.Find("DimensionSphere(Clone)"));

            // The server answers with the dimension as an object line.
            Run("AddObject: {\"Type\":\"Dimension\",\"ID\":" + (int)data["ID"] + ",\"Parent\":\"Jobsite\",\"X1\":0,\"Y1\":1,\"Z1\":0,\"X2\":30,\"Y2\":1,\"Z2\":40,\"Text\":\"@A 1#\"}");
            MeasuringToolDimensionsManager.CustomDimension dimension = IXTELIXSingleton<MeasuringToolDimensionsManager>.Instance.customDimensions.Single();
            // 50 ft, the length from (0,1,0) to (30,1,40).
            Assert.Equal("50 ft@A1", dimension.measurementDisplay.measurementText.text);
        }

        // Turned off after its first click, the tool leaves no sphere behind; turned on again, one click only starts a new line.
        [Fact]
        public void The_tool_turned_off_after_its_first_click_starts_afresh()
        {
            Run("SetViewMode: {\"ViewMode\":0}", "AddObject: {\"Type\":\"Ground\",\"ID\":6,\"Parent\":\"Jobsite\",\"Length\":200,\"Width\":200,\"Depth\":2}");
            Camera camera = IXTELIXSingleton<IXTELIXSceneManager>.Instance.SceneCamera;
            camera.transform.position = new Vector3(0, 30, 0);
            camera.transform.rotation = Quaternion.Euler(90, 0, 0);
            DrawMeasurement tool = Object.FindObjectOfType<DrawMeasurement>();

            tool.ToggleAction();
            Click(camera.WorldToScreenPoint(new Vector3(0, M(1), 0)));
            tool.ToggleAction();
            EngineHost.RunFrames(2);
            // Turning the tool off after one click removes its first point's sphere.
            Assert.Null(GameObject.Find("DimensionSphere(Clone)"));

            tool.ToggleAction();
            Click(camera.WorldToScreenPoint(new Vector3(M(30), M(1), -M(40))));
            EngineHost.RunFrames(5);
            Assert.Empty(Errors);
            // Turned on again, the tool counts this click as a first one and sends nothing.
            Assert.DoesNotContain(PageCalls(), c => c.StartsWith("CustomDimensionFinished("));
        }

        // A measured dimension comes back under the Jobsite with the tool's ID, int.MaxValue: copies made after it still take
        // the next IDs of the jobsite's objects.
        [Fact]
        public void Objects_copied_after_a_measurement_take_the_next_IDs()
        {
            // The dimension takes int.MaxValue; one past it would overflow, yet the copies take 2
            // and 3.
            Run("AddObject: {\"Type\":\"Box\",\"ID\":1,\"Parent\":\"Jobsite\"}",
                "AddObject: {\"Type\":\"Dimension\",\"ID\":2147483647,\"Parent\":\"Jobsite\",\"X2\":30,\"Text\":\"@A 1#\"}");
            Obj("1").GetComponent<BasicObjectLogic>().DuplicateJobsiteObject((int)DuplicateManager.DuplicateDir.X_BACKWARD, 2, 10);
            EngineHost.RunFrames(20);

            Assert.Empty(Errors);
            Assert.NotNull(Obj("2"));
            Assert.NotNull(Obj("3"));
            // The page is told of the copy with ID 3.
            Assert.Contains(PageCalls(), c => c.StartsWith("BoxScalingFinished(") && c.Contains("\"ID\":3,"));
        }

        // A change of units writes a dimension's label again in the new units, with its name.
        [Fact]
        public void A_dimensions_label_follows_a_change_of_units()
        {
            Run("AddObject: {\"Type\":\"Dimension\",\"ID\":12,\"Parent\":\"Jobsite\",\"X2\":30,\"Z2\":40,\"Text\":\"@A 1#\"}");
            Run("EditSettings: {\"Units\":1}");

            Assert.Empty(Errors);
            // 50 ft * 0.3048 = 15.24 m, shown to one decimal.
            Assert.Equal("15.2 m@A1", GameObject.Find("12").GetComponent<CustomDimensionMeasurementDisplay>().measurementText.text);
        }

        static double Num(LitJson.JsonData value)
        {
            // Invariant culture, since JSON numbers always use '.' whatever the machine's culture.
            return double.Parse(value.ToString(), System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Two frames of hovering, one pressed, then two more after the release, as a user clicks.
        /// </summary>
        static void Click(Vector3 screen)
        {
            Input.mousePosition = new Vector3(screen.x, screen.y, 0);
            EngineHost.RunFrames(2);
            Input.SetMouseButton(0, true);
            EngineHost.RunFrames(1);
            Input.SetMouseButton(0, false);
            EngineHost.RunFrames(2);
        }
    }
}
