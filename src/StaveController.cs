/*
 * Keeps a short column of pooled stave cylinders beside the platform, each one 9 units below the
 * one before. BornCylinders places the first ones from a platform cylinder's transform.
 * MoveCylinders adds cylinders below, drops the oldest ones down to three, lights one note and
 * restarts the spin. Update runs the 0.55 s spin and a colour and scale pulse on the shared beMat.
 * Every entry point returns early in Endless mode, when isShowStaveNote is off, or when the AB
 * test hides the stave.
 */
using UnityEngine;
using System.Collections.Generic;

public class StaveController : MSingleton<StaveController> {

	public Transform parent;
	/// <summary>
	/// cylinders and staveEntities are parallel, oldest and highest first, so every add and remove
	/// must touch both lists at the same index.
	/// </summary>
	List<Transform> cylinders = new List<Transform>();
	List<StaveEntity> staveEntities = new List<StaveEntity>();
	Vector3 oriPos;

	public Material mat;
	public Material beMat;
	public bool isShowStaveNote;

	bool isRotate;
	float rotateTime;
	float rotateSpeed;

	public Color noteColor = Color.yellow;
	public string shaderColorName = "_Color";
	bool isChangeColor;
	Renderer changeColorRenderer;
	float changeColorTime;
	float changeColorScale;
	Color changeColor;
	List<Renderer> changeColorMats = new List<Renderer>();

	public bool isShowFew = true;
	/// <summary>
	/// Added to the platform's y every time it is compared with cylinder heights.
	/// </summary>
	float currPlatformOffset = -15f;

	void Awake()
	{
		base.Awake();
		if (parent == null) {
			parent = transform;
		}
	}
	/// <summary>
	/// 用平台的cylinder的位置和向量来生成cylinder条
	/// </summary>
	/// <param name="cylinderTrans">Cylinder transform.</param>
	public void BornCylinders(Transform cylinderTrans)
	{
		if(GameController.CurrGameType == GameType.Endless){return;}
		if(!isShowStaveNote){return;}
		if(!ABTest.IsShowStave()){return;}
		if (isShowFew && cylinders.Count != 0) {
			// Example: platform y 20 gives a reference point of 5. With the last cylinder at 3 the
			// gap is 2, which is over 1, so nothing is added.
			if((PlatformManager.GetCurrPlatformPos().y) + currPlatformOffset - cylinders[cylinders.Count-1].position.y > 1){
				return;
			}
		}
		// This method never builds more than three cylinders.
		if (cylinders.Count > 2) {
			return;
		}
		Transform cylinder = PoolController.Instance.SpawnItem(GetStaveCylinderName(), "Pool_Note");
		cylinder.parent = parent;
		cylinder.localScale = Vector3.one;
		if (cylinders.Count == 0) {
			// The first cylinder sits 9 units above the given transform; each later one goes 9
			// below the last.
			cylinder.position = cylinderTrans.position + Vector3.up *9;
		}
		else {
			cylinder.position = cylinders[cylinders.Count-1].position + Vector3.down*9;
		}
		cylinder.rotation = cylinderTrans.rotation;
		cylinders.Add(cylinder);
		oriPos = cylinders[0].position;
		staveEntities.Add(cylinder.GetComponent<StaveEntity>());
	}
	string GetStaveCylinderName()
	{
		// Random.Range with ints excludes the maximum, so index is 0 to 3 and picks one of four
		// prefabs.
		int index = Random.Range(0,4);
		if(index == 0){
		 	return "PoolManager/Note/cylinder_stave";
		}else if(index == 1){
			return "PoolManager/Note/cylinder_stave1";
		}else if(index == 2){
			return "PoolManager/Note/cylinder_stave2";
		}else {
			return "PoolManager/Note/cylinder_stave3";
		}
	}

	/// <summary>
	/// 找到光圈 并旋转  GameManage调用
	/// </summary>
	public void MoveCylinders()
	{
		if(GameController.CurrGameType == GameType.Endless){return;}
		if(!isShowStaveNote){return;}
		if(!ABTest.IsShowStave()){return;}
		if (isShowFew) {
			CheckBornNew ();
		}
		// The column is topped up before it is trimmed, so the last entry is still the lowest
		// cylinder when FindLightNote reads it.
		DespawnTooHigh();
		FindLightNote();
		isRotate = false;
		StartRotate();
	}
	void DespawnTooHigh()
	{
		// Recurses, removing the oldest cylinder each time, until three remain.
		if(cylinders.Count > 2){
			Transform cylinder = cylinders[0];
			cylinders.RemoveAt(0);
			staveEntities.RemoveAt(0);
			PoolManager.Pools["Pool_Note"].Despawn(cylinder);
			DespawnTooHigh();
		}
	}
	void CheckBornNew(int count = 0)
	{
		if(GameController.CurrGameType == GameType.Endless){return;}
		if(!isShowStaveNote){return;}
		if(!ABTest.IsShowStave()){return;}
		// Needs at least one cylinder. Each new cylinder is 9 lower, so the gap grows by 9 per
		// call until it reaches 3; e.g. a gap of -5 adds one cylinder (gap 4) and stops.
		if((PlatformManager.GetCurrPlatformPos().y) +currPlatformOffset - cylinders[cylinders.Count-1].position.y < 3){
			Transform cylinder = PoolController.Instance.SpawnItem(GetStaveCylinderName(), "Pool_Note");
			cylinder.parent = cylinders[cylinders.Count-1].parent;
			cylinder.localScale = Vector3.one;
			cylinder.position = cylinders[cylinders.Count-1].position + Vector3.down*9;
			cylinder.rotation = cylinders[cylinders.Count-1].rotation;
			cylinders.Add(cylinder);
			staveEntities.Add(cylinder.GetComponent<StaveEntity>());
			CheckBornNew();
		}
	}
	
