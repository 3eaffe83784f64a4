/*
 * Keeps the stage's physics props, spawned humans and enemy cars, and stage objects in step with
 * the game state hooks. On title it gathers every rigidbody under objects tagged
 * DynamicObjectParent once, sleeps them and records their poses, adds collision detectors, then
 * spawns a human or car at each spawn marker. Result and retry put moved props back to their
 * recorded pose, sleep them, destroy the spawned humans and cars and end the stage objects; retry
 * then respawns them. While in game, each physics step shows or hides a small round-robin slice of
 * each group by what PlayerMgr.IsInPlayer reports.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StageMgr : ManagerBase<StageMgr> {

	[SerializeField] private Sprite[] StageThumnails;
	[SerializeField] private Sprite[] StageLockThumnails;

	private Rigidbody[] allRigidbody;
	private BackupPosRot[] backupPosRot;

	private StageObjectBase[] stageObjectList;

	/// <summary>
	/// Physics step counter; its value picks which slice of each list the culling passes check.
	/// </summary>
	private int fixedUpdateCnt = 0;

	[SerializeField] private Human humanPrefab;
	private HumanSpawnData[] humanSpawnPoss;
	private List<Human> humanList = new List<Human>();

	[SerializeField] private EnemyCar enemyCarPrefab;
	
	private EnemyCarSpawnData[] enemyCarSpawnPoss;

	private List<EnemyCar> enemyCarList = new List<EnemyCar>();

	/// <summary>
	/// World y of the top face of the soil box collider; stays 0 if no soil object is found.
	/// </summary>
	private float groundTopPosY;

	protected override void Awake(){
		base.Awake();
	}
	
	// Use this for initialization
	protected override void InitInitialize(){
		base.InitInitialize();
		Debug.Log("DataBase IsFirst:" + SingletonMonoBehaviour<DataBaseMgr>.Instance.IsFirst());
	}

	protected override void InitTitle(){
		base.InitTitle();

		// Props are gathered and their poses recorded only on the first title; later titles keep
		// that first backup.
		if(allRigidbody == null)
		{
			initAllDynamicObject();
		}
		initGroundData();
		Debug.Log(SingletonMonoBehaviour<GameMgr>.Instance.state);
		// Reads allRigidbody, so it has to follow the gathering above.
		InitCollisionEventDetectors();
		if(humanSpawnPoss == null){
			initHumanSpawnPos();
		}
		if(enemyCarSpawnPoss == null){
			initEnemyCarSpawnPos();
		}
		SpawnAllHuman();
		SpawnAllCar();
		initStageObjects();
	}
	protected override void InitInGame()
	{
		base.InitInGame();
		// Full pass over all props once on entering play; the round-robin in FixedUpdate keeps it
		// current afterwards.
		disableAllFarObject();
	}
	
	protected override void EndResult()
	{
		base.EndResult();

		ResetAllDynamicObject();

		SleepAllDynamicObject();

		// Props are slept now and again after the next physics step, so a body that step wakes
		// ends up asleep too.
		StartCoroutine(SleepLate());
		// Humans and cars are destroyed rather than reset; retry spawns new ones from the same
		// markers.
		DestroyAllHuman();
		DestroyAllCar();
		endStageObjects();
	}

	protected override void InitRetry()
	{
		base.InitRetry();
		ResetAllDynamicObject();
		SleepAllDynamicObject();
		StartCoroutine(SleepLate());
		DestroyAllHuman();
		DestroyAllCar();
		endStageObjects();
		if(humanSpawnPoss == null){
			initHumanSpawnPos();
		}
		if(enemyCarSpawnPoss == null){
			initEnemyCarSpawnPos();
		}
		SpawnAllHuman();
		SpawnAllCar();
		initStageObjects();
	}

	private void initAllDynamicObject()
	{
		List<Rigidbody> rigidbodies = new List<Rigidbody>();
		GameObject[] dynamicObjectParents = GameObject.FindGameObjectsWithTag("DynamicObjectParent");
		foreach(GameObject g in dynamicObjectParents)
		{
			rigidbodies.AddRange(g.GetComponentsInChildren<Rigidbody>());
		}

		allRigidbody = rigidbodies.ToArray();
		SleepAllDynamicObject();
		BackupAllDynamicObject();

	}

	private void SleepAllDynamicObject(){
		for (int i = 0; i < allRigidbody.Length; i++) {
			allRigidbody[i].Sleep();
		}
	}
	
	private IEnumerator SleepLate(){
		yield return new WaitForFixedUpdate();
		SleepAllDynamicObject();
	}

	private void BackupAllDynamicObject()
	{
		backupPosRot = new BackupPosRot[allRigidbody.Length];
		for(int i = 0; i < allRigidbody.Length; i++)
		{
			// backupPosRot[i] pairs with allRigidbody[i]; ResetAllDynamicObject depends on that
			// index match.
			backupPosRot[i] = new BackupPosRot(allRigidbody[i].transform.position, allRigidbody[i].transform.rotation);
		}
	}

	private void ResetAllDynamicObject()
	{
		for(int i = 0; i < allRigidbody.Length; i++)
		{
			Rigidbody rig = allRigidbody[i];
			BackupPosRot backup = backupPosRot[i];
			// Only props that moved or turned lose their velocity and are teleported back; OnReset
			// runs on every detector either way.
			if(rig.transform.position != backup.pos || rig.transform.rotation != backup.rot)
			{
				rig.velocity = Vector3.zero;
				rig.angularVelocity = Vector3.zero;
				rig.transform.position = backup.pos;
				rig.transform.rotation = backup.rot;
			}
			CollisionEventDetector ced = rig.gameObject.GetComponent<CollisionEventDetector>();
			if(ced != null)
			{
				ced.OnReset();
			}
		}
	}

	/// <summary>
	/// Adds a detector to each tagged object that has none yet.
	/// </summary>
	private void InitCollisionEventDetectors()
	{
		for(int i = 0; i < allRigidbody.Length; i++)
		{
			Rigidbody rig = allRigidbody[i];
			if(rig.gameObject.GetComponent<CollisionEventDetector>() != null) continue;
			// The four listed tags get a detector; bodies with any other tag get none.
			switch(rig.gameObject.tag)
			{
			case "StageObject_WoodBox":
			case "StageObject_Barrel":
				// add component
				rig.gameObject.AddComponent<CollisionEventDetector>();
				break;
			case "StageObject_Fence":
			case "StageObject_Poll":
				// add component
				rig.gameObject.AddComponent<CollisionEventDetector>();
				break;
			}
		}
	}

	private void FixedUpdate()
	{
		fixedUpdateCnt++;
		if (SingletonMonoBehaviour<GameMgr>.Instance.state == GameState.InGame)
		{
			updateDisableFarRigidObject();
			updateDisableFarHuman();
			updateDisableFarCar();
			updateDisableFarStageObject();
		}
	}

	private void disableAllFarObject(){
		for (int num = 0; num < allRigidbody.Length; num++){
			Rigidbody p = allRigidbody[num];
			// IsInPlayer is called with 150 for props, while humans, cars and stage objects use
			// 100. Active props are slept so they start at rest.
			bool active = SingletonMonoBehaviour<PlayerMgr>.Instance.IsInPlayer(p.transform, 150, true);
			p.gameObject.SetActive(active);
			if(active){
				p.Sleep();
			}
		}
	}

	private void updateDisableFarRigidObject()
	{
		for(int i = 0; i < 100 && allRigidbody.Length > 0; i++)
		{
			// Step n checks indices n*100 to n*100+99 modulo the count: with 250 props, step 3
			// checks 50 to 149. With fewer than 100 props some are checked twice in one step.
			Rigidbody p = allRigidbody[(fixedUpdateCnt*100+i)%allRigidbody.Length];
			// Only sleeping props are shown or hidden, so a prop in motion is never switched off
			// by this pass.
			if(p.IsSleeping())
			{
				bool active = SingletonMonoBehaviour<PlayerMgr>.Instance.IsInPlayer(p.transform, 150, true);
				bool prevActive = p.gameObject.activeSelf;
				p.gameObject.SetActive(active);
				// A prop switched back on is put to sleep so it resumes at rest.
				if(!prevActive && active){
					p.Sleep();
				}
			}
		}
	}

	private void initHumanSpawnPos(){
		humanSpawnPoss = FindObjectsOfType<HumanSpawnData>();
	}

	private void SpawnAllHuman(){
		foreach(HumanSpawnData p in humanSpawnPoss){
			humanList.Add(SpawnOneHuman(p));
		}
	}

	private Human SpawnOneHuman(HumanSpawnData spawnData){
		Human h = Instantiate(humanPrefab);
		h.transform.position = spawnData.transform.position;
		h.SetHumanType(spawnData);
		return h;
	}

	private void DestroyAllHuman(){
		foreach(Human p in humanList){
			GameObject.Destroy(p.gameObject);
		}
		humanList.Clear();
	}

	/// <summary>
	/// Ten humans per step; none on a stage without humans.
	/// </summary>
	private void updateDisableFarHuman(){
		for(int i = 0; i < 10 && humanList.Count > 0; i++)
		{
			Human p = humanList[(fixedUpdateCnt*10+i)%humanList.Count];
			bool active = SingletonMonoBehaviour<PlayerMgr>.Instance.IsInPlayer(p.transform, 100, true);
			// Humans are set active on every check, with no near or far callbacks.
			p.gameObject.SetActive(active);
		}
	}

	private void initEnemyCarSpawnPos(){
		enemyCarSpawnPoss = FindObjectsOfType<EnemyCarSpawnData>();
	}

	private void SpawnAllCar(){
		foreach(EnemyCarSpawnData p in enemyCarSpawnPoss){
			enemyCarList.Add(spawnOneEnemyCar(p));
		}
	}

	private EnemyCar spawnOneEnemyCar(EnemyCarSpawnData data){
		EnemyCar p = Instantiate(enemyCarPrefab);
		p.transform.position = data.transform.position;
		p.transform.rotation = data.transform.rotation;
		p.Init(data);
		return p;
	}

	private void DestroyAllCar(){
		foreach(EnemyCar p in enemyCarList){
			GameObject.Destroy(p.gameObject);
		}
		enemyCarList.Clear();
	}

	private void updateDisableFarCar(){
		for(int i = 0; i < 1 && enemyCarList.Count > 0; i++)
		{
			EnemyCar p = enemyCarList[(fixedUpdateCnt*1+i)%enemyCarList.Count];
			bool nowActive = SingletonMonoBehaviour<PlayerMgr>.Instance.IsInPlayer(p.transform, 100, true);
			bool prevActive = p.gameObject.activeSelf;
			// Cars change state and get OnEnableOnNear or OnDisableOnFar only when their activity
			// actually flips.
			if(nowActive != prevActive)
			{
				p.gameObject.SetActive(nowActive);
				if(nowActive)
				{
					p.OnEnableOnNear();
				}
				else
				{
					p.OnDisableOnFar();
				}
			}
		}
	}

	private void initStageObjects()
	{
		if(stageObjectList == null)
		{
			// Found once and reused by later titles and retries; Initialize clears this to force a
			// new search.
			stageObjectList = FindObjectsOfType<StageObjectBase>();
		}
		foreach(StageObjectBase p in stageObjectList)
		{
			p.Init();
		}
		// After Init, every stage object gets a full visibility pass with its near or far
		// callback, so each starts in the right state.
		disableAllFarStageObject();
	}

	private void endStageObjects()
	{
		foreach(StageObjectBase p in stageObjectList)
		{
			p.End();
		}
	}

	/// <summary>
	/// One stage object per step, same round-robin as cars; none on a stage without them.
	/// </summary>
	private void updateDisableFarStageObject()
	{
		for(int i = 0; i < 1 && stageObjectList.Length > 0; i++)
		{
			StageObjectBase p = stageObjectList[(fixedUpdateCnt*1+i)%stageObjectList.Length];
			bool nowActive = SingletonMonoBehaviour<PlayerMgr>.Instance.IsInPlayer(p.transform, 100, true);
			bool prevActive = p.gameObject.activeSelf;
			if(nowActive != prevActive)
			{
				p.gameObject.SetActive(nowActive);
				if(nowActive)
				{
					p.OnEnableOnNear();
				}
				else
				{
					p.OnDisableOnFar();
				}
			}
		}
	}

	private void disableAllFarStageObject()
	{
		for(int i = 0; i < stageObjectList.Length; i++)
		{
			StageObjectBase p = stageObjectList[i];
			bool nowActive = SingletonMonoBehaviour<PlayerMgr>.Instance.IsInPlayer(p.transform, 100, true);
			p.gameObject.SetActive(nowActive);
			if(nowActive)
			{
				p.OnEnableOnNear();
			}
			else
			{
				p.OnDisableOnFar();
			}
		}
	}

	private void initGroundData(){
		GameObject g = GameObject.FindWithTag("StageObject_Soil");
		if(g){
			BoxCollider box = g.GetComponent<BoxCollider>();
			// Example: transform y 0, collider center y 0.5 and height 2 give a top of 0 + 0.5 + 1
			// = 1.5.
			groundTopPosY = g.transform.position.y + box.center.y + (box.size.y / 2f);
		}else{
			Debug.LogError("Cannnot find ground gameobject");
		}
	}

	public float GetGroundTopPosY(){
		return groundTopPosY;
	}

	public Sprite GetStageThumbnail(int index){
		// An index outside the array throws.
		return StageThumnails[index];
	}

	public Sprite GetStageLockThumbnail(int index){
		return StageLockThumnails[index];
	}

	public bool GetStageUnlock(int index){
		// Stage 0 is always unlocked; the others read their flag from the save.
		if(index == 0){
			return true;
		}
		return SingletonMonoBehaviour<SaveMgr>.Instance.LoadStageUnlock(index);
	}

	/// <summary>
	/// Rebuilds every cache from the current scene: each field is set to null so the null check
	/// after it always passes, and both spawn lists are cleared before respawning.
	/// </summary>
	public void Initialize(){
		humanList.Clear();
		enemyCarList.Clear();

		allRigidbody = null;
		if(allRigidbody == null)
		{
			initAllDynamicObject();
		}
		initGroundData();
		InitCollisionEventDetectors();
		humanSpawnPoss = null;
		if(humanSpawnPoss == null){
			initHumanSpawnPos();
		}
		enemyCarSpawnPoss = null;
		if(enemyCarSpawnPoss == null){
			initEnemyCarSpawnPos();
		}
		SpawnAllHuman();
		SpawnAllCar();
		
		stageObjectList = null;
		initStageObjects();

		Debug.Log("StageMgr Initialize finish!");
	}
}
