using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests.Panels
{
    // The menus' own posts beside their page: a button or toggle that sends something to a second address (a load or
    // rigging type, obstruction types, a worksheet reset ...) and the menu it leads to.
    public class PanelActionTests : PanelTest
    {
        // menu, its address, server body (' for "; none held if empty), the user's action ("click:Button" / "toggle:Editor=true"),
        // the request it makes ("POST Address" / "GET Address"), the body's values ("path=value;..."), the menu it opens
        public static TheoryData<string, string, string, string, string, string, string> Actions => new TheoryData<string, string, string, string, string, string, string>
        {
            { "QLSPg1", "QuickLiftSetupPg1", "{'loadShape':-1,'height':{},'width':{},'length':{},'diameter':{},'size':{}}",
                "click:CreateLoadBox", "POST LoadType", "loadType=" + (int)LoadPlanSettings.LoadTypes.CreateBox, "" },
            { "QLSPg1", "QuickLiftSetupPg1", "{'loadShape':-1,'loadWeight':700,'height':{},'width':{},'length':{},'diameter':{},'size':{}}",
                "click:Panel", "POST QuickLiftSetupPg1", "loadWeight=700", "" },
            { "QLSPg2", "QuickLiftSetupPg2", "{'riggingType':-1}", "click:FourSlings", "POST RiggingType", "riggingType=2", "" },
            { "QLSPg3", "QuickLiftSetupPg3", "{'jobsiteType':1}", "click:QSJob2", "POST QuickLiftSetupPg3", "jobsiteType=3", "" },
            { "QLSPg4", "QuickLiftSetupPg4", "{'rearObstruction':true}", "toggle:LeftObstruction=true", "POST ObstructionTypes", "leftObstruction=true;rearObstruction=true", "" },
            { "ALSetupPg3", "AdvancedLiftSetupPg3", "{'errorMessage':''}", "click:FourSlingButton", "POST AdvancedLiftSetupPg3", "riggingType=2", "ALSetupPg4" },
            { "QuickCraneSetup", "QuickLoadWeight", "{'loadWeight':5000,'loadHeight':20,'liftRadius':35}", "click:SearchNow", "POST QuickLoadWeight", "loadWeight=5000", "SearchSetupPg1" },
            { "QuickCraneSetup", "QuickLoadWeight", "{'loadWeight':5000,'loadHeight':20,'liftRadius':35}", "click:ChooseCrane", "POST QuickLoadWeight", "liftRadius=35", "CraneConfiguration" },
            { "CriticalLiftWorksheet", "CurrentWorksheet", Worksheets, "click:ResetCraneInfo", "POST ResetWorksheet", "reset=2", "" },
            { "CriticalLiftWorksheet", "CurrentWorksheet", Worksheets, "click:CreateANewWorksheetButton", "GET CreateWorksheet", "", "" },
            { "Print", "PrintSetup", "{'layout':0,'title':'Roof lift','cranePrintInfo':[],'showCraneLoadsLink':{'text':''}}", "click:nextButton", "POST PrintSetup", "title=Roof lift", "PrintCapture" },
            { "Print", "PrintSetup", "{'layout':0,'cranePrintInfo':[],'showCraneLoadsLink':{'text':''}}", "click:criticalLiftWorksheetButton", "GET CurrentWorksheet", "", "CriticalLiftWorksheet" },
            { "SnapShots", "SnapShot", "{'loadSnapShot':{'listText':['None','North view'],'selectedIndex':0},'deleteSnapShot':{'listText':['None','North view'],'selectedIndex':0}}",
                "click:SaveSnapshotButton", "POST SnapShot", "create=true", "" },
            { "LoadPage", "LoadProps", "{'loadType':1,'imageList':{'listText':['none']}}", "click:ImportRiggingDesignButton", "GET ImportRiggingSettings", "", "ImportRigging" },
            { "LiftSimulation", "LiftSimulation", "{'canEditLoadContols':true}", "click:SetUpTiltUpliftButton", "POST LiftSimulation", "canEditLoadContols=true", "TiltUpLift" },
            { "MultiCraneLift", "MultiCraneLift", MultiCrane, "click:RotateLoadButton", "POST MultiCraneLiftSwapXZ", "pickPoint0.x=1;pickPoint0.z=3;crane0List.selectedIndex=1", "" },
            // A new plan's (the server holds no multi-crane lift for it: no crane chosen).
            { "MultiCraneLift", "MultiCraneLift", "", "click:ConvertLoadButton", "POST MultiCraneLiftSwapZCylinder", "crane0List.selectedIndex=0;crane2List.selectedIndex=0", "" },
        };

        /// <summary>
        /// Two sheets, with the first one chosen.
        /// </summary>
        const string Worksheets = "{'worksheetNames':['North','South'],'currentWorksheetIndex':0}";
        /// <summary>
        /// The third crane list starts with a 'None' entry and has it selected.
        /// </summary>
        const string MultiCrane = "{'crane0List':{'listText':['C0','C1'],'selectedIndex':1},'pickPoint0':{'x':1,'y':2,'z':3},'rotateWithBoom':true,"
            + "'crane1List':{'listText':['C0','C1'],'selectedIndex':0},'crane2List':{'listText':['None','C0','C1'],'selectedIndex':0}}";

        [Theory]
        [MemberData(nameof(Actions))]
        public void A_menus_own_action_reaches_its_address_and_leads_on(string menu, string address, string body, string action, string request, string values, string next)
        {
            // An empty body seeds nothing, so the server holds no data for that address (a new
            // plan). The quotes are turned into JSON's double quotes.
            if (body.Length > 0) Seed(address, body.Replace('\'', '"'));
            GameObject panel = OpenMenu(menu, address);
            // The request is "METHOD Address". The address must contain no space.
            string method = request.Split(' ')[0], target = request.Split(' ')[1];
            // Counted before the action, so the GET made while opening does not count.
            int before = Requests(method, target);

            // The text after the first colon is a button name, or "Editor=value" for a toggle.
            string name = action.Substring(action.IndexOf(':') + 1);
            if (action.StartsWith("click:")) Click(panel, name);
            else Edit(panel, name.Split('=')[0], name.Split('=')[1]);

            // A GET has no body to check, so only the rise in its count is checked.
            if (method == "GET") Assert.True(EngineHost.RunUntil(() => Requests("GET", target) > before), target + " was not asked for");
            else AwaitPost(target, b => values.Split(';').All(check =>
            {
                // The value is everything after the first '=', so "title=Roof lift" gives the path
                // "title" and the value "Roof lift".
                string path = check.Split('=')[0], value = check.Substring(path.Length + 1);
                // The value is parsed in invariant culture as a double, then as a bool, and is
                // otherwise kept as a string. So "reset=2" expects 2.0 and "create=true" expects
                // true.
                object expected = double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out double number) ? number
                    : bool.TryParse(value, out bool flag) ? flag : (object)value;
                return Same(At(b, path), expected);
            }));
            if (next.Length > 0)
            {
                // next must be a field name of MenuData. An unknown name makes GetField return
                // null, and the test throws here.
                MenuPanel expected = (MenuPanel)typeof(NovaEditors.MenuData).GetField(next).GetValue(Menus);
                Assert.True(EngineHost.RunUntil(() => _3DLPMenusLibrary.ActiveMenu == expected), menu + " did not lead to " + next);
            }
            // An action that posts the right body but throws along the way still fails here.
            Assert.Empty(Exceptions);
        }
    }
}
