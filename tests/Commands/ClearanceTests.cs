using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

namespace Tests.Commands
{
    // Clearances between a crane's parts and the jobsite's objects (or another crane's parts), one label for the closest
    // point of each crane and level group.
    public class ClearanceTests : CommandTest
    {
        /// <summary>
        /// A 300 by 300 ft ground, 1 ft deep, under everything the clearance tests add.
        /// </summary>
        const string Ground = "AddObject: {\"Type\":\"Ground\",\"ID\":6,\"Parent\":\"Jobsite\",\"Length\":300,\"Width\":300,\"Depth\":1}";

        /// <summary>
        /// Crane number id: a base level at X = x, level 3 mounted 10 ft above it, and a 10 ft box
        /// part on level 3 with ID 20 + id. Those IDs keep clear of the ground's 6 and the
        /// obstructions' 30 and 31; Crane(5, 0) gives part 25.
        /// </summary>
        static string[] Crane(int id, float x)
        {
            return new[]
            {
                "AddCrane: {\"ID\":\"C" + id + "\"}",
                "AddCraneLevel: {\"ID\":\"C" + id + "_L1\",\"Parent\":\"C" + id + "\",\"Level\":1,\"X\":" + x + "}",
                "AddCraneLevel: {\"ID\":\"C" + id + "_L3\",\"Parent\":\"C" + id + "_L1\",\"Level\":3,\"Y\":10}",
                "AddObject: {\"Type\":\"Box\",\"ID\":" + (20 + id) + ",\"Parent\":\"C" + id + "_L3\",\"CraneID\":" + id + ",\"Length\":10,\"Width\":10,\"Depth\":10}"
            };
        }

        static string[] Labels()
        {
            // Sorted text, so the assertions do not depend on the order the labels were made in.
            return GameObject.Find("ClearanceDimenionsContainer").GetComponentsInChildren<ClearanceMeasurementDisplay>()
                .Select(d => d.name + " " + d.measurementText.text).OrderBy(t => t).ToArray();
        }

        [Fact]
        public void Clearances_to_the_world_measure_the_gap_from_each_crane_level_and_follow_an_edited_object()
        {
            // Crane part and box 30 are both 10 ft wide, 30 ft apart at their centres: a gap of 30
            // - 5 - 5 = 20 ft, 240".
            Run(Crane(0, 0).Prepend(Ground).Append("AddObject: {\"Type\":\"Box\",\"ID\":30,\"Parent\":\"Jobsite\",\"X\":30,\"Y\":10,\"Length\":10,\"Width\":10,\"Depth\":10}").ToArray());
            ClearanceChecker checker = Object.FindObjectOfType<ClearanceChecker>();
            // Hidden clearances are not measured.
            Assert.Empty(Labels());

            int updates = 0;
            System.Action onUpdated = () => updates++;
            // The event is static and outlives the test, so the handler comes off in finally even
            // when an assertion fails.
            ClearanceChecker.ClearancesToWorldUpdated += onUpdated;
            try
            {
                checker.ToggleClearances(true);
                Assert.Equal(new[] { "Tower 0 240\"" }, Labels());
                // Turning the clearances on measures once.
                Assert.Equal(1, updates);

                Run("EditObject: {\"ID\":30,\"X\":40}");
                // Extra frames while the handler is still attached, so the edit's update is
                // counted.
                EngineHost.RunFrames(2);
            }
            finally
            {
                ClearanceChecker.ClearancesToWorldUpdated -= onUpdated;
            }

            Assert.Empty(Errors);
            // Box 30 moved to X = 40: a gap of 40 - 5 - 5 = 30 ft, 360".
            Assert.Equal(new[] { "Tower 0 360\"" }, Labels());
            Assert.Equal(2, updates);
            ClearanceMeasurementDisplay label = GameObject.Find("ClearanceDimenionsContainer").GetComponentInChildren<ClearanceMeasurementDisplay>();
            // The label sits in the middle of the gap: from 5 to 35 ft is X = 20, at the part's
            // height of 10 ft.
            Near(new Vector3(M(20), M(10), 0), label.transform.position);
        }

