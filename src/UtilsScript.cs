/*
 * Draws catchCount distinct values from 0 to arrayCount-1 by a partial Fisher-Yates shuffle.
 */
using UnityEngine;

public class UtilsScript {

	//打乱整数数组中的元素，从中随机截取部分元素,arrayCount:随机的总体数量;catchCount:随机截取的样本数量
	public static int[] Array_RandomNoRepeatElement(int arrayCount, int catchCount)
	{
		// Asking for more values than exist logs and returns null, while a catchCount of 0 returns
		// an empty array.
		if (catchCount > arrayCount) {
			Debuger.LogError ("The Array count can't less than catchCount.");
			return null;
		}

		int[] resultArr = new int[catchCount];

		int[] tmpArr = new int[arrayCount];
		for (int i = 0; i < arrayCount; i++) {
			tmpArr [i] = i;
		}

		int randomIndex = 0;
		int randomCount = arrayCount;
		int tmpValue = 0;
		for (int i = 0; i < catchCount; i++) {
			randomIndex = Random.Range(0, randomCount);
			resultArr[i] = tmpArr [randomIndex];

			// The picked value moves to the end of the shrinking window so it cannot be drawn
			// again. Example: from [0,1,2,3,4], index 1 picks 1 and swaps it with 4, leaving
			// [0,4,2,3] to draw from.
			if(randomIndex != randomCount - 1)
			{				
				tmpValue = tmpArr[randomIndex];
				tmpArr[randomIndex] = tmpArr[randomCount-1];
				tmpArr[randomCount-1] = tmpValue;
			}
			randomCount--;

		}

		return resultArr;
	}
}
