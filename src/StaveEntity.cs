using UnityEngine;

public class StaveEntity : MonoBehaviour {

	public Transform[] notes;

	/// <summary>
	/// Puts the 14 note yaw angles into 0–360 and returns the note nearest 200 degrees.
	/// </summary>
	public int FindForward()
	{
		float[] maxArray = new float[14];
		for(int i=0; i < 14; i ++) {
			float num = notes[i].eulerAngles.y%360;
			if(num < 0){
				num += 360;
			}
			maxArray[i] = num;
		}
		int index = FindNearest(maxArray, 0, 13, 200);
		
		return index;
	}

	public float GetNotePosY(int index)
	{
		if (index < 10) {
			// Indices 0–9 go up from index 9 and 10–13 go up from the base. Each step is 9/14 of a
			// unit, so 14 notes fill one 9-unit turn.
			return transform.position.y + Mathf.Abs(index-9)*((float)9/14);
		}
		else {
			return transform.position.y + (index-10)*((float)9/14);
		}
	}

	/// <summary>
	/// 二分查找 找到最近的角度的 索引
	/// </summary>
	/// <returns>The nearest.</returns>
	/// <param name="array">Array.</param>
	/// <param name="start">Start.</param>
	/// <param name="end">End.</param>
	/// <param name="num">Number.</param>
	int FindNearest(float[] array, int start, int end, float num) 
	{
		// Returns m if it is closer than the nearest of each half. Otherwise it picks the nearer of
		// the two halves, so it works even when the array is not sorted.
		int m = (start + end)/2;
		if(start >= end) {
			return start;
		}
		int foreResult = FindNearest(array, start, m-1, num); //get targetidx recursively
		int nextResult = FindNearest(array, m+1, end, num); //get targetidx recursively
		float midValue = array[m];
		float beValue = array[foreResult];
		float bfValue = array[nextResult];
		float mDistance = Mathf.Abs(num - midValue);
		float beDistance = Mathf.Abs(num - beValue);
		float bfDistance = Mathf.Abs(num - bfValue);

		if (mDistance < beDistance && mDistance < bfDistance){
			return m;
		}

		if(beDistance < bfDistance) {
			return foreResult;
		}else{
			return nextResult;
		}
	}
}