	public void DespawnAllCylinders()
	{
		isChangeColor = false;
		// Every lit note goes back to white, the base material and unit scale before the cylinders
		// return to the pool.
		for(int i=0; i < changeColorMats.Count; i++){
			changeColorMats[i].material.SetColor(shaderColorName, Color.white);
			changeColorMats[i].material = mat;
			changeColorMats[i].transform.localScale = Vector3.one;
		}
		changeColorMats.Clear();
		isRotate = false;
		for(int i=0; i < cylinders.Count; i++){
			PoolManager.Pools["Pool_Note"].Despawn(cylinders[i]);
		}
		cylinders.Clear();
		staveEntities.Clear();
	}
	
	void FindLightNote()
	{
		// StaveEntity.FindForward gives the index of the note on the lowest cylinder whose world y
		// angle is nearest 200 degrees. The same index is then used on the cylinder chosen below.
		StaveEntity entity = staveEntities[staveEntities.Count-1];
		int fNoteindex = entity.FindForward();
		float fNotePosY = entity.notes[fNoteindex].position.y;
		float platformY = (PlatformManager.GetCurrPlatformPos().y) + currPlatformOffset;

		// Example: reference y 10 and note y 1 give 1 whole cylinder and a remainder of 0. That is
		// below 8.5, so the count becomes 2; with three entities, index 2-2 = 0 is the topmost
		// cylinder.
		int oriCircleNum = (int)((platformY - fNotePosY)/9);
		float yPos = (platformY - fNotePosY)%9;

		if (fNotePosY > platformY + 0.5f) {
			oriCircleNum = oriCircleNum;
		}
		else if(yPos < 8.5f){
			oriCircleNum += 1;
		}else{
			oriCircleNum += 2;
		}

		//count 最终的居平台中间的 实际的圈数
		int count = Mathf.Min(staveEntities.Count-1 - oriCircleNum, staveEntities.Count-1);
		count = Mathf.Max(0, count);
		Transform nextNote = staveEntities[count].notes[fNoteindex];
		StartChangeColor(nextNote.renderer);
	}

	void Update()
	{
		if (isRotate) {
			// For 0.4 s the speed is lerped toward 65 degrees per second, fully reached once
			// rotateTime passes 0.15. For the next 0.15 s it eases back to 0. The parent turns by
			// negative y and rises 0.025 units per degree turned.
			if(rotateTime <= 0.4f){
				rotateTime += Time.deltaTime;
				rotateSpeed = Mathf.Lerp(rotateSpeed, 65, rotateTime/0.15f);
				parent.localEulerAngles += Vector3.down*Time.deltaTime*rotateSpeed;
				parent.localPosition += Vector3.up*Time.deltaTime*rotateSpeed*0.025f;
			}else if(rotateTime <= 0.55f){
				rotateTime += Time.deltaTime;
				rotateSpeed = Mathf.Lerp(rotateSpeed, 0, (rotateTime-0.4f)/0.15f);
				parent.localEulerAngles += Vector3.down*Time.deltaTime*rotateSpeed;
				parent.localPosition += Vector3.up*Time.deltaTime*rotateSpeed*0.025f;
			}else{
				isRotate = false;
			}
		}
		if (isChangeColor) {
			// The highlight uses the same timing: colour toward noteColor and x/y scale toward 1.3
			// for 0.4 s, then back to white and scale 1 over 0.15 s.
			if(changeColorTime <= 0.4f){
				changeColorTime += Time.deltaTime;
				changeColor = Color.Lerp(changeColor, noteColor, (changeColorTime)/0.15f);
				beMat.SetColor(shaderColorName, changeColor);

				changeColorScale = Mathf.Lerp(changeColorScale, 1.3f, (changeColorTime)/0.15f);
				changeColorRenderer.transform.localScale = Vector3.right*changeColorScale + Vector3.up*changeColorScale + Vector3.forward;
			}else if(changeColorTime <= 0.55f){
				changeColorTime += Time.deltaTime;
				changeColor = Color.Lerp(changeColor, Color.white, (changeColorTime-0.4f)/0.15f);
				beMat.SetColor(shaderColorName, changeColor);

				changeColorScale = Mathf.Lerp(changeColorScale, 1, (changeColorTime-0.4f)/0.15f);
				changeColorRenderer.transform.localScale = Vector3.right*changeColorScale + Vector3.up*changeColorScale + Vector3.forward;
			}else{
				// After 0.55 s the note gets back the base material and unit scale and leaves the
				// tracking list.
				beMat.SetColor(shaderColorName, Color.white);
				changeColorRenderer.material = mat;
				changeColorRenderer.transform.localScale = Vector3.one;
				changeColorMats.Remove(changeColorRenderer);
			}
		}
	}

	void StartRotate()
	{
		// Time and speed go back to zero, so a spin that is still running restarts from rest.
		isRotate = true;
		rotateTime = 0;
		rotateSpeed = 0;
	}

	void StartChangeColor(Renderer render)
	{
		// beMat is shared, so a note still lit from the last move gets its material and scale back
		// before the new highlight starts.
		if (changeColorMats.Remove(changeColorRenderer)) {
			changeColorRenderer.material = mat;
			changeColorRenderer.transform.localScale = Vector3.one;
		}
		// Every renderer that receives beMat is tracked here, so DespawnAllCylinders can restore
		// it.
		changeColorMats.Add(render);
		beMat.SetColor(shaderColorName, Color.white);
		render.material = beMat;

		isChangeColor = true;
		changeColorRenderer = render;

		changeColorTime = 0;
		changeColorScale = 1;
		changeColor = Color.white;
	}

}