        // A removed obstruction takes its label with it: the next closest one is measured at once.
        [Fact]
        public void Removing_the_closest_obstruction_measures_the_next_one()
        {
            // Box 31 at X = -45 is farther away: a gap of 45 - 5 - 5 = 35 ft, 420".
            Run(Crane(0, 0).Prepend(Ground).Concat(new[]
            {
                "AddObject: {\"Type\":\"Box\",\"ID\":30,\"Parent\":\"Jobsite\",\"X\":30,\"Y\":10,\"Length\":10,\"Width\":10,\"Depth\":10}",
                "AddObject: {\"Type\":\"Box\",\"ID\":31,\"Parent\":\"Jobsite\",\"X\":-45,\"Y\":10,\"Length\":10,\"Width\":10,\"Depth\":10}"
            }).ToArray());
            Object.FindObjectOfType<ClearanceChecker>().ToggleClearances(true);
            Assert.Equal(new[] { "Tower 0 240\"" }, Labels());

            Run("RemoveObject: {\"ID\":30}");

            Assert.Empty(Errors);
            Assert.Equal(new[] { "Tower 0 420\"" }, Labels());
        }

        // Cranes are measured by their own numbers, whichever they are.
        [Fact]
        public void A_crane_not_numbered_from_0_gets_its_clearances()
        {
            Run(Crane(5, 0).Prepend(Ground).Append("AddObject: {\"Type\":\"Box\",\"ID\":30,\"Parent\":\"Jobsite\",\"X\":30,\"Y\":10,\"Length\":10,\"Width\":10,\"Depth\":10}").ToArray());

            Object.FindObjectOfType<ClearanceChecker>().ToggleClearances(true);

            Assert.Empty(Errors);
            // Crane(5, 0) names its part 25 with CraneID 5; the label carries the 5.
            Assert.Equal(new[] { "Tower 5 240\"" }, Labels());
        }

        // Levels 4 to 7 are one group: of the slewing part and the counter-jib part only the closer one gets a label; the base
        // is a group of its own.
        [Fact]
        public void Each_level_group_of_a_crane_gets_the_label_of_its_closest_part()
        {
            // Box 30 at X = 40: part 24 (centred on the tower) is 40 - 5 - 5 = 30 ft away, part 25
            // (10 ft out on level 5) is 40 - 10 - 5 = 25 ft from its side... measured as 20 ft to
            // its edge at 15 ft from 35, so 240", and wins the level 4 to 7 group. The base part
            // at X = 0 gives 360".
            Run(Ground,
                "AddCrane: {\"ID\":\"C0\"}",
                "AddCraneLevel: {\"ID\":\"C0_L1\",\"Parent\":\"C0\",\"Level\":1}",
                "AddCraneLevel: {\"ID\":\"C0_L4\",\"Parent\":\"C0_L1\",\"Level\":4,\"Y\":10}",
                "AddCraneLevel: {\"ID\":\"C0_L5\",\"Parent\":\"C0_L4\",\"Level\":5}",
                "AddObject: {\"Type\":\"Box\",\"ID\":21,\"Parent\":\"C0_L1\",\"CraneID\":0,\"Length\":10,\"Width\":10,\"Depth\":10}",
                "AddObject: {\"Type\":\"Box\",\"ID\":24,\"Parent\":\"C0_L4\",\"CraneID\":0,\"Length\":10,\"Width\":10,\"Depth\":10}",
                "AddObject: {\"Type\":\"Box\",\"ID\":25,\"Parent\":\"C0_L5\",\"CraneID\":0,\"X\":10,\"Length\":10,\"Width\":10,\"Depth\":10}",
                "AddObject: {\"Type\":\"Box\",\"ID\":30,\"Parent\":\"Jobsite\",\"X\":40,\"Y\":10,\"Length\":10,\"Width\":10,\"Depth\":10}");

            Object.FindObjectOfType<ClearanceChecker>().ToggleClearances(true);

            Assert.Empty(Errors);
            Assert.Equal(new[] { "Base 0 360\"", "Counterjib 0 240\"" }, Labels());
        }

        [Fact]
        public void Clearances_between_cranes_measure_each_crane_to_the_others_parts()
        {
            // No ground here: crane 2 stands 30 ft from crane 1, a gap of 20 ft (240") measured
            // from each side.
            Run(Crane(1, 0).Concat(Crane(2, 30)).ToArray());
            int updates = 0;
            System.Action onUpdated = () => updates++;
            ClearanceToCraneChecker.ClearancesToCranesUpdated += onUpdated;
            try
            {
                Object.FindObjectOfType<ClearanceToCraneChecker>().ToggleClearances(true);
            }
            finally
            {
                ClearanceToCraneChecker.ClearancesToCranesUpdated -= onUpdated;
            }

            Assert.Empty(Errors);
            Assert.Equal(new[] { "Tower 1 240\"", "Tower 2 240\"" }, Labels());
            // One update covers both cranes' labels.
            Assert.Equal(1, updates);
        }
    }
}
