// Stand-in for the product's web server (not available): keeps what the program posts and gives it back; grants no licence or purchase.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace StandIn.Server
{
    /// <summary>
    /// The addresses URILibrary builds, answered on http://localhost only. It keeps in Store what
    /// the program sends and gives it back; it computes nothing of its own (no crane data, charts
    /// or search results), grants no app licence and no purchase, and never serves an installer.
    /// </summary>
    public class StandInServer
    {
        public const int DefaultPort = 59513;

        /// <summary>The expiry PurchasedObjectInfo answers with: long past.</summary>
        public const string ExpiredDate = "2000-01-01T00:00:00";

        /// <summary>
        /// Plan addresses under /API/Plan/ (and /api/Plan/): GET gives back the last body POSTed
        /// for the plan, "{}" before any (NoCraneBar for TopAndBottomBar, NoSnapShots for SnapShot); POST keeps the body and
        /// answers an empty script (a Video POST: the plan's video frames, when it holds any; an import's settings: the
        /// settings posted, as the import panel reads them back; GenerateSearchResults: the search's progress held, not
        /// replaced by the poll's body). Other panels held for none: NoPanelData.
        /// </summary>
        public static readonly HashSet<string> PlanAddresses = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "Acct_Preferences", "AddDimension", "AdvancedLiftSetupPg3", "AdvancedLiftSetupPg4", "AppPreferences",
            "AppSettings", "BuildingSettings", "CraneConfiguration", "CraneDescriptions", "CraneDimensions",
            "CraneLoads", "CraneMats", "CreateWorksheet", "CurrentWorksheet", "CustomRigging", "DeleteDimension",
            "DeleteWorksheet", "GenerateSearchResults", "GetCapacityRadius", "GetGalraTixCab",
            "GetSearchSettings", "ImportLiftPlan", "ImportLiftPlanSettings", "ImportRigging", "ImportRiggingSettings",
            "ImportSketch", "ImportSketchSettings", "JobsiteInfo", "JobsiteType", "LiftPlanInfo", "LiftSimulation",
            "LiftSummary", "LoadChart", "LoadChartArray", "LoadDimensions", "LoadProps", "LoadType",
            "LVUserSetControls", "MultiCraneLift", "MultiCraneLiftSwapXZ", "MultiCraneLiftSwapZCylinder",
            "ObjectImage", "ObstructionDimensions", "ObstructionTypes", "OpenLoadChart", "OtherDimensions",
            "PrintCapture", "PrintSetup", "QuickLiftSetupPg1", "QuickLiftSetupPg2", "QuickLiftSetupPg3",
            "QuickLiftSetupPg4", "QuickLiftSetupPg5", "QuickLoadWeight", "ResetWorksheet", "RiggingHardware",
            "RiggingHardwareArray", "RiggingHardwareLegSelected", "RiggingType", "SearchChooseCrane",
            "SearchChooseMake", "SearchResults", "SearchSetupPg1", "SearchSetupPg2", "SearchSetupPg3",
            "SetCraneAndLoadLocation", "SetCurrentDimension", "SetCurrentObstruction", "SettingEdited", "Settings",
            "ShareLiftPlan", "ShareSketchPlan", "SnapShot", "SupportEmail", "TiltUpLift", "TiltUpOpenings",
            "ToggleShowRiggingDetails", "TopAndBottomBar", "UploadImage", "UserSettings", "Video", "WorksheetData",
        };

        /// <summary>
        /// TopAndBottomBar of a plan the server holds no bar for: no crane in it, so none listed or named (the bar reads
        /// these on every answer).
        /// </summary>
        public const string NoCraneBar = "{\"lstCurCrane\":[],\"craneObjectIDList\":[],\"litCrane1\":\"\",\"litCrane2\":\"\",\"litCrane3\":\"\"}";

        /// <summary>SnapShot of a plan the server holds none for: no snapshot, the lists holding only their leading "None" entry.</summary>
        public const string NoSnapShots = "{\"newSnapShotName\":\"\",\"loadSnapShot\":{\"listText\":[\"None\"],\"selectedIndex\":0},\"deleteSnapShot\":{\"listText\":[\"None\"],\"selectedIndex\":0}}";

        /// <summary>
        /// Other panels of a plan the server holds nothing for, in the shape each panel reads: the load chart's header row
        /// (no rows under it), the lift summary's rigging and sling tables as empty text, the multi-crane lift's crane
        /// lists holding only their leading no-crane entry, a search's progress done, and its results the one blank row
        /// (nothing found).
        /// </summary>
        public static readonly Dictionary<string, string> NoPanelData = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "LoadChart", "{\"data\":[{\"stringList\":[]}]}" },
            { "LiftSummary", "{\"riggingData\":\"\",\"slingData\":\"\"}" },
            { "MultiCraneLift", "{\"crane0List\":{\"listText\":[\"None\"]},\"crane1List\":{\"listText\":[\"None\"]},\"crane2List\":{\"listText\":[\"None\"]}}" },
            { "GenerateSearchResults", "{\"status\":{\"searchIsDone\":true}}" },
            { "SearchResults", "{\"chartsFoundText\":\"\",\"showSearchDetails\":{},\"searchResults\":[{\"make\":\"\"}]}" },
        };

        private HttpListener listener;

        public ServerStore Store { get; } = new ServerStore();

        /// <summary>
        /// The version data AppVersioning answers from: the latest version the server offers. None held: the address
        /// answers 404, no version to offer (the program's check then offers no update).
        /// </summary>
        public string AppVersion { get; set; }

        public int Port { get; private set; }

        public string BaseUrl => "http://localhost:" + Port;

        public bool IsListening => listener != null && listener.IsListening;

        public void Start(int port = DefaultPort)
        {
            if (listener != null)
                throw new InvalidOperationException("The stand-in server is already started.");
            var l = new HttpListener();
            l.Prefixes.Add("http://localhost:" + port + "/");
            l.Start();
            listener = l;
            Port = port;
            Task.Run(() => AcceptLoop(l));
        }

        public void Stop()
        {
            var l = listener;
            listener = null;
            if (l == null)
                return;
            l.Stop();
            l.Close();
        }

        private async Task AcceptLoop(HttpListener l)
        {
            while (l.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await l.GetContextAsync();
                }
                catch (Exception)
                {
                    break;
                }
                _ = Task.Run(() => Serve(context));
            }
        }

        private void Serve(HttpListenerContext context)
        {
            Reply reply;
            try
            {
                byte[] body;
                using (var buffer = new MemoryStream())
                {
                    context.Request.InputStream.CopyTo(buffer);
                    body = buffer.ToArray();
                }
                reply = Answer(ServerRequest.From(context.Request, body));
            }
            catch (Exception e)
            {
                reply = Reply.Code(500);
                reply.Body = Encoding.UTF8.GetBytes(e.Message);
            }
            try
            {
                var response = context.Response;
                response.StatusCode = reply.Status;
                response.ContentType = reply.ContentType;
                if (reply.Status == 401)
                    response.AddHeader("WWW-Authenticate", "Basic realm=\"stand-in\"");
                response.ContentLength64 = reply.Body.Length;
                response.OutputStream.Write(reply.Body, 0, reply.Body.Length);
                response.Close();
            }
            catch (Exception)
            {
                // The client went away; nothing to tell it.
            }
        }

        /// <summary>Records the request and routes it, under the store's lock.</summary>
        public Reply Answer(ServerRequest r)
        {
            lock (Store)
            {
                Store.Requests.Add(new RecordedRequest { Method = r.Method, Path = r.Path, Query = r.RawQuery, User = r.BasicUser(), Body = r.BodyText });
                return Route(r);
            }
        }

        private Reply Route(ServerRequest r)
        {
            string path = r.Path.ToLowerInvariant();
            switch (path)
            {
                case "/api/tdlp/accountinfo": return AccountInfo(r);
                case "/api/tdlp/applogin": return AppLogin(r);
                case "/api/tdlp/unityassetversion": return AssetVersion(r);
                case "/api/tdlp/riggingplans": return PlanList(r, true);
                case "/api/tdlp/riggingplan": return PlanText(r, true);
                case "/api/tdlp/liftplan": return PlanText(r, false);
                case "/api/tdlp/liftplanforprintout": return Printout(r);
                case "/api/tdlp/objects": return ObjectCatalogue(r);
                case "/api/tdlp/rigginghardware": return RiggingHardwareCatalogue(r);
                case "/api/tdlp/galratixsession": return PlanAddress(r, "GalraTixSession");
                case "/api/plan/liftplans": return PlanList(r, false);
                case "/api/plan/createliftplan": return CreateLiftPlan(r);
                case "/api/plan/openliftplan": return OpenLiftPlan(r);
                case "/api/plan/closeliftplan": return CloseLiftPlan(r);
                case "/api/plan/updateliftplan": return UpdateLiftPlan(r);
                case "/api/plan/purchasedobjectinfo": return PurchasedObjectInfo(r);
                case "/api/plan/appversioning": return AppVersioning(r);
                case "/api/plan/verttexture": return VertTexture(r);
                case "/api/plan/lvusersetcontrols": return CraneControls(r);
                case "/api/plan/exportplan": return ExportPlan(r);
                case "/sketchpadimagepost":
                case "/sketchpadimagepost.aspx": return ImagePost(r);
            }
            if (path.StartsWith("/upload/", StringComparison.Ordinal))
                return UploadedImage(r);
            if (path.StartsWith("/api/plan/", StringComparison.Ordinal))
            {
                string name = r.Path.Substring("/api/plan/".Length);
                if (PlanAddresses.Contains(name))
                    return PlanAddress(r, name);
            }
            return Reply.Code(404);
        }

        private static bool Is(ServerRequest r, params string[] methods)
        {
            return methods.Contains(r.Method);
        }

        #region Account, session, licences

        private Reply AccountInfo(ServerRequest r)
        {
            string user = r.BasicUser();
            if (user == null)
                return Reply.Code(401);
            if (!Is(r, "GET"))
                return Reply.Code(405);
            Store.User(user).Password = r.BasicPassword();
            // The account of any login: no app licence, no object licence expiry, not corporate.
            return Reply.Json("{\"note\":\"\",\"hasLicense\":false,\"username_LiftPlans\":" + JsonText.Quote(user)
                + ",\"corporateUsername\":\"\",\"corporateUsers\":[],\"hasSketchpadAppLicense\":false"
                + ",\"hasRiggingDesignerAppLicense\":false,\"hasJobsiteDesignerAppLicense\":false"
                + ",\"has3dlpAppLicense\":false,\"hasGalraTixLicense\":false,\"companyLogoURL\":\"\""
                + ",\"certificationLevel\":0,\"objectLicenseExpiration\":\"\"}");
        }

        private Reply AppLogin(ServerRequest r)
        {
            string user = r.HasArg("username") ? r.Arg("username") : r.BasicUser() ?? "";
            if (Is(r, "POST"))
            {
                Store.User(user).SessionID = r.Arg("sessionID");
                return Reply.Empty();
            }
            if (Is(r, "GET"))
            {
                Store.Users.TryGetValue(user, out UserData data);
                return Reply.Json(JsonText.Quote(data?.SessionID ?? ""));
            }
            return Reply.Code(405);
        }

        private Reply PurchasedObjectInfo(ServerRequest r)
        {
            if (!Is(r, "GET"))
                return Reply.Code(405);
            return Reply.Json("{\"licenseExpiration\":" + JsonText.Quote(ExpiredDate) + ",\"myPurchasedObjects\":[]}");
        }

        private Reply AppVersioning(ServerRequest r)
        {
            if (!Is(r, "GET"))
                return Reply.Code(405);
            if (string.IsNullOrEmpty(AppVersion))
                return Reply.Code(404);
            return Reply.Json("{\"standaloneWinVersion\":" + JsonText.Quote(AppVersion) + "}");
        }

        #endregion

        #region Lift plans and rigging plans

        private static string PlanEntry(PlanData plan, string user)
        {
            return "{\"liftPlanUsername\":" + JsonText.Quote(plan.Owner ?? user) + ",\"liftPlanName\":" + JsonText.Quote(plan.Name)
                + ",\"name\":" + JsonText.Quote(plan.Name) + ",\"description\":" + JsonText.Quote(plan.Description)
                + ",\"customer\":" + JsonText.Quote(plan.Customer) + ",\"isPublic\":" + JsonText.Bool(plan.IsPublic) + "}";
        }

        private Reply PlanList(ServerRequest r, bool rigging)
        {
            string user = r.BasicUser();
            if (user == null)
                return Reply.Code(401);
            if (!Is(r, "GET"))
                return Reply.Code(405);
            IEnumerable<PlanData> plans = rigging ? Store.User(user).RiggingPlans.Values : Store.PlansOf(user);
            plans = string.Equals(r.RecentHeader, "True", StringComparison.OrdinalIgnoreCase)
                ? plans.OrderByDescending(p => p.LastUsed)
                : plans.OrderBy(p => p.Name, StringComparer.Ordinal);
            return Reply.Json("[" + string.Join(",", plans.Select(p => PlanEntry(p, user))) + "]");
        }

        /// <summary>
        /// {"liftPlanID":..,"unityCommands":..}: each script line followed by the throw-away space
        /// and \r\n, quotes as \", as the program's converter reads it.
        /// </summary>
        private static Reply ScriptReply(PlanData plan, List<string> lines = null)
        {
            var commands = new StringBuilder();
            if (plan != null)
            {
                foreach (string line in lines ?? plan.Script)
                    commands.Append(line.TrimEnd('\r', '\n').Replace("\"", "\\\"")).Append(" \\r\\n");
            }
            return Reply.Json("{\"liftPlanID\":" + JsonText.Quote(plan?.ID ?? "") + ",\"unityCommands\":\"" + commands + "\"}");
        }

        private Reply CreateLiftPlan(ServerRequest r)
        {
            string user = r.BasicUser();
            if (user == null)
                return Reply.Code(401);
            if (!Is(r, "GET"))
                return Reply.Code(405);
            PlanData plan = Store.CreatePlan(user, r.Arg("LiftPlanName"), r.Arg("LiftPlanDescription"), r.Arg("LiftPlanCustomer"));
            if (plan != null)
                plan.Open = true;
            return ScriptReply(plan);
        }

        private Reply OpenLiftPlan(ServerRequest r)
        {
            string user = r.BasicUser();
            if (user == null)
                return Reply.Code(401);
            if (!Is(r, "GET"))
                return Reply.Code(405);
            PlanData plan = Store.FindPlan(user, r.Arg("LiftPlanName"));
            if (plan != null)
            {
                plan.Open = true;
                Store.Touch(plan);
            }
            return ScriptReply(plan);
        }

        private Reply CloseLiftPlan(ServerRequest r)
        {
            if (r.BasicUser() == null)
                return Reply.Code(401);
            if (!Is(r, "GET"))
                return Reply.Code(405);
            if (Store.Plans.TryGetValue(r.Arg("LiftPlanID"), out PlanData plan))
                plan.Open = false;
            return Reply.Empty();
        }

        /// <summary>
        /// /api/tdlp/liftplan?liftplanname= and /API/TDLP/RiggingPlan?RiggingPlanName=: POST keeps
        /// the text as sent (and Description, Customer, IsPublic), GET gives it back as a JSON
        /// string, DELETE removes the plan.
        /// </summary>
        private Reply PlanText(ServerRequest r, bool rigging)
        {
            string user = r.BasicUser();
            if (user == null)
                return Reply.Code(401);
            string name = r.Arg(rigging ? "RiggingPlanName" : "liftplanname");
            Dictionary<string, PlanData> riggingPlans = Store.User(user).RiggingPlans;
            PlanData plan;
            if (rigging)
                riggingPlans.TryGetValue(name, out plan);
            else
                plan = Store.FindPlan(user, name);

            switch (r.Method)
            {
                case "GET":
                    if (plan == null)
                        return Reply.Code(404);
                    return Reply.Json(JsonText.Quote(plan.Text ?? ""));
                case "POST":
                    if (string.IsNullOrEmpty(name))
                        return Reply.Code(400);
                    if (plan == null && rigging)
                        riggingPlans[name] = plan = new PlanData { Owner = user, Name = name };
                    else if (plan == null)
                        plan = Store.CreatePlan(user, name);
                    plan.Text = r.BodyText;
                    if (r.HasArg("Description"))
                        plan.Description = r.Arg("Description");
                    if (r.HasArg("Customer"))
                        plan.Customer = r.Arg("Customer");
                    if (r.HasArg("IsPublic"))
                        plan.IsPublic = string.Equals(r.Arg("IsPublic"), "True", StringComparison.OrdinalIgnoreCase);
                    Store.Touch(plan);
                    return Reply.Empty();
                case "DELETE":
                    if (plan == null)
                        return Reply.Code(404);
                    if (rigging)
                        riggingPlans.Remove(name);
                    else
                        Store.DeletePlan(plan);
                    return Reply.Empty();
            }
            return Reply.Code(405);
        }

        private Reply Printout(ServerRequest r)
        {
            string user = r.BasicUser();
            if (user == null)
                return Reply.Code(401);
            Dictionary<string, string> printouts = Store.User(user).Printouts;
            string name = r.Arg("LiftPlanName");
            if (Is(r, "POST"))
            {
                printouts[name] = r.BodyText;
                return Reply.Empty();
            }
            if (Is(r, "GET"))
                return printouts.TryGetValue(name, out string text) ? Reply.Json(JsonText.Quote(text)) : Reply.Code(404);
            return Reply.Code(405);
        }

        private Reply UpdateLiftPlan(ServerRequest r)
        {
            if (!Is(r, "POST"))
                return Reply.Code(405);
            // The body is a page call such as Fn({...,}); (not JSON): kept as it came.
            PlanData plan = Store.Plan(r.Arg("LiftPlanID"));
            plan.UpdateCalls.Add(r.BodyText);
            string added = r.BodyText.StartsWith("CreateJobsiteObject(", StringComparison.Ordinal) ? AddObject(plan, r.BodyText) : null;
            return added == null ? Reply.Empty() : Reply.Bytes(Encoding.UTF8.GetBytes(added + " \r\n"), "text/plain; charset=utf-8");
        }

        /// <summary>The drawn shapes (PossibleShapes numbers) the server makes as one object, with that object's Type.</summary>
        private static readonly Dictionary<int, string> DrawnObjectTypes = new Dictionary<int, string>
        {
            { 1, "Box" }, { 2, "Cylinder" }, { 3, "Sphere" }, { 8, "Ground" }, { 9, "ZCylinder" },
        };

        /// <summary>
        /// CreateJobsiteObject({Shape, Length, Width, Height, Diameter, X, Bottom, Z, Rotation, ...}) in feet: an object of
        /// that shape under the Jobsite, with the next ID the plan's script leaves free, its sizes and place as posted (Y
        /// is its centre: Bottom plus half the Height). Its AddObject line joins the plan's script and is the answer.
        /// Other shapes (catalogue objects, text, the map, those made of parts or of points) get no answer (null).
        /// </summary>
        private static string AddObject(PlanData plan, string call)
        {
            int open = call.IndexOf('(') + 1;
            JsonObject posted;
            try
            {
                posted = JsonNode.Parse(call.Substring(open, call.LastIndexOf(')') - open), null,
                    new JsonDocumentOptions { AllowTrailingCommas = true }) as JsonObject;
            }
            catch (JsonException)
            {
                return null;
            }
            if (posted == null || !DrawnObjectTypes.TryGetValue((int)Number(posted, "Shape"), out string type))
                return null;
            int id = 1 + plan.Script.Where(l => l.StartsWith("AddObject:", StringComparison.Ordinal))
                .Select(l => Regex.Match(l, "\"ID\":\\s*\"?(\\d+)")).Where(m => m.Success)
                .Select(m => int.Parse(m.Groups[1].Value)).DefaultIfEmpty(0).Max();
            double height = Number(posted, "Height");
            var added = new JsonObject
            {
                ["Type"] = type, ["ID"] = id, ["Parent"] = "Jobsite",
                ["X"] = Number(posted, "X"), ["Y"] = Number(posted, "Bottom") + height / 2, ["Z"] = Number(posted, "Z"),
                ["Length"] = Number(posted, "Length"), ["Width"] = Number(posted, "Width"), ["Depth"] = height,
                ["Size"] = height, ["Radius"] = Number(posted, "Diameter") / 2, ["Rotation"] = Number(posted, "Rotation"),
            };
            string line = "AddObject: " + added.ToJsonString();
            plan.Script.Add(line);
            return line;
        }

        private static double Number(JsonObject o, string name)
        {
            return o[name] is JsonValue v && v.TryGetValue(out double d) ? d : 0;
        }

        private Reply PlanAddress(ServerRequest r, string name)
        {
            PlanData plan = Store.Plan(r.Arg("LiftPlanID"));
            // A search's progress is the server's own: the program's poll (a POST of its last answer) gets it as a GET does.
            if (Is(r, "GET") || Is(r, "POST") && string.Equals(name, "GenerateSearchResults", StringComparison.OrdinalIgnoreCase))
                return Reply.Json(plan.Panels.TryGetValue(name, out string body) ? JsonText.OneLine(body)
                    : string.Equals(name, "TopAndBottomBar", StringComparison.OrdinalIgnoreCase) ? NoCraneBar
                    : string.Equals(name, "SnapShot", StringComparison.OrdinalIgnoreCase) ? NoSnapShots
                    : NoPanelData.TryGetValue(name, out string none) ? none : "{}");
            if (!Is(r, "POST"))
                return Reply.Code(405);
            plan.Panels[name] = r.BodyText;
            if (string.Equals(name, "UploadImage", StringComparison.OrdinalIgnoreCase))
                KeepUploadedImage(plan, r.BodyText);
            if (string.Equals(name, "Video", StringComparison.OrdinalIgnoreCase) && plan.VideoFrames.Count > 0)
                return ScriptReply(plan, plan.VideoFrames);
            if (name.StartsWith("Import", StringComparison.OrdinalIgnoreCase) && name.EndsWith("Settings", StringComparison.OrdinalIgnoreCase))
                return Reply.Json(r.BodyText);
            return Reply.Empty();
        }

        /// <summary>
        /// ExportPlan: GET and POST alike answer the export licence's say, always locked: the downloads disabled and no
        /// file to download. An export asked for makes no file (the server's converter is not rebuilt).
        /// </summary>
        private Reply ExportPlan(ServerRequest r)
        {
            if (!Is(r, "GET", "POST"))
                return Reply.Code(405);
            return Reply.Json("{\"buttonsEnabled\":false,\"downloadURL\":\"\"}");
        }

        /// <summary>
        /// LVUserSetControls: POST keeps one crane's controls (replacing those of the same craneID), GET gives the
        /// plan's list of them, "[]" before any.
        /// </summary>
        private Reply CraneControls(ServerRequest r)
        {
            PlanData plan = Store.Plan(r.Arg("LiftPlanID"));
            plan.Panels.TryGetValue("LVUserSetControls", out string kept);
            if (Is(r, "GET"))
                return Reply.Json(kept == null ? "[]" : JsonText.OneLine(kept));
            if (!Is(r, "POST"))
                return Reply.Code(405);
            var list = kept == null ? new JsonArray() : (JsonArray)JsonNode.Parse(kept);
            JsonNode posted = JsonNode.Parse(r.BodyText);
            string crane = posted["craneID"]?.ToString();
            foreach (JsonNode old in list.Where(c => c?["craneID"]?.ToString() == crane).ToList())
                list.Remove(old);
            list.Add(posted);
            plan.Panels["LVUserSetControls"] = list.ToJsonString();
            return Reply.Empty();
        }

        #endregion

        #region Catalogues and asset versions

        private Reply ObjectCatalogue(ServerRequest r)
        {
            string user = r.Arg("Username");
            if (Is(r, "POST"))
            {
                Store.ObjectCatalogues[user] = r.BodyText;
                return Reply.Empty();
            }
            if (!Is(r, "GET"))
                return Reply.Code(405);
            if (Store.ObjectCatalogues.TryGetValue(user, out string json) || Store.ObjectCatalogues.TryGetValue("", out json))
                return Reply.Json(json);
            return Reply.Json("[]");
        }

        private Reply RiggingHardwareCatalogue(ServerRequest r)
        {
            if (Is(r, "POST"))
            {
                Store.RiggingHardware = r.BodyText;
                return Reply.Empty();
            }
            if (!Is(r, "GET"))
                return Reply.Code(405);
            return Reply.Json(Store.RiggingHardware ?? "[]");
        }

        /// <summary>GET of an asset never set answers "{}": no assetName, so the program keeps its own version.</summary>
        private Reply AssetVersion(ServerRequest r)
        {
            string asset = r.Arg("AssetName");
            if (Is(r, "POST"))
            {
                Store.AssetVersions[asset] = r.BodyText;
                return Reply.Empty();
            }
            if (!Is(r, "GET"))
                return Reply.Code(405);
            return Reply.Json(Store.AssetVersions.TryGetValue(asset, out string json) ? JsonText.OneLine(json) : "{}");
        }

        #endregion

        #region Images

        /// <summary>Vert textures: POST (form field "file", or the body) keeps the text, GET gives it back as a JSON string.</summary>
        private Reply VertTexture(ServerRequest r)
        {
            PlanData plan = Store.Plan(r.Arg("LiftPlanID"));
            string vert = r.Arg("VertID");
            if (Is(r, "POST"))
            {
                Dictionary<string, byte[]> form = r.Form();
                plan.VertTextures[vert] = form.TryGetValue("file", out byte[] file) ? Encoding.UTF8.GetString(file) : r.BodyText;
                return Reply.Empty();
            }
            if (!Is(r, "GET"))
                return Reply.Code(405);
            return plan.VertTextures.TryGetValue(vert, out string text) ? Reply.Json(JsonText.Quote(text)) : Reply.Code(404);
        }

        /// <summary>SketchpadImagePost?un=&amp;fn=: keeps the image (form field "image" or "imageCapture", base64) as /Upload/un/fn.</summary>
        private Reply ImagePost(ServerRequest r)
        {
            if (!Is(r, "POST"))
                return Reply.Code(405);
            string file = r.Arg("fn");
            if (string.IsNullOrEmpty(file))
                return Reply.Code(400);
            Dictionary<string, byte[]> form = r.Form();
            byte[] image = r.Body;
            foreach (string field in new[] { "image", "imageCapture", "file" })
            {
                if (form.TryGetValue(field, out byte[] value))
                {
                    image = FromBase64(value) ?? value;
                    break;
                }
            }
            Store.User(r.Arg("un")).Images[file] = image;
            return Reply.Empty();
        }

        /// <summary>UploadImage's {fileName, imageData}: the image is kept for the plan's owner as /Upload/owner/fileName.</summary>
        private void KeepUploadedImage(PlanData plan, string body)
        {
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(body))
                {
                    JsonElement root = doc.RootElement;
                    if (root.ValueKind != JsonValueKind.Object
                        || !root.TryGetProperty("fileName", out JsonElement name) || name.ValueKind != JsonValueKind.String
                        || !root.TryGetProperty("imageData", out JsonElement data) || data.ValueKind != JsonValueKind.String)
                        return;
                    byte[] image = FromBase64(Encoding.UTF8.GetBytes(data.GetString()));
                    if (image != null && !string.IsNullOrEmpty(name.GetString()))
                        Store.User(plan.Owner ?? "").Images[name.GetString()] = image;
                }
            }
            catch (JsonException)
            {
                // Not JSON: kept as the panel body only.
            }
        }

        private Reply UploadedImage(ServerRequest r)
        {
            if (!Is(r, "GET"))
                return Reply.Code(405);
            string rest = r.Path.Substring("/Upload/".Length);
            int slash = rest.IndexOf('/');
            if (slash < 0)
                return Reply.Code(404);
            string user = rest.Substring(0, slash);
            string file = rest.Substring(slash + 1);
            if (!Store.Users.TryGetValue(user, out UserData data) || !data.Images.TryGetValue(file, out byte[] image))
                return Reply.Code(404);
            string extension = Path.GetExtension(file).ToLowerInvariant();
            string type = extension == ".png" ? "image/png" : extension == ".jpg" || extension == ".jpeg" ? "image/jpeg" : "application/octet-stream";
            return Reply.Bytes(image, type);
        }

        /// <summary>Base64 text as bytes ('+' turned to ' ' by form decoding is put back); null if it is not base64.</summary>
        private static byte[] FromBase64(byte[] text)
        {
            try
            {
                return Convert.FromBase64String(Encoding.ASCII.GetString(text).Replace(' ', '+').Trim());
            }
            catch (FormatException)
            {
                return null;
            }
        }

        #endregion
    }
}
