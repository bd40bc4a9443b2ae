/*
 * Builds a level from editor context-menu commands: it picks a random car start and final point
 * from the current LevelMap, places get-on missions within reach of the start, scatters barrier
 * cars, and then orders and toggles the missions by the parking lots that hold the start and final
 * points. The scene objects are shared state; motorGetOnAreaList is ordered so that a stop inside
 * the start lot sits at index 0 and a stop inside the final lot sits last. CheckParkingLots has to
 * refresh startParkingLot, finalParkingLot and parkingLots before any check reads them, which is
 * why each check calls it first. SaveLevelInfo stores the placed objects as TransformInfo values,
 * and InstantiateLevel rebuilds any missing objects from them.
 */
using UnityEngine;
using System.Collections.Generic;
using ExtensityMethodLibrary;


//產生關卡使用
public class LevelCreator : MonoBehaviour {
	#region -變數-

	public GameObject finalPoint;
	/// <summary>
	/// Filled by SaveLevelInfo; a zero position here tells InstantiateLevel that no final point
	/// exists.
	/// </summary>
	public TransformInfo finalPointInfo;
	//車子開始的位置唯一一個
	public GameObject startPoint;
	public TransformInfo startPointInfo;
	/// <summary>
	/// Passed with startPoint to the map's filter when mission candidates are gathered.
	/// </summary>
	public float maxDistanceFarFromStartPoint;
	//最大的關卡地圖
	public LevelMap currentLevelMap;
	//產生多少任務點，以及除車子起始點還有的停車場
	//以及範圍內的任務點都決定好
	public int missionCount = 4;
	//包含最終的打卡點一共有幾個任務點和打卡點
	public ParkingLotControl startParkingLot;
	public ParkingLotControl finalParkingLot;
	/// <summary>
	/// Every ParkingLotControl found by the last CheckParkingLots call.
	/// </summary>
	public ParkingLotControl[] parkingLots;
	/// <summary>
	/// The mission inside the start lot, moved to index 0 of motorGetOnAreaList.
	/// </summary>
	public BusParkMission firstStopMission;
	/// <summary>
	/// The mission inside the final lot, moved to the end of motorGetOnAreaList and deactivated.
	/// </summary>
	public BusParkMission lastStopMission;
	/// <summary>
	/// Missions in play order; the checks below reorder it and apply ClearNullItem to it.
	/// </summary>
	public List<BusParkMission> motorGetOnAreaList = new List<BusParkMission>();
	/// <summary>
	/// Parent transforms of the missions, in list order, written by SaveLevelInfo and read by
	/// InstantiateLevel.
	/// </summary>
	public List<TransformInfo> missionPointInfo = new List<TransformInfo>();
	public List<RandomBarrierCar> barrierCars = new List<RandomBarrierCar>();
	public float insideStationBarrierMinDistance = 8.0f;
	/// <summary>
	/// Chance per point of a barrier car at points inside the start or final lot.
	/// </summary>
	public float insideStationProbability = 0.45f;
	/// <summary>
	/// Chance per point of a barrier car at final points outside both lots.
	/// </summary>
	public float outsideStationProbability = 0.2f;

	/// <summary>
	/// Holds the full candidate set after availableMissionList has had its picked points removed.
	/// </summary>
	public List<MotorMissionPoint> tempAvailableMission = new List<MotorMissionPoint>();
	public List<MotorMissionPoint> availableMissionList = new List<MotorMissionPoint>();
	public List<MotorMissionPoint> allMissionList = new List<MotorMissionPoint>();
	public List<MotorMissionPoint> allFinalPoint = new List<MotorMissionPoint>();
	public List<MotorMissionPoint> barrierCarAvailableFinalPoints = new List<MotorMissionPoint>();

	public LayerMask groundLayer;
	/// <summary>
	/// Passed with groundLayer to SetGroundPosition.GetGroundPosition.
	/// </summary>
	public int groundDetectOffset = 1;
	/// <summary>
	/// Height added above the ground hit for mission and barrier roots.
	/// </summary>
	public float parkAreaUpOffset = 0.05f;

	#endregion

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	#region -產生關卡info-

	#region -產生點位-

