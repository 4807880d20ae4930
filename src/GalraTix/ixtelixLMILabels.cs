/*
 * Drives the on-screen load moment indicator for one crane, filling its text labels from the
 * crane's data and pose, and raising warnings, alarms and a target-reached message from static
 * events. SetLMIForActiveCrane binds a crane and fills the labels that do not change, and Update
 * then refreshes the pose-based labels each frame while that crane is active. The load capacity is
 * requested through WebCallsUtil only when the boom, jibs or swing move past set tolerances.
 * UpdateChartCapacity writes weight and percentage into the same stored parameter object, colours
 * the capacity label and may start the alarm. The warning handlers and the two alarm coroutines
 * share one test, IsWarningActive, that decides how long an alarm keeps sounding.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace GalraTix {
	public class ixtelixLMILabels : MonoBehaviour {

		public TextMeshProUGUI partsOfLine;
		public TextMeshProUGUI loadWeight;
		public TextMeshProUGUI loadCapacity;

		public TextMeshProUGUI swingAngle;

		public TextMeshProUGUI loadRadius;

		public TextMeshProUGUI boomLength;

		public TextMeshProUGUI boomAngle;

		public TextMeshProUGUI counterWeights;

		public TextMeshProUGUI frontOutriggers;
		public TextMeshProUGUI rearOutriggers;

		public TextMeshProUGUI windSpeed;
		public Image windSpeedIndicator;
		public TextMeshProUGUI windSpeedUnitLabel;

		/// <summary>
		/// When false, both PlayAlarm and PlayTwoBlockAlarm exit at once, so the warning labels
		/// still show but no sound plays.
		/// </summary>
		[SerializeField] private bool playAlarm = true;
		[SerializeField] private bool playCapacityAlarm = true;
		private Camera lmiCamera;
		private WindTarget windTarget;
		private LVCraneChartManager craneChartManager;
		/// <summary>
		/// Holds the last pose sent for a capacity request, and later the weight and percentage
		/// from UpdateChartCapacity. UpdateCapacity compares the live pose against it to decide
		/// whether to send another request.
		/// </summary>
		private UpdateCraneCapacityParameter craneCapacityValues;

		[Header("Warnings")]
		[SerializeField] private TextMeshProUGUI boomWarning;
		[SerializeField] private TextMeshProUGUI swingAngleWarning;
		[SerializeField] private TextMeshProUGUI twoBlockWarning;
		[SerializeField] private AudioSource alarm;

		[Header("Encouragements")]
		[SerializeField] private TextMeshProUGUI targetReached;
		[SerializeField] private AudioSource encouragingSFX;

		[Header("Crane and Boom Types")]
		[SerializeField] private Color craneColor = Color.white;
		public Image lattice_Crawlers;
		public Image lattice_Outriggers;
		public Image lattice_Wheels;

		public Image telescoping_Crawlers;
		public Image telescoping_Outriggers;
		public Image telescoping_Wheels;

		public Image tower;

		// Crane Types
		public enum BaseType {
			CRAWLERS = 1,
			WHEELS = 2,
			OUTRIGGERS = 3
		}

		public enum BoomType {
			LATTICE = 1,
			TELESCOPING = 2
		}

		public LVCraneData MyCraneData { get; set; }

		/// <summary>
		/// Binds this display to a crane. It blanks every label, then fills the ones that do not
		/// change while the crane is bound: hoist parts of line, counterweight, outriggers and
		/// crane image. UpdateLabels then fills the pose-based ones, so load weight and capacity
		/// are computed twice here.
		/// </summary>
		public void SetLMIForActiveCrane(LVCraneData _myCraneData) {

			MyCraneData = _myCraneData;

			partsOfLine.text = "";
			loadWeight.text = "";
			loadCapacity.text = "";

			swingAngle.text = "";
			loadRadius.text = "";
			boomLength.text = "";
			counterWeights.text = "";
			frontOutriggers.text = "";
			rearOutriggers.text = "";
			windSpeed.text = "";

			CalculateHoistLines();
			CalculateLoadWeight();
			CalculateLoadCapacity();
			CalculateCounterWeight();
			CalculateFrontOutriggers();
			CalculateRearOutriggers();
			SetCraneType();
			UpdateLabels();
		}

		private void Awake() {
			// This overrides any value set in the inspector, so no capacity alarm can run before a
			// capacity reply has arrived.
			playCapacityAlarm = false;
			// Subscribed in Awake and removed only in OnDestroy, unlike the warning events, so the
			// handler still runs while the object is inactive. ActiveCabChanged depends on this to
			// re-enable the object.
			LVCranesManager.activeCabChanged += ActiveCabChanged;
		}

		private void OnEnable() {
			BoomControl.boomLimitWarning += BoomAngleWarning;
			BoomControl.clearBoomWarning += ClearBoomWarning;
			CabSwingControl.cabAngleWarning += CabAngleWarning;
			CabSwingControl.clearCabAngleWarning += ClearCabAngleWarning;
			HoistControl.twoBlockWarning += TwoBlockWarning;
			HoistControl.clearTwoBlockWarning += ClearTwoBlockWarning;
			TelescopingBoom.twoBlockWarning += TwoBlockWarning;
			TelescopingBoom.clearTwoBlockWarning += ClearTwoBlockWarning;
			TargetPad.targetReached += TargetReached;
			TargetPad.targetLeft += TargetLeft;
			ClearWarnings();
			ClearMessages();
			craneChartManager = FindObjectOfType<LVCraneChartManager>();
			// Takes the first camera found under the parent, and ActiveCabChanged toggles it.
			lmiCamera = transform.parent.GetComponentInChildren<Camera>();
		}

		private void OnDisable() {
			BoomControl.boomLimitWarning -= BoomAngleWarning;
			BoomControl.clearBoomWarning -= ClearBoomWarning;
			CabSwingControl.cabAngleWarning -= CabAngleWarning;
			CabSwingControl.clearCabAngleWarning -= ClearCabAngleWarning;
			TwoBlockDetection.twoBlockDetected -= TwoBlockWarning;
			TwoBlockDetection.twoBlockCleared -= ClearTwoBlockWarning;
			HoistControl.twoBlockWarning -= TwoBlockWarning;
			HoistControl.clearTwoBlockWarning -= ClearTwoBlockWarning;
			TelescopingBoom.twoBlockWarning -= TwoBlockWarning;
			TelescopingBoom.clearTwoBlockWarning -= ClearTwoBlockWarning;
			TargetPad.targetReached -= TargetReached;
			TargetPad.targetLeft -= TargetLeft;
		}

		private void OnDestroy() {
			LVCranesManager.activeCabChanged -= ActiveCabChanged;
		}

		private void Update() {
			// Only the crane that is currently selected in the menus or in operation refreshes
			// every frame, so inactive displays keep their last text.
			if (MyCraneData == LVCranesManager.Instance.ActiveCraneInMenusData || MyCraneData == LVCranesManager.Instance.ActiveCraneInOperationData) {
				UpdateLabels();
			}
		}

		public void UpdateLabels() {
			CalculateSwingAngle();
			CalculateLoadRadius();
			CalculateBoomLength();
			CalculateBoomAngle();
			CalculateWindspeed();
			CalculateLoadWeight();
			CalculateLoadCapacity();
			UpdateWindSpeed();
		}

		/// <summary>
		/// Fills the wind gauge and sets the unit label, but does not write windSpeed.text. It
		/// returns quietly until a WindTarget exists in the scene, and searches for one each call
		/// until it finds one.
		/// </summary>
		private void UpdateWindSpeed() {
			if (windTarget == null) {
				windTarget = FindObjectOfType<WindTarget>();
			}

			if (windTarget == null) {
				return;
			}

			float speed = windTarget.WindSpeed;

			// The factors convert metres per second to km/h (3.6) and to mph (2.23694).
			if (ExtensionMethods.IsMetric) {
				speed *= 3.6f;
				windSpeedUnitLabel.text = "KPH";
			} else {
				speed *= 2.23694f;
				windSpeedUnitLabel.text = "MPH";
			}

			// The gauge is full at 50 units. For example, 25 KPH gives a fill of 0.5, and anything
			// above 50 is clamped to 1.
			windSpeedIndicator.fillAmount = Mathf.Clamp01(speed / 50f);
		}

		private void CalculateHoistLines() {
			partsOfLine.text = MyCraneData.PartsOfLine.ToString() + " Parts of Line (Hoist #1)";
		}

		private void CalculateLoadWeight() {
			// Cranes without an original load show N/A rather than a weight.
			if (!MyCraneData.hasOriginalLoad) {
				loadWeight.text = "Load Weight: N/A";
				return;
			}

			// The n0 format rounds to a whole number with group separators. For example, 12500.4
			// becomes "12,500".
			string decWeight = string.Format("{0:n0}", MyCraneData.CraneDescription.netLoadWeight);
			loadWeight.text = decWeight + BHPropertyUtil.WeightLabel() ;
		}

		private void CalculateLoadCapacity() {
			// Sends a request only when UpdateCapacity reports that something changed enough.
			// Otherwise the label keeps showing the last reply.
			if(!UpdateCapacity()) return;

			if (MyCraneData == null) {
				return;
			}

			Vector3 basePosition = MyCraneData.Base.transform.position;
			Vector3 hoistPosition = MyCraneData.Hoistline.transform.position;

			// Only horizontal distance counts, because y is zeroed on both points. For example, a
			// base at (0,5,0) and a hoist at (3,1,4) are 5 apart before ConvertMetrics.
			float distance = Vector3.Distance(new Vector3(basePosition.x, 0, basePosition.z).ConvertMetrics(true), new Vector3(hoistPosition.x, 0, hoistPosition.z).ConvertMetrics(true));

			craneCapacityValues.CraneID = MyCraneData.CraneID;
			craneCapacityValues.LiftRadius = distance.Round(2);
			craneCapacityValues.BoomLength = MyCraneData.CalculateBoomLength().ConvertMetrics(true).Round(2);
			craneCapacityValues.BoomAngle = MyCraneData.Boom.transform.localEulerAngles.z.Round(2);
			craneCapacityValues.Jib1Angle = MyCraneData.Jib.transform.localEulerAngles.z.Round(2);
			craneCapacityValues.Jib2Angle = MyCraneData.Jib2.transform.localEulerAngles.z.Round(2);
			craneCapacityValues.SwingAngle = MyCraneData.Slewing.transform.localEulerAngles.y.Round(2);

			// The rounded pose is stored in craneCapacityValues before sending, so the next
			// UpdateCapacity compares against what was actually requested.
			WebCallsUtil.UpdateLoadCapacity(craneCapacityValues);
			ChartRadius.UpdateChartRadius();
		}

		/// <summary>
		/// Returns true when a new capacity request is needed. The very first call only creates the
		/// parameter object and returns true, even for a crane with no load. Later calls compare
		/// the live pose against the stored rounded values.
		/// </summary>
		private bool UpdateCapacity() {
		
			if(craneCapacityValues == null) {
				craneCapacityValues = new UpdateCraneCapacityParameter();
				return true;

			} else if (MyCraneData.Load == null || !MyCraneData.hasOriginalLoad) {
				loadCapacity.text = "Capacity: N/A";
				playCapacityAlarm = false;
				return false;
			}

			if (craneCapacityValues.CraneID != MyCraneData.CraneID) {
				return true;
			}

			// Boom length, boom angle and the two jib angles each trigger a request when they move
			// by more than 1 unit.
			if (Mathf.Abs(craneCapacityValues.BoomLength - MyCraneData.CalculateBoomLength().ConvertMetrics(true)) > 1) {
				return true;
			}

			if (Mathf.Abs(craneCapacityValues.BoomAngle - MyCraneData.Boom.transform.localEulerAngles.z) > 1) {
				return true;
			}

			if (Mathf.Abs(craneCapacityValues.Jib1Angle - MyCraneData.Jib.transform.localEulerAngles.z) > 1) {
				return true;
			}

			if (Mathf.Abs(craneCapacityValues.Jib2Angle - MyCraneData.Jib2.transform.localEulerAngles.z) > 1) {
				return true;
			}

			// Swing is allowed a wider band of 5 degrees. For example, with 10 stored, a live
			// value of 14 sends nothing but 16 sends a request. Euler angles wrap, so a swing
			// between 359 and 1 counts as a 358-degree difference.
			if (Mathf.Abs(craneCapacityValues.SwingAngle - MyCraneData.Slewing.transform.localEulerAngles.y) > 5) {
				return true;
			}

			return false;
		}

		private void CalculateCounterWeight() {

			// A counterweight of zero or less is shown as not present.
			if (MyCraneData.CraneDescription.counterweight <= 0) {
				counterWeights.text = "Not Present ctwt";
				return;
			}

			string decWeight = string.Format("{0:n0}", MyCraneData.CraneDescription.counterweight);
			counterWeights.text = decWeight + BHPropertyUtil.WeightLabel() + " ctwt";
		}

		private void CalculateFrontOutriggers() {

			// A front-left percentage of -1 marks a crane with no outrigger readings. A single
			// space keeps the label occupied instead of empty.
			if (MyCraneData.CraneDescription.outriggerPct_FrontLeft == -1) {
				frontOutriggers.text = " "; // empty space on purpose
				return;
			}

			frontOutriggers.text = MyCraneData.CraneDescription.outriggerPct_FrontLeft.ToString() + "%" + " / " + MyCraneData.CraneDescription.outriggerPct_FrontRight.ToString() + "%" + " Front Outriggers";
		}

		private void CalculateRearOutriggers() {

			// The rear label is hidden on the same front-left test as the front label, so both
			// lines blank together.
			if (MyCraneData.CraneDescription.outriggerPct_FrontLeft == -1) {
				rearOutriggers.text = " "; // empty space on purpose
				return;
			}

			rearOutriggers.text = MyCraneData.CraneDescription.outriggerPct_RearLeft.ToString() + "%" + " / " + MyCraneData.CraneDescription.outriggerPct_RearRight.ToString() + "%" + " Rear Outriggers";
		}

		private void SetCraneType() {

			// Combinations not listed in the enums match no case and leave the current image as it
			// is.
			switch ((BaseType)MyCraneData.CraneDescription.baseType) {
				case BaseType.CRAWLERS:

					switch ((BoomType)MyCraneData.CraneDescription.boomType) {
						case BoomType.LATTICE:
							SetCraneImageActive(lattice_Crawlers);
							break;
						case BoomType.TELESCOPING:
							SetCraneImageActive(telescoping_Crawlers);
							break;
					}

					break;

				case BaseType.WHEELS:

					switch ((BoomType)MyCraneData.CraneDescription.boomType) {
						case BoomType.LATTICE:
							SetCraneImageActive(lattice_Wheels);
							break;
						case BoomType.TELESCOPING:
							SetCraneImageActive(telescoping_Wheels);
							break;
					}

					break;

				case BaseType.OUTRIGGERS:

					switch ((BoomType)MyCraneData.CraneDescription.boomType) {
						case BoomType.LATTICE:
							SetCraneImageActive(lattice_Outriggers);
							break;
						case BoomType.TELESCOPING:
							SetCraneImageActive(telescoping_Outriggers);
							break;
					}

					break;
			}
		}

		/// <summary>
		/// Each call replaces the sprite with the colour-swapped result, so a later call on the
		/// same image works on the already swapped sprite. Afterwards only the chosen one of the
		/// six crane images stays active, and the tower image is not touched.
		/// </summary>
		private void SetCraneImageActive(Image craneImageObj) {

			// Swap colors
			craneImageObj.sprite = SpriteColorSwap.SwapColors(craneImageObj.sprite, Color.white, craneColor, 0.5f);
			
			lattice_Crawlers.gameObject.SetActive(craneImageObj == lattice_Crawlers);
			telescoping_Crawlers.gameObject.SetActive(craneImageObj == telescoping_Crawlers);

			lattice_Wheels.gameObject.SetActive(craneImageObj == lattice_Wheels);
			telescoping_Wheels.gameObject.SetActive(craneImageObj == telescoping_Wheels);

			lattice_Outriggers.gameObject.SetActive(craneImageObj == lattice_Outriggers);
			telescoping_Outriggers.gameObject.SetActive(craneImageObj == telescoping_Outriggers);
		}

		private void CalculateSwingAngle() {
			// Get the angle of the slewing controller
			if (MyCraneData.Slewing != null) {
				// The displayed swing is shifted by 180 degrees from the slewing transform's local
				// y rotation, and the sum goes through GetTrueAngle again before formatting.
				float offset = 180;
				float rotationYAngle = MathUtil.GetTrueAngle(MyCraneData.Slewing.transform.localEulerAngles.y);
				string decAngle = string.Format("{0:n0}", MathUtil.GetTrueAngle(rotationYAngle + offset));
				swingAngle.text = decAngle + "° Swing Angle";
			}
		}

		private void CalculateLoadRadius() {
			if (MyCraneData.Base != null && MyCraneData.Hoistline != null) {
				Vector3 basePosition = MyCraneData.Base.transform.position;
				Vector3 hoistPosition = MyCraneData.Hoistline.transform.position;

				float distance = Vector3.Distance(new Vector3(basePosition.x, 0, basePosition.z).ConvertMetrics(true), new Vector3(hoistPosition.x, 0, hoistPosition.z).ConvertMetrics(true));
				// The n format shows two decimals, for example "12.35".
				string decDistance = string.Format("{0:n}", distance);
				loadRadius.text = decDistance + Utilities.GetMetricLabel() + " Load Radius";
			}
		}

		private void CalculateBoomLength() {
			// The length is rounded to the nearest tenth and then shown with two decimals. For
			// example, 30.14 is shown as "30.10".
			float length = MyCraneData.CalculateBoomLength().ConvertMetrics(true).NearestRound(.1f);
			string decLength = string.Format("{0:n}", length);
			boomLength.text = decLength + Utilities.GetMetricLabel() + " Boom Length";
		}

		private void CalculateBoomAngle() {

			if (MyCraneData.Boom != null) {
				float angle = MyCraneData.Boom.transform.localEulerAngles.z.Trim();
				// One decimal place is shown, for example "45.3° Boom Angle".
				string decAngle = string.Format("{0:n1}", angle);

				boomAngle.text = decAngle + "° Boom Angle";
			}
		}

		private void CalculateWindspeed() {
		}

		// Encouragements
		private void ClearMessages() {
			targetReached.gameObject.SetActive(false);
		}
		/// <summary>
		/// Both target handlers ignore which pad fired, so any pad shows or hides the message.
		/// </summary>
		private void TargetReached(TargetPad pad) {
			targetReached.gameObject.SetActive(true);
			targetReached.text = "Target Reached";
			PlayEncouragement();
		}

		private void TargetLeft(TargetPad pad) {
			targetReached.gameObject.SetActive(false);
		}

		private void PlayEncouragement() {
			// If the sound is already playing, it is not restarted when targets are reached in
			// quick succession.
			if (encouragingSFX.isPlaying) {
				return;
			}
			encouragingSFX.loop = false;
			encouragingSFX.Play();
		}

		// Warnings
		private void ClearWarnings() {
			boomWarning.gameObject.SetActive(false);
			swingAngleWarning.gameObject.SetActive(false);
			twoBlockWarning.gameObject.SetActive(false);
		}

		// Boom Limit
		private void BoomAngleWarning(int craneID, bool atMaxAngle) {
			// Warnings are filtered by the crane selected in the menus. An event from another
			// crane hides this label rather than leaving a stale one.
			if (LVCranesManager.Instance.ActiveCraneInMenusData.CraneID != craneID) {
				boomWarning.gameObject.SetActive(false);
				return;
			} else {
				boomWarning.gameObject.SetActive(true);
			}

			if (atMaxAngle) {
				boomWarning.text = "Boom has reached max angle.";
			} else {
				boomWarning.text = "Boom has reached min angle.";
			}

			// The alarm coroutine checks again against the crane in operation, so the label can
			// show while the alarm stays silent.
			StartCoroutine(PlayAlarm(craneID));
		}

		private void ClearBoomWarning(int craneID) {
			// A clear event from another crane is ignored, so it cannot hide this crane's warning.
			if (LVCranesManager.Instance.ActiveCraneInMenusData.CraneID != craneID) {
				return;
			}
			boomWarning.gameObject.SetActive(false);
		}

		// Cab Limits
		private void CabAngleWarning(int craneID, bool atMaxAngle) {
			if (LVCranesManager.Instance.ActiveCraneInMenusData.CraneID != craneID) {
				swingAngleWarning.gameObject.SetActive(false);
				return;
			} else {
				swingAngleWarning.gameObject.SetActive(true);
			}

			if (atMaxAngle) {
				swingAngleWarning.text = "Cab has reached max angle.";
			} else {
				swingAngleWarning.text = "Cab has reached min angle.";
			}

			StartCoroutine(PlayAlarm(craneID));
		}

		private void ClearCabAngleWarning(int craneID) {
			if (LVCranesManager.Instance.ActiveCraneInMenusData.CraneID != craneID) {
				return;
			}

			swingAngleWarning.gameObject.SetActive(false);
		}

		// 2-Block
		private void TwoBlockWarning(int craneID) {
			if (LVCranesManager.Instance.ActiveCraneInMenusData.CraneID != craneID) {
				twoBlockWarning.gameObject.SetActive(false);
				return;
			} else {
				twoBlockWarning.gameObject.SetActive(true);
			}

			twoBlockWarning.text = "Two-Block detected!";
			// The two-block warning uses its own alarm through the audio manager rather than the
			// shared AudioSource.
			StartCoroutine(PlayTwoBlockAlarm());
		}

		private void ClearTwoBlockWarning(int craneID) {
			if (LVCranesManager.Instance.ActiveCraneInMenusData.CraneID != craneID) {
				return;
			}

			twoBlockWarning.gameObject.SetActive(false);
		}

		private bool IsWarningActive() {
			// playCapacityAlarm starts false, becomes true after a capacity reply of 90% or more,
			// and becomes false again after a reply under 90% or when the crane has no load.
			// While it is true every alarm loop keeps running even with no warning label shown.
			return swingAngleWarning.gameObject.activeSelf || boomWarning.gameObject.activeSelf || twoBlockWarning.gameObject.activeSelf || playCapacityAlarm;
		}

		// Alarms
		private IEnumerator PlayAlarm(int craneID) {
			// The AudioSource is shared by every warning and by the capacity alarm. If a loop is
			// already running, the new call exits and the running loop keeps sounding as long as
			// any warning is still active.
			if (alarm.isPlaying || craneID != LVCranesManager.Instance.ActiveCraneInOperationId || !playAlarm) {
				yield break;
			}

			alarm.loop = true;
			alarm.Play();

			// The alarm stops once no warning label is shown and the capacity flag is false, or
			// when another crane takes over operation.
			while (IsWarningActive() && craneID == LVCranesManager.Instance.ActiveCraneInOperationId) {
				yield return null;
			}

			alarm.Stop();
		}

		/// <summary>
		/// Unlike PlayAlarm, this does not check whether the alarm is already on or which crane is
		/// operating. It waits only on IsWarningActive, so a boom, swing or capacity warning also
		/// keeps it running.
		/// </summary>
		private IEnumerator PlayTwoBlockAlarm() {
			if (!playAlarm) {
				yield break;
			}

			LVManager.Instance.LVAudioManager.PlayTwoBlockAlarm(true);

			while (IsWarningActive()) {
				yield return null;
			}

			LVManager.Instance.LVAudioManager.PlayTwoBlockAlarm(false);
		}

		/// <summary>
		/// Every display hears this event. Each one hides itself and its camera unless the data
		/// matches its own crane, so only one display stays visible.
		/// </summary>
		private void ActiveCabChanged(LVCraneData data) {
			if (MyCraneData != data) {
				lmiCamera.enabled = false;
				this.gameObject.SetActive(false);
				return;
			}

			lmiCamera.enabled = true;
			this.gameObject.SetActive(true);

			int boomType = data.CraneDescription.boomType;
			int baseType = data.CraneDescription.baseType;

			// Boom type 1 is lattice and 2 is telescoping, matching the enum values. Any other
			// code leaves the images unchanged.
			if (boomType == 1) {
				SetImageForLattice(baseType);
			} else if (boomType == 2) {
				SetImageForTelescoping(baseType);
			}
		}

		private void SetImageForLattice(int baseType) {
			// All six images are switched off first, so a base type other than 1, 2 or 3 leaves no
			// crane image shown.
			ToggleOffCraneImages();

			switch  (baseType) {
				case 1:
					lattice_Crawlers.gameObject.SetActive(true);
					break;
				case 2:
					lattice_Wheels.gameObject.SetActive(true);
					break;
				case 3:
					lattice_Outriggers.gameObject.SetActive(true);
					break;
			}
		}

		private void SetImageForTelescoping(int baseType) {
			ToggleOffCraneImages();

			switch (baseType) {
				case 1:
					telescoping_Crawlers.gameObject.SetActive(true);
					break;
				case 2:
					telescoping_Wheels.gameObject.SetActive(true);
					break;
				case 3:
					telescoping_Outriggers.gameObject.SetActive(true);
					break;
			}
		}

		private void ToggleOffCraneImages() {
			lattice_Crawlers.gameObject.SetActive(false);
			telescoping_Crawlers.gameObject.SetActive(false);

			lattice_Wheels.gameObject.SetActive(false);
			telescoping_Wheels.gameObject.SetActive(false);

			lattice_Outriggers.gameObject.SetActive(false);
			telescoping_Outriggers.gameObject.SetActive(false);
		}

		public void UpdateChartCapacity(UpdateCraneCapacityParameter mSettings) {
			
			// Replies for other cranes are ignored, because every display receives the same reply
			// type.
			if (mSettings.CraneID != MyCraneData.CraneID) {
				return;
			}

			if (MyCraneData.Load == null || !MyCraneData.hasOriginalLoad) {
				loadCapacity.text = "Capacity: N/A";
				return;
			}

			// Only weight and percentage are copied, so the stored pose used by UpdateCapacity is
			// kept.
			craneCapacityValues.CapacityWeight = mSettings.CapacityWeight;
			craneCapacityValues.CapacityPercentage = mSettings.CapacityPercentage;

			string capacityPercentage = Mathf.RoundToInt(mSettings.CapacityPercentage).ToString() + "%";
			loadCapacity.text = mSettings.CapacityWeight.ToString("N0") + " " + BHPropertyUtil.WeightLabel() + " (" + capacityPercentage + ")";

			// The colour bands use the unrounded percentage. For example, 89.6 is shown as "90%"
			// but coloured yellow, with no alarm. At 90 or more the flag set here keeps PlayAlarm
			// looping until a lower reply arrives.
			if (mSettings.CapacityPercentage >= 90) {
				loadCapacity.color = new Color(1.0f, 0.36f, 0.36f, 1.0f); // Reddish color #FF5D5D
				playCapacityAlarm = true;
				StartCoroutine(PlayAlarm(mSettings.CraneID));
			} else if (mSettings.CapacityPercentage >= 75) {
				loadCapacity.color = new Color(1.0f, 0.96f, 0.36f, 1.0f); // Yellowish color #FFF55D
				playCapacityAlarm = false;
				alarm.Stop();
			} else {
				loadCapacity.color = Color.white;
				playCapacityAlarm = false;
				alarm.Stop();
			}
		}
	}
}
