/*
 * Builds a tower of stacked layers, with a coin or chest on top, under this object. It also places
 * rings and obstacles around the base and removes layers one at a time. OnInit must supply the
 * GameControl before Born, because Born and Fall call it. Born starts the tower below its base and
 * tweens it up while spinning. During that rise State is 1, and the sequence's completion callback
 * builds the obstacles and sets State to 0, which is what IsBorned and CanShot report.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 整体建筑物的存储。
/// 
/// 目的：
/// 存储建筑物，并对建筑物进行控制，建筑物就是一层一层的模型，每一层是一个模型。
/// 
/// </summary>

public class Building : MonoBehaviour {

	/// <summary>
	/// 1 while Born's rise animation runs and 0 once it finishes; 0 is also the default before any
	/// Born.
	/// </summary>
	internal int State;
	internal int UnitMaxCount = 30;
	internal int UnitCounts;
	public GameObject circle3D;
	
	
	// 存放地面上的障碍物
	private List<GameObject> Obstacles = new List<GameObject>();
	// 环绕的障碍物
	private List<GameObject> Rings = new List<GameObject>();
	// 一层层建筑
	private Stack<GameObject> units = new Stack<GameObject>();
	private GameControl control;
	private Vector3 InitPos;
	
	public void OnInit(GameControl c) {
		this.control = c;
	}

	private void Start() {
		UnitCounts = UnitMaxCount;
	}

	private void Update() {
		if (State == 1) {
			foreach (var item in units) {
				// Layers are created inactive and only appear once the rising tower lifts them to
				// y >= -1, so buried layers stay hidden.
				item.SetActive(item.transform.position.y >= -1f);
			}
		}
	}

	// 构建单元， 这里采用的正方体拼凑而成，所以构建的时候就使用立方体，实际游戏中坐标使用圆柱坐标系的极坐标，一个角度下存放一系列的数字
	private void BuildUnit(int id) {
		string unitName = BuildingManager.Instance.GetUnitName();
		GameObject obj = BuildObject(unitName, id);
		// Only regular layers start hidden; the coin or chest on top is left active.
		obj.SetActive(false);
		obj.GetComponent<Polygon>().Init(id);
		units.Push(obj);
	}

	// 创建出建筑物
	private GameObject BuildObject(string name, int id) {
		GameObject obj = (GameObject)Instantiate(Resources.Load("prefabs/" + name));
		obj.name = name;
		// Layers are spaced 0.5 apart above this object, so id 1 sits at its position and id 30
		// sits 14.5 above it.
		obj.transform.position = transform.position + new Vector3(0, 0.5f * (id - 1), 0);
		obj.transform.parent = transform;
		obj.transform.localEulerAngles = Vector3.zero;
		return obj;
	}

	


	// ------------------------
	// 构建金币
	private void BuildCoin(int id) {
		GameObject obj = BuildObject("coin", id);
		units.Push(obj);
	}
	
	/// <summary>
	/// 构建宝箱
	/// </summary>
	/// <param name="id"></param>
	private void BuildBox(int id) {
		GameObject obj = BuildObject("box", id);
		units.Push(obj);
	}

	#region Delete

	// ---------------------
	private float GetDuration(ObstacleItem cfg) {
		float leftDuration = 1.5f;
		// Gives 1.5 unless otherCircleSameSpeed is 1 and the random draw is even, in which case a
		// value from 1.5 up to 2 is chosen.
		if (cfg.otherCircleSameSpeed == 1) { 
			if (Utils.RandomNum(0, 100) % 2 == 0) {
				leftDuration = Random.Range(1.5f, 2f);
			}
		} else if (cfg.otherCircleSameSpeed == 1) {
			if (Utils.RandomNum(0, 100) % 2 == 0) {
				leftDuration = Random.Range(1.5f, 2f);
			}
		}
		
		return leftDuration;
	}

	private void BuildRings(int circleNum) {
        for (int i = 0; i < circleNum; i++) {
            GameObject obj = (GameObject)Instantiate(Resources.Load("prefabs/RingObject"));
            var pos = InitPos;
            pos.y += 0.01f;
            obj.transform.localPosition = pos;
            RingObject ring = obj.AddComponent<RingObject>();
            // Ring i gets the values 3.7 + (2 - i) * 0.7 and 4.1 + (2 - i) * 0.7: i=0 gives 5.1
            // and 5.5, and i=2 gives 3.7 and 4.1.
            ring.baseObjects(3.7f + (2 - i) * 0.7f, 4.1f + (2 - i) * 0.7f, 0, 0);
            Rings.Add(obj);
        }

        circle3D.GetComponent<Circle3D>().Radius = 3.6f + (3 - circleNum) * 0.7f;
	}


	
	private void BuildObstacle() {
        var currentRound = control.currentRound;
        var cfg = BuildingManager.Instance.GetCurrentObstaceCfg(currentRound);

        if (null == cfg) {
            Utils.Log("0-------------0" + currentRound);
            return;
        }
        // 在每个圆环内部要生成的障碍物数量
        var obstacleNum = Utils.RandomNum(cfg.obstacleMin, cfg.obstacleMax);
        
        var circleNum = cfg.circles;

        // The first pass places one obstacle per circle with offset 0. If obstacleNum is not
        // larger than circleNum, only this pass runs.
        for (int i = 0; i < circleNum; i++) {
            var obj = (GameObject)Instantiate(Resources.Load("prefabs/obstacle"));
            if (obj) {
                // Integer division narrows the angle range per obstacle. For example, angleMin 60,
                // angleMax 120 and 3 obstacles give bounds 20 and 40.
                var angleRangeIndex = Utils.RandomNum(cfg.angleMin / obstacleNum, cfg.angleMax / obstacleNum);
                obj.transform.position = InitPos;
                Obstacles.Add(obj);
                obj.GetComponent<Obstacle>().onInit(cfg, i % circleNum, angleRangeIndex, obstacleNum, 0);
                // Each obstacle starts one unit below the base and slides up into place over 1
                // second.
                obj.transform.Translate(Vector3.down);
                obj.transform.DOMove(InitPos, 1f);
            }
        }
        
        // The remaining obstacles cycle through the circles with i % circleNum and get a 180
        // offset. For example, 2 circles and 5 obstacles put obstacles 2 and 4 on circle 0 and
        // obstacle 3 on circle 1.
        for (int  i = circleNum; i < obstacleNum; i++) 
        {
            var obj = (GameObject)Instantiate(Resources.Load("prefabs/obstacle"));
            if(obj) {
                var angleRangeIndex = Utils.RandomNum(cfg.angleMin / obstacleNum, cfg.angleMax / obstacleNum);
                obj.transform.position = InitPos;
                Obstacles.Add(obj);
                obj.GetComponent<Obstacle>().onInit(cfg, i % circleNum, angleRangeIndex, obstacleNum, 180);
                obj.transform.Translate(Vector3.down);
                obj.transform.DOMove(InitPos, 1f);
            }
        }
	}
	
	
	private void BuildRings() {
		var currentRound = control.currentRound;
		var cfg = BuildingManager.Instance.GetCurrentObstaceCfg(currentRound);
		if (null == cfg) {
			return;
		}

		var circleNum = cfg.circles;
		for (int i = 0; i < circleNum; i++) {
			GameObject obj = (GameObject)Instantiate(Resources.Load("prefabs/RingObject"));
			var pos = InitPos;
			pos.y += 0.01f;
			obj.transform.localPosition = pos;
			RingObject ring = obj.AddComponent<RingObject>();
			ring.baseObjects(3.7f + (2 - i) * 0.7f, 4.1f + (2 - i) * 0.7f, 0, 0);
			Rings.Add(obj);
		}

		// Fewer circles give a wider disc: 3 circles give 3.6, and 1 circle gives 5.0.
		circle3D.GetComponent<Circle3D>().Radius = 3.6f + (3 - cfg.circles) * 0.7f;
	}
	#endregion
	
	
	private void RotateBuilding() {
		foreach (var item in units) {
			item.GetComponent<BuildingUnit>().Rotate();
		}
	}

	// --------------------------

	/// <summary>
	/// 从塔上掉落一个
	/// </summary>
	public void Fall() {
		// Because Born pushes the top item first and layer id 1 last, Pop removes the lowest
		// remaining layer, and the coin or chest goes last.
		var count = units.Count;
		if (count > 0) {
			GameObject obj = units.Pop();
			Destroy(obj);
			count--;
			control.UpdateUnitCount(count);
			
			if (count > 0) {
				// The tower moves to a local Y of -0.5 per removed layer, so the new lowest layer
				// takes the removed one's place. For example, 30 layers with 28 left moves it to
				// -1.
				transform.DOLocalMoveY(-0.5f * (UnitMaxCount - count), 0.2f);
				// With one item left only the coin or chest remains, so the obstacles are removed.
				if (count == 1) {
				    CleanObstacles();
				}
				
				return;
			} 

			// Reached only when the last item has been removed.
			control.Moving();
		}
	}

	/// <summary>
	/// 重生建筑。用buildPos坐标来创建本建筑，高度为layerNum层
	/// </summary>
	public void Born(Vector3 pos, int layerNum) {
		// Removes layers, obstacles and rings from any previous tower before building a new one.
		Clean();
		UnitMaxCount = layerNum;
		UnitCounts = UnitMaxCount;
		// 坐标设置为传入的坐标
		transform.localPosition = pos;
		InitPos = pos;
		// 为什么要计算出一个3维界面 => 主要是为了和游戏视角同方向
		circle3D.transform.localPosition = transform.localPosition;
		circle3D.transform.localEulerAngles = control.GetPaoEulerAngles() + new Vector3(0, 90, 0);
		circle3D.transform.Translate(Vector3.up * 0.01f);
			
		BuildRings();
		var posY = transform.localPosition;

		// The tower starts half a unit per layer below its base, so 30 layers start 15 lower, then
		// tweens back up to InitPos.
		posY.y -= UnitMaxCount * 0.5f;
		transform.localPosition = posY;

		Sequence mySequence;
		mySequence = DOTween.Sequence();
		mySequence.Append(
			transform.DOLocalRotate(new Vector3(0, 360 * 1, 0), Time.deltaTime * (UnitMaxCount * 1.2f),
				RotateMode.FastBeyond360).SetEase(Ease.InOutSine));
		
		mySequence.AppendCallback(() => {
            transform.localEulerAngles = new Vector3(0, 0, 0);
            control.ShowSkill(true);
            
            BuildObstacle();

            RotateBuilding();
            State = 0;
		});

		transform.DOLocalMove(InitPos, Time.deltaTime * (UnitMaxCount * 1.2f)).SetEase(Ease.InOutQuad);
		State = 1;

		// 生成单元格
		if (control.IsBoss()) {
			// The top item is pushed first, at the highest id. Layers UnitMaxCount-1 down to 1
			// follow, so the stack holds UnitMaxCount items in total.
			BuildBox(UnitMaxCount);
		} else {
			BuildCoin(UnitMaxCount);
		}
		// 创建一层一层的图形
		for (int i = UnitMaxCount - 1; i > 0; i--) {
			BuildUnit(i);
		}
		
		control.UpdateUnitCount(units.Count);
	}
	
	

	private void CleanObstacles() {
		foreach (var item in Obstacles) {
			Destroy(item);
		}
		
		Obstacles.Clear();
	}

	/// <summary>
	/// 清理环绕的障碍物
	/// </summary>
	private void CleanRings() {
		foreach (var item in Rings) {
			Destroy(item);
		}
		
		Rings.Clear();
	}

	/// <summary>
	/// 清理层层的建筑物
	/// </summary>
	private void CleanUnits() {
		while (units.Count > 0) {
			GameObject obj = units.Pop();
			Destroy(obj);
		}
	}

	public void Dispose() {
		Clean();
	}

	/// <summary>
	/// 清理开场生成的模型，包括障碍物，环绕的物体，建筑块
	/// </summary>
	private void Clean() {
		// 清理所有的建筑单元
		CleanUnits();
		// 清理所有的障碍物
		CleanObstacles();
		// 清理所有环绕的物体
		CleanRings();
	}

	/// <summary>
	/// 是否还存在并且不移动
	/// </summary>
	/// <returns></returns>
	public bool IsBorned() {
		return State == 0;
	}

	/// <summary>
	/// 是否能射击
	/// </summary>
	/// <returns></returns>
	public bool CanShot() {
		return this.IsBorned();
	}
}