	/// <summary>
	/// Order matters: missions are filtered around startPoint and lots are found from startPoint
	/// and finalPoint, so both are made first.
	/// </summary>
	[ContextMenu("CreateLevel")]
	void CreateLevel(){
		//隨機產生起點
		CreateCarStart();

		//隨機產生終點
		CreateFinalPoint();
		
		//產生任務點
		CreateMissionPointAndFinalPoint();
	}

	[ContextMenu("CreateMissionPointAndFinalPoint")]
	void CreateMissionPointAndFinalPoint(){
		//清除所有原本的任務點
		ClearMissionPoints();

		// Needs startPoint; it is the centre of the distance filter below.
		MotorMissionPoint targetPoint = null;

		//以想要的任務數來產生
		//先判斷剩餘正在距離範圍內的任務點有無少於需求的任務點的數量
		availableMissionList = currentLevelMap.GetAvailableMotorMissionPointList(currentLevelMap.motorMissionPointList, startPoint.transform, maxDistanceFarFromStartPoint, 3f);
		tempAvailableMission.Clear();
		tempAvailableMission.AddRange(availableMissionList);

		// Old missions are already cleared at this point, so an error here leaves the level with
		// no missions.
		if(availableMissionList.Count < missionCount){
			Debug.LogError("Error Not Enough MissionPoints");
			return;
		}

		//然後就重複產生不影響中間的info列表
		for (int i = 0; i < missionCount; i++) {
			//隨機的挑選任務點位置，在使用過後刪除
			targetPoint = availableMissionList[Random.Range(0, availableMissionList.Count * 100) % availableMissionList.Count];
			//產生任務點
			GameObject missionPoint = CreateMissionPoint(targetPoint, currentLevelMap.motorGetOnAreaPrefab, false);
			BusParkMission tempMission = missionPoint.GetComponentInChildren<BusParkMission>();
			// The root was grounded with parkAreaUpOffset inside CreateMissionPoint; this also
			// drops the bus stop child onto the ground with no offset.
			SetToGroundPosiiton(tempMission.busStopObject);
			//保存在控制器中
			motorGetOnAreaList.Add(tempMission);
			//放在leve1腳本底下
			missionPoint.transform.parent = transform;
			//命名
			missionPoint.name = "GetOnMission" + (i + 1);

			//移除原本的任務點
			availableMissionList.Remove(targetPoint);
		}

		//隨機產生一些路障車
		CreatedBarrierCar();

		//檢查最後一個時候和停車場有無衝突
		CheckParkingLotLastStop();

		// The last-stop check runs first; each check skips the mission the other currently holds,
		// so one mission can't be both.
		CheckParkingLotFirstStop();

		// Runs after the reordering because it deactivates whatever mission ends up last.
		CheckParkingLotBusStopState();
	}

	/// <summary>
	/// Adds a mission inside the final lot only when the check finds none there already.
	/// </summary>
	[ContextMenu("CreateParkingLotLastStop")]
	public void CreateParkingLotLastStop(){
		if(lastStopMission == null){
			CheckParkingLotLastStop();
		}

		if(lastStopMission == null){
			// Returns null when there is no final lot or no mission point lies inside it; then no
			// stop is made.
			MotorMissionPoint gotOnTargetPoint = GetParkingLotMotorMissionPoint(finalParkingLot);
			if(gotOnTargetPoint == null){
				return;
			}

			//產生任務點
			GameObject missionPoint = CreateMissionPoint(gotOnTargetPoint, currentLevelMap.motorGetOnAreaPrefab, false);
			BusParkMission tempMission = missionPoint.GetComponentInChildren<BusParkMission>();
			SetToGroundPosiiton(tempMission.busStopObject);
			//保存在控制器中
			motorGetOnAreaList.Add(tempMission);
			//放在leve1腳本底下
			missionPoint.transform.parent = transform;
			//命名
			missionPoint.name = "GetOnMission" + motorGetOnAreaList.Count;
			// Rerun so the new mission is picked as lastStopMission and moved to the end.
			CheckParkingLotLastStop();
		}
	}

