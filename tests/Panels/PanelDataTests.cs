using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests.Panels
{
    // Each networked menu's own mapping: the server's body for the plan fills the menu's editors (UpdateMenu), and a
    // user's edit reaches the server as the menu's parameter (GetUpdatedParameter) at the menu's address.
    public class PanelDataTests : PanelTest
    {
        // menu, address, server body (' for "), shown ("Editor=value;..."), edited editor, typed value, posted path=value
        public static TheoryData<string, string, string, string, string, string, string> Menus3DLP => new TheoryData<string, string, string, string, string, string, string>
        {
            { "QLSPg2", "QuickLiftSetupPg2", "{'riggingType':2,'pickPointX':{'value':6},'pickPointZ':{'value':4},'leg1Length':{'value':12},'leg1Height':{'value':10},'leg1Angle':{'value':60}}",
                "XDistBetweenPickPoints=6;ZDistBetweenPickPoints=4;LegLength2=12;SlingAngle2=60", "LegHeight2", "11", "leg1Height.value=11" },
            { "QLSPg3", "QuickLiftSetupPg3", "{'jobsiteType':2,'obstruction1Length':{'value':30},'obstruction1Width':{'value':20},'obstruction1Depth':{'value':15}}",
                "Length=30;Width=20;Height=15", "Width", "25", "obstruction1Width.value=25" },
            { "QLSPg4", "QuickLiftSetupPg4", "{'rearObstruction':true,'rearLength':40,'rearDistance':12,'leftWidth':3}",
                "RearObstruction=True;LeftObstruction=False;Length=40;DistFromFrontObstruction=12;Width2=3", "Height", "9", "rearHeight=9" },
            { "QLSPg5", "QuickLiftSetupPg5", "{'setupDistance':14,'loadDistance':22}",
                "MinSetupDistance=14;LoadDistance=22", "LoadDistance", "30", "loadDistance=30" },
            { "ALSetupPg4", "AdvancedLiftSetupPg4+ToggleShowRiggingDetails", "{'riggingType':1,'partsOfLine':{'value':3},'headacheR':{'value':2},'hookWeight':{'value':450},"
                + "'supportLegsList':{'listText':['2','3'],'listValues':['2','3'],'selectedIndex':1},'tension1':{'value':1000,'name':'Sling'},'showChoker':{'text':''},"
                + "'riggingInfoList':[{'name':'Leg1Length','value':12.5},{'name':'PickPointZ','value':5,'description':'Distance between Pick Points'}]}",
                "PartsOfLine=2;HeadacheRadius=2;Hook=450;SupportedLegs=1;UpperSlingTension=1000;UpperLegLength=12.5;PickPoint3=5", "UpperLegLength", "14", "riggingInfoList.0.value=14" },
            { "QuickCraneSetup", "QuickLoadWeight", "{'loadWeight':5000,'loadHeight':20,'liftRadius':35}",
                "LoadWeight=5000;LoadHeight=20;LiftRadius=35", "LiftRadius", "45", "liftRadius=45" },
            { "SearchSetupPg1", "SearchSetupPg1", "{'minSetupDistance':-10,'maxSetupDistance':-50,'centerPinZ':3,'craneHeight':2,'loadLocationX':20,'loadLocationY':1,'loadLocationZ':5}",
                "MinSetupDistance=10;MaxSetupDistance=50;CenterPinZ=3;X=20;Z=5", "MaxSetupDistance", "60", "maxSetupDistance=-60" },
            { "SearchSetupPg2", "SearchSetupPg2", "{'carrier':1,'boom':2,'loadAndRigging':3,'hook':4}",
                "Carrier=1;Boom=2;LoadAndRigging=3;Hook=4", "Hook", "5", "hook=5" },
            { "TiltUpLift", "TiltUpLift", "{'performATiltUpLift':true,'fixedEdgeOfLoad':1,'loadLocationX':3,'loadAngle':45,'rotatesWithLoad':true}",
                "PerformTiltUpLift=True;FixedEdgeOfLoad=1;LoadLocationX=3;LoadAngle=45;RotatesWithBoom=True", "LoadRotation", "90", "loadRotation=90" },
            { "LiftPlanInfo", "LiftPlanInfo", "{'liftPlanName':'Panels','customer':'ACME','description':'roof','isPublic':false,'isPublicEnabled':true}",
                "LPName=Panels;LPCustomer=ACME;LPDescription=roof;LPPublic=0", "LPDescription", "roof units", "description=roof units" },
            { "Share", "ShareLiftPlan", "{'linkID':'','notes':'call first'}",
                "NotesField=call first;URLField=", "NotesField", "gate 4", "notes=gate 4" },
            { "JobsiteInfo", "JobsiteInfo", "{'salesPerson':'Ann','phone':'555','jobNumber':12,'hourlyRate':95,'loadweight':2000,'loadY':4}",
                "SalesPerson=Ann;Phone=555;JobNumber=12;HourlyRate=95", "Email", "ann@site", "email=ann@site" },
            { "LoadChart", "LoadChart", "{'crane':'AC 100','capacityDeduction':150,'deduction1':{'name':'Block','value':300},'secondaryChart':{'text':''},"
                + "'data':[{'stringList':['Radius','Cap']},{'stringList':['10','20000']}]}",
                "CapacityDeduction=150;CapacityDeduction1=300;Deduction1Label=Block", "StowedJibDeduction", "75", "stowedJibDeduction=75" },
            { "MultiCraneLift", "MultiCraneLift", "{'crane0List':{'listText':['C0','C1'],'selectedIndex':1},'pickPoint0':{'x':1,'y':2,'z':3},'rotateWithBoom':true,"
                + "'crane1List':{'listText':['C0','C1'],'selectedIndex':0},'liftMode1':2,'crane2List':{'listText':['None','C0','C1'],'selectedIndex':0}}",
                "CraneList0=1;PickPointX0=1;PickPointZ0=3;LoadRotatesWithBoom=True;LiftMode1=2", "PickPointY1", "7", "pickPoint1.y=7" },
            { "LiftSimulation", "LiftSimulation", "{'boomGroupVisible':true,'boomAngle':55.5,'lstBoomLength':['40','60'],'currentBoomLengthIndex':1,'lstBoomAngles':[],"
                + "'vpcIsVisible':true,'vpcRadius':12,'canEditLoadContols':true,'loadRotation':30}",
                "BoomAngle=55.5;BoomLengthDropdown=1;VPCRadius=12;LoadRotation=30", "LoadAngle", "15", "loadAngle=15" },
            { "LoadPage", "LoadProps", "{'loadType':1,'loadWeight':8000,'color':'#FF0000','length':10,'width':4,'height':3,'cogx':1,'divLength':true,'divWidth':true,'divHeight':true,"
                + "'imageList':{'listText':['none'],'selectedIndex':0}}",
                "Weight=8000;Length=10;Width=4;Height=3;CenterX=1", "CenterZ", "2", "cogz=2" },
            { "LoadPage", "LoadProps", "{'loadType':3,'diameter':6,'radius':3,'divRadius':true,'imageList':{'listText':['none'],'selectedIndex':0}}",
                "Radius=3", "Radius", "4", "radius=4" },
            { "SearchSetupPg3", "SearchSetupPg3", "{'allMyCranesInOneCraneGroup':true,'craneGroups':{'listText':['All','Yard A','Yard B'],'selectedIndex':2},"
                + "'craneMakes':{'listText':['Grove'],'selectedIndex':0},'craneBranches':{'listText':['North'],'selectedIndex':0},'minTonnage':20,'maxTonnage':300,"
                + "'searchLatticeCranes':true,'percentOfChartCap':20,'findFirstResultForEachCrane':true}",
                "SearchAllCranesOneGroup=True;CraneGroup=1;MinTonnage=20;MaxTonnage=300;SearchLatticeCranes=True;PercentageChartCapList=1;FindFirstResult=True",
                "SearchOnCrawlers", "true", "searchChartsOnCrawlers=true;craneGroups.selectedIndex=2;percentOfChartCap=20" },
            { "CraneMats", "CraneMats", "{'chkUseMatChecked':true,'lstConfig':['Outriggers','Crawlers'],'lstConfigSelectedValue':'Outriggers','ucMatLengthValue':16,'ucMatWidthValue':4,"
                + "'ucMatLengthEnabled':true,'ucMatWidthEnabled':true,'ucTimberDepthEnabled':true,'phTimberWidthVisible':true,'phBendingAndShearVisible':true,'ucShearEnabled':true,"
                + "'ucOutriggerLoadValue':50000,'txtNotesText':'level ground','lstNumLayersSelectedValue':'1','lstQtyMatsSelectedValue':'1'}",
                "UseCraneMats=True;MatLength=16;MatWidth=4;OutriggerLoad=50000;NotesForPrintout=level ground", "HeelLoad", "3000", "ucHeelLoadValue=3000;ucMatLengthValue=16" },
            { "Print", "PrintSetup", "{'layout':1,'orientation':1,'resolution':2,'title':'Roof lift','project':'P-7','customer':'ACME','drawnBy':'JB','cranePrintInfo':[],'showCraneLoadsLink':{'text':''}}",
                "Layout=1;Orientation=1;Resolution=2;Title=Roof lift;Project=P-7;DrawnBy=JB", "Notes", "wind under 20 mph", "notes=wind under 20 mph;title=Roof lift" },
            { "PrintCapture", "PrintCapture", "{'currentImageNumber':1,'maxImageNumber':2,'backgroundColor':1,'imageType':0}",
                "Background=1;ImageType=0", "ImageType", "1", "imageType=1;backgroundColor=1" },
            { "Preferences", "Acct_Preferences", "{'language':'Deutsch','dateFormat':'d/M/yyyy','units':1,'ground':2,'sky':1,'showGrid':true,'increment':2.5,'boomClearance':3,'showSearchDetails':true,'printResolution':1,'dimensionZoom':true}",
                "Language=1;DateFormat=1;Units=1;Ground=2;Sky=1;ShowGrid=True;Increment=2.5;BoomClearance=3;ShowSearchDetails=True;DimensionZoom=0", "HookClearance", "4", "hookClearance=4;boomClearance=3;language=Deutsch;dateFormat=d/M/yyyy" },
            { "CraneConfiguration", "CraneConfiguration", "{'primaryLoadChartToggle':{'value':true},'secondaryLoadChartToggle':{'value':false},'craneMakeList':{'listText':['All','Grove'],'listValues':['All','Grove'],'selectedIndex':1},"
                + "'craneModelList':{'listText':['GMK5250'],'selectedIndex':0},'boomAngle':{'listText':['Any'],'selectedIndex':0},'boomLength':{'listText':['40','60'],'selectedIndex':1},"
                + "'jibLength':{'listText':['0'],'selectedIndex':0},'jibOffset':{'listText':['0'],'selectedIndex':0},'upperJibLength':{'listText':['0'],'selectedIndex':0},"
                + "'mastLength':{'listText':['0'],'selectedIndex':0},'loadChartList':[]}",
                "SelectPrimaryLoadChart=True;Filter=1;BoomLength=1", "BoomLength", "0", "boomLength.selectedIndex=0;craneMakeList.selectedIndex=1" },
            { "CraneLoads", "CraneLoads", "{'manufacturerChartsToggle':{'value':true,'interactable':true},'craneWeightsToggle':{'interactable':true},'chartsVisible':true,'liftRadius':40,'loadWeight':12000,"
                + "'swingAngle':90,'resultsALabel':{'text':'A'},'resultsBLabel':{'text':'B'},'resultsCLabel':{'text':'C'},'resultsDLabel':{'text':'D'},'resultsFLabel':{'text':'F'},"
                + "'results1Label':{'text':''},'results2Label':{'text':''},'maxLabel':{'text':''},'crawlerTrackDimensions':{'listText':['a']},'groundSurfaceType':{'listText':['b']},"
                + "'craneBearingLength':{'text':''},'trackWidth':{'value':3},'trackLength':{'value':20},'craneWeights':{'valueList':[{'name':'Boom','numericValue':9000,'isOn':true}]},"
                + "'userDefinedWeights':[{'description':'Cab','weight':500,'level':0}],'levelList':{'listText':['Carrier','Upper']}}",
                "ManufacturerCharts=True;CraneWeights=False;LiftRadius=40;LoadWeight=12000;SwingAngle=90", "TrackWidth", "4", "trackWidth.value=4;craneWeights.valueList.0.isOn=true;userDefinedWeights.0.weight=500" },
            { "CraneLoads", "CraneLoads", "{'manufacturerChartsToggle':{'value':true},'craneWeightsToggle':{},'chartsVisible':true,'liftRadius':40,'loadWeight':12000,'swingAngle':90,"
                + "'crawlerTrackDimensions':{'listText':['a']},'groundSurfaceType':{'listText':['b']},'craneWeights':{'valueList':[]},'userDefinedWeights':[]}",
                "LiftRadius=40", "LiftRadius", "45", "liftRadius=45;loadWeight=12000" },
            { "CustomRigging", "CustomRigging", "{'customLegs':{'listText':['Leg 1','Leg 2'],'selectedValue':'2','listValues':['1','2'],'selectedIndex':1},'name':'Sling A','riggingType':2,"
                + "'upperX':{'value':1},'upperY':{'value':8},'lowerY':{'value':2},'rotation':{'value':0},'angle':{'value':30},'dim1':{'value':12},'showDim1':true}",
                "legDropdown=1;nameInput=Sling A;upperY=8;angle=30", "upperX", "1.5", "upperX.value=1.5;currentCustomLeg=2;name=Sling A" },
            { "Dimensions", "AppSettings", "{'appDimensionLineWidth':3,'appDimensionTextSize':14,'appDimensionLineColor':'#FF0000','appRiggingLineWidth':2,'appClearanceTextSize':11}",
                "DimensionLineWidth=3;DimensionTextSize=14;RiggingLineWidth=2;ClearanceTextSize=11", "DimensionTextSize", "18", "appDimensionTextSize=18;appDimensionLineWidth=3" },
            { "Settings", "AppSettings", "{'appDimensionLineWidth':3,'appClearanceLineWidth':5,'appRiggingTextSize':12,'appDimensionLineColor':'#000000'}",
                "DimensionLineWidth=3;ClearanceLineWidth=5;RiggingTextSize=12", "RiggingTextSize", "16", "appRiggingTextSize=16;appClearanceLineWidth=5" },
            { "SearchResults", "SearchResults", "{'chartsFoundText':'2 charts found','showSearchDetails':{'value':false,'visible':true},"
                + "'searchResults':[{'make':'Grove','model':'GMK5250','loadChartDescription':{'boom':'60'},'craneConfig':{}},{'make':'Liebherr','model':'LTM 1100','loadChartDescription':{'boom':'50'},'craneConfig':{}}]}",
                "ShowDetails=False", "ShowDetails", "true", "showSearchDetails.value=true;searchResults.1.make=Liebherr" },
            { "LiftSummary", "LiftSummary", "{'boomConfig':{'text':'Main boom 60 ft','visible':true},'vpcRadius':{'value':25,'visible':true},'vpcIsLocked':true,"
                + "'data':[{'stringList':['Radius','Capacity']},{'stringList':['40 ft','25000 lbs']}],'riggingData':'','slingData':''}",
                "VPCRadius=25", "", "", "" },
        };

        [Theory]
        [MemberData(nameof(Menus3DLP))]
        public void Each_menu_shows_its_server_data_and_posts_a_users_edit_as_its_parameter(string menu, string address, string body, string shown, string editor, string typed, string posted)
        {
            // A menu that reads a second address gets the same page from it (address+other).
            string[] addresses = address.Split('+');
            foreach (string a in addresses) Seed(a, body.Replace('\'', '"'));
            address = addresses[0];
            GameObject panel = OpenMenu(menu, address);

            foreach (string pair in shown.Split(';').Where(p => p.Length > 0))
            {
                string[] kv = pair.Split('=');
                Assert.True(kv[1] == Text(Shown(panel, kv[0])), menu + ": " + kv[0] + " shows " + Text(Shown(panel, kv[0])) + ", not " + kv[1]);
            }

            // A read-only menu (a summary) has nothing to edit.
            if (editor.Length == 0) return;
            Edit(panel, editor, typed);
            AwaitPost(address, b => posted.Split(';').All(check =>
            {
                string path = check.Split('=')[0], value = check.Substring(path.Length + 1);
                object expected = double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out double number) ? number
                    : bool.TryParse(value, out bool flag) ? flag : (object)value;
                return Same(At(b, path), expected);
            }));
        }

        static string Text(object shown)
        {
            return shown is float f ? f.ToString(CultureInfo.InvariantCulture) : shown.ToString();
        }
    }
}
