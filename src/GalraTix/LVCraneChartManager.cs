/*
 * Requests crane load charts from the server when enabled and answers capacity queries from them.
 * The request is sent through CommLineOut, which delivers the JSON to LoadCraneChartsFromServer to
 * fill craneCharts. Until that happens, DataLoaded returns false and GetCapacity returns 0.
 */
using UnityEngine;

using System.Collections.Generic;
using System.Linq;
using static BackendUIModel;

using IXTELIXWebCommunication;
using LitJson; 

namespace GalraTix
{
    public class LVCraneChartManager : MonoBehaviour
    {
        /// <summary>
        /// Matches the top-level JSON object, whose cranes array holds one chart per crane.
        /// </summary>
        private class CraneChartParameter
        {
            public List<CraneLoadChart> cranes;
        }

        private class CraneLoadChart
        {
            public int craneID; 
            public LoadChartData loadChart; 
        }

        public class LoadChartData
        {
            public LoadChartDescription description; 
            public List<LoadChartRow> row; 
        }

        private List<CraneLoadChart> craneCharts; 

        void OnEnable()
        {
            GetCraneDataFromTheServer();
        }

        public bool DataLoaded()
        {
            return craneCharts != null && craneCharts.Count > 0;
        }

        private void GetCraneDataFromTheServer()
        {
            IXTELIXSingleton<CommLineOut>.Instance.ReceiveDataFromServer(URILibrary.GetCraneCharts(), LoadCraneChartsFromServer);
        }

        /// <summary>
        /// Keeps rows whose boom length is greater than the crane's current boom length and whose
        /// boom angle is no more than the boom's local z rotation, then takes the shortest length,
        /// breaking ties by the highest angle. For example, with a 30 boom at 45, rows (35,40),
        /// (35,30) and (40,45) give (35,40).
        /// </summary>
        public float GetCapacity(int craneID)
        {
            LoadChartData chart = craneCharts?.Where(x => x.craneID == craneID).FirstOrDefault()?.loadChart;
            LVCraneData currentCrane = IXTELIXSingleton<LVCranesManager>.Instance.craneDatas[craneID];
            if (currentCrane == null || chart == null)
                return 0; 


            float boomLength = currentCrane.CalculateBoomLength(); 

            List<LoadChartRow> availableRows; 

            if (currentCrane.Jib == null)
                availableRows = chart.row.Where(x => x.boomLength > boomLength).Where(x => x.boomAngle <= currentCrane.Boom.transform.localEulerAngles.z).OrderBy(x => x.boomLength).ThenByDescending(x => x.boomAngle).ToList();
            else
                availableRows = chart.row.Where(x => x.boomLength > boomLength).Where(x => x.boomAngle <= currentCrane.Boom.transform.localEulerAngles.z).OrderBy(x => x.boomLength).ThenByDescending(x => x.boomAngle).ToList();

            if (availableRows == null || availableRows.Count == 0)
                return 0; 

            return availableRows.FirstOrDefault().capacity; 
        }

        private void LoadCraneChartsFromServer(string aParams)
        {
            // base is a C# keyword, so the key is renamed to Base before mapping.
            aParams = aParams.Replace("\"base\"", "\"Base\"");
            CraneChartParameter param = JsonMapper.ToObject<CraneChartParameter>(aParams);
            craneCharts = param.cranes;
        }

    }
}