	/// <summary>
	/// Like CreateParkingLotLastStop, but for the start lot; the new mission is inserted at index 0
	/// instead of appended.
	/// </summary>
	[ContextMenu("CreateParkingLotFirstStop")]
	public void CreateParkingLotFirstStop(){
		if(firstStopMission == null){
			CheckParkingLotFirstStop();
		}
		
		if(firstStopMission == null){
			MotorMissionPoint gotOnTargetPoint = GetParkingLotMotorMissionPoint(startParkingLot);
			if(gotOnTargetPoint == null){
				return;
			}
			
			//產生任務點
			GameObject missionPoint = CreateMissionPoint(gotOnTargetPoint, currentLevelMap.motorGetOnAreaPrefab, false);
			BusParkMission tempMission = missionPoint.GetComponentInChildren<BusParkMission>();
			SetToGroundPosiiton(tempMission.busStopObject);
			//保存在控制器中
			motorGetOnAreaList.Insert(0, tempMission);
			//放在leve1腳本底下
			missionPoint.transform.parent = transform;
			//命名
			missionPoint.name = "GetOnMission" + 0;
			// Rerun so the new mission becomes firstStopMission.
			CheckParkingLotFirstStop();
		}
	}

	/// <summary>
	/// Picks a random mission point that lies inside the given lot, or returns null when there is no
	/// lot or it holds none.
	/// </summary>
	private MotorMissionPoint GetParkingLotMotorMissionPoint(ParkingLotControl targetParkingLot){
		MotorMissionPoint targetPoint = null;

		List<MotorMissionPoint> tempMotorMissionPointList = new List<MotorMissionPoint>();
		List<MotorMissionPoint> availablePointList = new List<MotorMissionPoint>();
		tempMotorMissionPointList.AddRange(currentLevelMap.motorMissionPointList);
		for (int i = 0; i < tempMotorMissionPointList.Count; i++) {
			//判斷過私在範圍裡面就保存起來
			if(targetParkingLot != null && targetParkingLot.IsParkAreaInParkingLot(tempMotorMissionPointList[i].transform)){
				availablePointList.Add(tempMotorMissionPointList[i]);
			}
		}
		if(availablePointList.Count > 0){
			// Same pick as elsewhere: for 3 points the range is 0 to 299, and the modulo gives an
			// index from 0 to 2.
			targetPoint = availablePointList[Random.Range(0, availablePointList.Count * 100) % availablePointList.Count];
		}

		return targetPoint;
	}
	#endregion

	/// <summary>
	/// Picks a start point, placed at its park-area position rather than on the ground.
	/// </summary>
	[ContextMenu("CreateCarStart")]
	void CreateCarStart(){
		//清除原本的起點
		ClearStartPoint();

		// Overwrites the shared candidate lists; CreateMissionPointAndFinalPoint rebuilds them
		// afterwards.
		allMissionList = currentLevelMap.GetAvailableMotorMissionPointList(currentLevelMap.motorStartPointList, null, float.MaxValue, 0f);
		availableMissionList = new List<MotorMissionPoint>();
		availableMissionList.AddRange(allMissionList);
		// Needs at least one start point in the map, because the modulo by Count fails when the
		// list is empty.
		MotorMissionPoint targetPoint = availableMissionList[Random.Range(0, availableMissionList.Count * 100) % availableMissionList.Count];
		
		startPoint = CreateMissionPoint(targetPoint, currentLevelMap.carStartPointPrefab, true);
		startPoint.transform.parent = transform;
	}
	
	[ContextMenu("CreateFinalPoint")]
	void CreateFinalPoint(){
		//清除原本的終點
		ClearFinalPoint();

		allMissionList = currentLevelMap.GetAvailableMotorMissionPointList(currentLevelMap.motorMissionFinalPointList, null, float.MaxValue, 0f);
		availableMissionList = new List<MotorMissionPoint>();
		availableMissionList.AddRange(allMissionList);
		MotorMissionPoint targetPoint = availableMissionList[Random.Range(0, availableMissionList.Count * 100) % availableMissionList.Count];
		
		// The final point is grounded with parkAreaUpOffset because useParkAreaPosition is false.
		finalPoint = CreateMissionPoint(targetPoint, currentLevelMap.finalPointPrefab, false);
		finalPoint.name = "FinalPoint";
		finalPoint.transform.parent = transform;
	}
	/// <summary>
	/// Resets everything CreateLevel and CreatedBarrierCar produce, along with the scratch lists.
	/// </summary>
	[ContextMenu("ClearLevel")]
	void ClearLevel(){
		//清除原本的起點
		ClearStartPoint();

		//清除原本的終點
		ClearFinalPoint();

		//清除可用任務點
		tempAvailableMission.Clear();
		availableMissionList.Clear();
		allMissionList.Clear();
		allFinalPoint.Clear();
		barrierCarAvailableFinalPoints.Clear();

		//清除原本的任務點
		ClearMissionPoints();

		//清楚原本的路障車
		ClearBarrierCars();
		
	}

	private void ClearFinalPoint(){
		if(finalPoint != null){
			finalPoint.DestroyObject();
		}
	}

	private void ClearStartPoint(){
		if(startPoint != null){
			startPoint.DestroyObject();
		}
	}

	private void ClearMissionPoints(){
		for (int i = 0; i < motorGetOnAreaList.Count; i++) {
			if(motorGetOnAreaList[i] != null){
				// The mission's parent object is destroyed, which takes the BusParkMission with
				// it.
				motorGetOnAreaList[i].transform.parent.gameObject.DestroyObject();
			}
		}
		motorGetOnAreaList.ClearNullItem();
	}
	
	/// <summary>
	/// With useParkAreaPosition the position comes from the map's park-area conversion and isn't
	/// grounded; otherwise the point's own position is dropped to the ground plus parkAreaUpOffset.
	/// </summary>
	public GameObject CreateMissionPoint(MotorMissionPoint targetPoint, GameObject targetPrefab, bool useParkAreaPosition){
		GameObject resultObject = Instantiate(targetPrefab);
		resultObject.transform.rotation = targetPoint.transform.rotation;
		if(useParkAreaPosition){
			resultObject.transform.position = currentLevelMap.MissionPointPositionToParkAreaPosition(targetPoint);
		}else{
			resultObject.transform.position = targetPoint.transform.position;
			//設定為在空中
			SetToGroundPosiiton(resultObject, parkAreaUpOffset);
		}

		return resultObject;
	}

	/// <summary>
	/// The object is inactive while it moves and active afterwards, even if it was inactive before
	/// the call.
	/// </summary>
	private void SetToGroundPosiiton(GameObject targetObject, float upOffset = 0){
		targetObject.SetActive(false);
		targetObject.transform.position = GetGroundPosition(targetObject.transform.position) + upOffset * Vector3.up;
		targetObject.SetActive(true);
	}

	[ContextMenu("SaveLevelInfo")]
	public void SaveLevelInfo(){
		//存取起點
		if(startPoint == null){
			// Falls back to a child named like the start prefab; the start point is required, so
			// if neither exists this line throws.
			startPoint = transform.FindChild(currentLevelMap.carStartPointPrefab.name).gameObject;
		}
		startPointInfo.position = startPoint.transform.position;
		startPointInfo.rotation = startPoint.transform.rotation.eulerAngles;

		//存取終點
		if(finalPoint == null){
			Transform finalPointTransform = transform.FindChild(currentLevelMap.finalPointPrefab.name);
			if(finalPointTransform != null){
				finalPoint = finalPointTransform.gameObject;
			}
		}
		if(finalPoint != null){
			finalPointInfo.position = finalPoint.transform.position;
			finalPointInfo.rotation = finalPoint.transform.rotation.eulerAngles;
		}else{
			// Zero vectors mark "no final point" for InstantiateLevel, so a real final point at
			// the origin would not be rebuilt.
			finalPointInfo.position = Vector3.zero;
			finalPointInfo.rotation = Vector3.zero;
		}

		missionPointInfo.Clear();
		//保存途中點資訊
		motorGetOnAreaList.ClearNullItem();
		if(motorGetOnAreaList.Count < 1){
			// Passing true also collects missions on inactive objects, such as a deactivated last
			// stop.
			motorGetOnAreaList.AddRange(GetComponentsInChildren<BusParkMission>(true));
		}
		for (int i = 0; i < motorGetOnAreaList.Count; i++) {
			// Stores the parent's transform, matching what ClearMissionPoints destroys and
			// InstantiateMissionPoint recreates.
			Transform missionPoint = motorGetOnAreaList[i].transform.parent;
			TransformInfo newInfo = new TransformInfo();
			newInfo.position = missionPoint.position;
			newInfo.rotation = missionPoint.rotation.eulerAngles;
			missionPointInfo.Add(newInfo);
		}
	}

	[ContextMenu("InstantiateLevel")]
	public void InstantiateLevel(){
		if(startPoint == null){
			startPoint = InstantiateMissionPoint(startPointInfo, currentLevelMap.carStartPointPrefab);
			startPoint.name = currentLevelMap.carStartPointPrefab.name;
		}else{
			// An existing start object is passed to LoadInfo instead of being recreated.
			startPointInfo.LoadInfo(startPoint.transform);
		}

		//產生終點
		if(finalPointInfo.position != Vector3.zero){
			if(finalPoint == null){
				finalPoint = InstantiateMissionPoint(finalPointInfo, currentLevelMap.finalPointPrefab);
				finalPoint.name = currentLevelMap.finalPointPrefab.name;
			}else{
				finalPointInfo.LoadInfo(finalPoint.transform);
			}
		}

		//產生中途點
		for (int i = 0; i < missionPointInfo.Count; i++) {
			// Fills only the slots that are missing or null, so missions already in the scene stay
			// as they are.
			if(motorGetOnAreaList.Count <= i || motorGetOnAreaList[i] == null){
				GameObject missionPoint = InstantiateMissionPoint(missionPointInfo[i], currentLevelMap.motorGetOnAreaPrefab);
				BusParkMission tempMission = missionPoint.GetComponentInChildren<BusParkMission>();
				SetToGroundPosiiton(tempMission.busStopObject);
				if(motorGetOnAreaList.Count <= i){
					motorGetOnAreaList.Add(tempMission);
				}else{
					motorGetOnAreaList[i] = tempMission;
				}
				missionPoint.name = "GetOnMission" + (i + 1);
			}
		}

		//隨機產生一些路障車
		CreatedBarrierCar();

		//檢查最後一個時候和停車場有無衝突
		CheckParkingLotLastStop();

		CheckParkingLotFirstStop();

		CheckParkingLotBusStopState();
	}

	/// <summary>
	/// If no final lot holds the final point, lastStopMission keeps its old value.
	/// </summary>
	private void CheckParkingLotLastStop(){
		motorGetOnAreaList.ClearNullItem();
		CheckParkingLots();

		if(finalParkingLot != null){
			lastStopMission = null;
			for (int i = 0; i < motorGetOnAreaList.Count; i++) {
				// If several missions lie in the lot, the last one in list order wins.
				if(finalParkingLot.IsParkAreaInParkingLot(motorGetOnAreaList[i].transform)){
					if(motorGetOnAreaList[i] != firstStopMission){
						lastStopMission = motorGetOnAreaList[i];
					}
				}else{
				}
			}

			if(lastStopMission != null){
				motorGetOnAreaList.Remove(lastStopMission);
				// Deactivated before it is appended to the end of the list.
				lastStopMission.gameObject.SetActive(false);
				motorGetOnAreaList.Add(lastStopMission);
			}
		}
	}

	public void CheckParkingLotFirstStop(){
		CheckParkingLots();

		motorGetOnAreaList.ClearNullItem();
		if(startParkingLot != null){
			firstStopMission = null;
			for (int i = 0; i < motorGetOnAreaList.Count; i++) {
				// The last matching mission in list order becomes the first stop.
				if(startParkingLot.IsParkAreaInParkingLot(motorGetOnAreaList[i].transform)){
					if(motorGetOnAreaList[i] != lastStopMission){
						firstStopMission = motorGetOnAreaList[i];
					}
				}else{
				}
			}
			
			if(firstStopMission != null){
				motorGetOnAreaList.Remove(firstStopMission);
				motorGetOnAreaList.Insert(0, firstStopMission);
			}
		}
	}

	/// <summary>
	/// Shows every mission and bus stop, then hides the bus stop of each mission that lies inside
	/// any lot. For example, with 5 missions where the second is in a lot, the second loses its bus
	/// stop but stays active, and the fifth ends up inactive.
	/// </summary>
	[ContextMenu("CheckParkingLotBusStopState")]
	public void CheckParkingLotBusStopState(){
		CheckParkingLots();

		motorGetOnAreaList.ClearNullItem();

		for (int i = 0; i < motorGetOnAreaList.Count; i++) {
			motorGetOnAreaList[i].gameObject.SetActive(true);
			motorGetOnAreaList[i].busStopObject.SetActive(true);
		}

		for (int i = 0; i < motorGetOnAreaList.Count; i++) {
			for (int j = 0; j < parkingLots.Length; j++) {
				if(parkingLots[j] != null && parkingLots[j].IsParkAreaInParkingLot(motorGetOnAreaList[i].transform)){
					motorGetOnAreaList[i].busStopObject.SetActive(false);
					if(i == motorGetOnAreaList.Count - 1){
						motorGetOnAreaList[i].gameObject.SetActive(false);
					}
				}else{
				}
			}
		}

		// Whatever mission is last ends up inactive, whether or not it lies in a lot.
		if(motorGetOnAreaList.Count > 0){
			motorGetOnAreaList[motorGetOnAreaList.Count - 1].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Uses parkingLots from the last CheckParkingLots call without refreshing it. It activates the
	/// last mission, and if that mission lies in a lot, it makes that lot finalParkingLot and asks
	/// the parking-lot arrow to search for the entrance.
	/// </summary>
	public void CheckParkingLotLastMissionWithLastParkingLot(){
		bool showArrow = false;
		for (int j = 0; j < parkingLots.Length; j++) {
			if(parkingLots[j] != null){
				for (int i = 0; i < motorGetOnAreaList.Count; i++) {
					if(motorGetOnAreaList[i] != null){
						if(i == motorGetOnAreaList.Count - 1){
							motorGetOnAreaList[i].gameObject.SetActive(true);
						}
						if(parkingLots[j].IsParkAreaInParkingLot(motorGetOnAreaList[i].transform)){
							if(i == motorGetOnAreaList.Count - 1){
								motorGetOnAreaList[i].gameObject.SetActive(true);
								showArrow = true;
								// With several matching lots, the last one in array order becomes
								// finalParkingLot.
								finalParkingLot = parkingLots[j];
							}
						}else{
						}
					}
				}
			}
		}
		if(showArrow && CarParkGameRule.instanse.parkingLotArrow != null){
			CarParkGameRule.instanse.parkingLotArrow.SearchEntrance();
		}
	}

	/// <summary>
	/// Parents the object to this creator, applies the saved Euler rotation and position, then
	/// drops it to the ground plus parkAreaUpOffset.
	/// </summary>
	public GameObject InstantiateMissionPoint(TransformInfo targetInfo, GameObject targetPrefab){
		GameObject resultObject = Instantiate(targetPrefab);
		resultObject.transform.parent = transform;
		resultObject.transform.rotation = Quaternion.Euler(targetInfo.rotation);
		resultObject.transform.position = targetInfo.position;
		SetToGroundPosiiton(resultObject, parkAreaUpOffset);
		return resultObject;
	}

	[ContextMenu("CreatedBarrierCar")]
	public void CreatedBarrierCar(){
		//清除原本的路障
		ClearBarrierCars();

		//建立原本的終點位置列表
		allFinalPoint.Clear();
		// Every final point of the map is a barrier candidate, not only the one used as
		// finalPoint.
		allFinalPoint.AddRange(currentLevelMap.motorMissionFinalPointList);

		CheckParkingLots();

		barrierCarAvailableFinalPoints.Clear();
		if(startParkingLot != null){
			for (int i = 0; i < allFinalPoint.Count; i++) {
				//如果這一個點是停車場的點，就移除
				if(startParkingLot.IsParkAreaInParkingLot(allFinalPoint[i].transform) && !barrierCarAvailableFinalPoints.Contains(allFinalPoint[i])){
					barrierCarAvailableFinalPoints.Add(allFinalPoint[i]);
					allFinalPoint.RemoveAt(i);
					// Stepping back after RemoveAt keeps the next element, which has shifted into
					// slot i, from being skipped.
					i--;
				}
			}
		}

		if(finalParkingLot != null){
			for (int i = 0; i < allFinalPoint.Count; i++) {
				//如果這一個點是停車場的點，就移除
				if(finalParkingLot.IsParkAreaInParkingLot(allFinalPoint[i].transform) && !barrierCarAvailableFinalPoints.Contains(allFinalPoint[i])){
					barrierCarAvailableFinalPoints.Add(allFinalPoint[i]);
					allFinalPoint.RemoveAt(i);
					i--;
				}
			}
		}

		// One TransformInfo is reused for every car; SaveInfo is called with each point's
		// transform before use.
		TransformInfo barrierInfo = new TransformInfo();
		float random;
		for (int i = 0; i < allFinalPoint.Count; i++) {
			random = Random.Range(0f, 1f);
			// Random.Range(0f, 1f) includes both ends, so with the default 0.2 about one outside
			// point in five gets a car.
			if(random <= outsideStationProbability){
				barrierInfo.SaveInfo(allFinalPoint[i].transform);
				GameObject barrierObject = InstantiateMissionPoint(barrierInfo, currentLevelMap.GetRandomBarrierCarPrefab(false));
				barrierObject.transform.parent = transform;
				// For example, a clone named X(Clone) at index 2 becomes X_Far3.
				barrierObject.name = barrierObject.name.Replace("(Clone)","_") + "Far" + (i + 1);
				barrierCars.Add(barrierObject.GetComponent<RandomBarrierCar>());
			}
		}

		if(startPoint != null){
			// Filters the inside-lot points around the start point, passing
			// insideStationBarrierMinDistance; the final point gets the same filter next.
			barrierCarAvailableFinalPoints = currentLevelMap.GetAvailableMotorMissionPointList(barrierCarAvailableFinalPoints, startPoint.transform, float.MaxValue, insideStationBarrierMinDistance);
		}
		
		if(finalPoint != null){
			barrierCarAvailableFinalPoints = currentLevelMap.GetAvailableMotorMissionPointList(barrierCarAvailableFinalPoints, finalPoint.transform, float.MaxValue, insideStationBarrierMinDistance);
		}

		if(barrierCarAvailableFinalPoints != null){
			for (int i = 0; i < barrierCarAvailableFinalPoints.Count; i++) {
				random = Random.Range(0f, 1f);
				if(random <= insideStationProbability){
					barrierInfo.SaveInfo(barrierCarAvailableFinalPoints[i].transform);
					GameObject barrierObject = InstantiateMissionPoint(barrierInfo, currentLevelMap.GetRandomBarrierCarPrefab(false));
					barrierObject.transform.parent = transform;
					barrierObject.name = barrierObject.name.Replace("(Clone)","_") + "Closed" + (i + 1);
					barrierCars.Add(barrierObject.GetComponent<RandomBarrierCar>());
				}
			}
		}
	}

	[ContextMenu("ClearBarrierCars")]
	void ClearBarrierCars(){
		for (int i = 0; i < barrierCars.Count; i++) {
			if(barrierCars[i] != null){
				barrierCars[i].gameObject.DestroyObject();
			}
		}
		barrierCars.ClearNullItem();
	}

	[ContextMenu("CheckParkingLots")]
	void CheckParkingLots(){
		// Both lots are reset first, so a point outside every lot leaves its field null.
		startParkingLot = null;
		finalParkingLot = null;
		// FindObjectsOfType returns only active objects, so lots on inactive objects are ignored.
		parkingLots = FindObjectsOfType<ParkingLotControl>();

		if(startPoint != null){
			for (int i = 0; i < parkingLots.Length; i++) {
				if(parkingLots[i].IsParkAreaInParkingLot(startPoint.transform)){
					// If lots overlap, the last one in array order that holds the point wins.
					startParkingLot = parkingLots[i];
				}
			}
		}

		if(finalPoint != null){
			for (int i = 0; i < parkingLots.Length; i++) {
				if(parkingLots[i].IsParkAreaInParkingLot(finalPoint.transform)){
					finalParkingLot = parkingLots[i];
				}
			}
		}
	}

	#endregion

	#region -產生限位-

	/// <summary>
	/// Used both for mission roots and, with no offset, for bus stop children.
	/// </summary>
	public Vector3 GetGroundPosition(Vector3 sourcePosition){
		return SetGroundPosition.GetGroundPosition(sourcePosition, groundDetectOffset, groundLayer);
	}
	#endregion
}
