/*
 * Produces shuffled integer lists and a shuffled list of a transform's descendants by repeatedly
 * drawing a random remaining element and removing it from a working pool. The two count-based
 * Range overloads refill the pool when it empties, dropping the value just drawn so the refill
 * cannot start with a repeat. They then log the result with Debug.LogError and pause the editor
 * via Debug.Break if two neighbours match.
 */
using UnityEngine;
using System.Collections.Generic;

public class RandomSequence
{
	/// <summary>
	/// Generate random sequence for given range.
	/// </summary>
	/// <param name="min">
	/// Minimum number of sequence. Included.
	/// </param>
	/// <param name="max">
	/// Max number of sequence. Not included.
	/// </param>
	public static List<int> Range(int min, int max)
	{
		// An invalid range only logs and pauses; with min equal to max the method goes on and
		// returns an empty list.
		if(min >= max)
		{
			Debug.LogError("min has to be less than max");
			Debug.Break();
		}
		
		int count = max-min;
		
		List<int> sequence = new List<int>(count);
		List<int> outSequence = new List<int>(count);
		
		for(int i = min; i < max; ++i)
		{
			sequence.Add(i);
		}
		
		for(int i = 0; i < count; ++i)
		{
			// Each pass picks from the values still left, so every value appears once; min 3 and
			// max 6 yield some order of 3, 4 and 5.
			int index = UnityEngine.Random.Range(0, sequence.Count);
			outSequence.Add(sequence[index]);
			sequence.RemoveAt(index);
		}
		return outSequence;
	}


	
	public static List<Transform> RandomizedChildren(Transform parent)
	{
		// The parent's own Transform is assumed to come first in this list and is dropped, leaving
		// all descendants, not only direct children.
		List<Component> children = new List<Component>(parent.GetComponentsInChildren(typeof(Transform)));
		if(children.Count>0) // remove parent from the list
			children.RemoveAt(0);
		List<Transform> outTrans = new List<Transform>(children.Count);
		int count  = children.Count;
		for(int i = 0; i < count; ++i)
		{
			int index = UnityEngine.Random.Range(0, children.Count);
			outTrans.Add(children[index].transform);
			children.RemoveAt(index);
		}
		return outTrans;
	}
	
	/// <summary>
	/// Generate random sequnce for the given range.
	/// </summary>
	/// <param name="min">
	/// Low Range. Included
	/// </param>
	/// <param name="max">
	/// Higher Range. Not included.
	/// </param>
	/// <param name="count">
	/// Total Sequence cout. Avoidng consecutive any int.
	/// </param>
	public static List<int> Range(int min, int max, int count)
	{
		if(min >= max)
		{
			Debug.LogError("min has to be less than max");
			Debug.Break();
		}
		int sequeceCount = max-min;
		
		List<int> sequence = new List<int>(sequeceCount);
		List<int> outSequence = new List<int>(count);
		
		for(int i = min; i < max; ++i)
		{
			sequence.Add(i);
		}
		
		for(int i = 0; i < count; ++i)
		{
			int index = UnityEngine.Random.Range(0, sequence.Count);
			int val = sequence[index];
			outSequence.Add(val);
			sequence.RemoveAt(index);
			// An empty pool is rebuilt from the full range minus val; with min 0, max 3 and draws
			// 2, 0, 1, the refill holds 0 and 2.
			if(sequence.Count == 0)
			{
				for(int j = min; j < max; ++j)
				{
					sequence.Add(j);
				}
				for(int k = 0; k < sequence.Count; ++k)
				{
					if(val == sequence[k])
					{
						sequence.RemoveAt(k);					
					}
				}
			}
		}
		// The whole sequence is logged as one comma-separated line on every call.
		string text = "";
		for(int i =0 ; i < outSequence.Count; ++i)
		{
			text += outSequence[i] + ", ";
		}
		Debug.LogError(text);
		int lastNum = -1;
		for(int i = 0; i < outSequence.Count; ++i)
		{
			if(outSequence[i] == lastNum)
			{
				Debug.LogError("Two consecutive nums are same");
				Debug.Break();
			}
			else lastNum = outSequence[i];
		}
		return outSequence;
	}
	
	/// <summary>
	/// Same scheme as the overload above, but the pool is the caller's list, which is only read
	/// here.
	/// </summary>
	public static List<int> Range(int count, ref List<int> inRandSeq)
	{
		int sequeceCount = inRandSeq.Count;
		
		List<int> sequence = new List<int>(sequeceCount);
		List<int> outSequence = new List<int>(count);
		
		sequence.AddRange(inRandSeq);
		
		for(int i = 0; i < count; ++i)
		{
			int index = UnityEngine.Random.Range(0, sequence.Count);
			int val = sequence[index];
			outSequence.Add(val);
			sequence.RemoveAt(index);
			if(sequence.Count == 0)
			{				
				sequence.AddRange(inRandSeq);
				
				for(int k = 0; k < sequence.Count; ++k)
				{
					if(val == sequence[k])
					{
						sequence.RemoveAt(k);
						// Stepping k back rechecks the shifted slot, so every copy of val is
						// dropped when inRandSeq holds duplicates.
						--k;					
					}
				}
			}
		}		
		string text = "";
		for(int i =0 ; i < outSequence.Count; ++i)
		{
			text += outSequence[i] + ", ";
		}
		Debug.LogError(text);
		int lastNum = -1;
		for(int i = 0; i < outSequence.Count; ++i)
		{
			if(outSequence[i] == lastNum)
			{
				Debug.LogError("Two consecutive nums are same");
				Debug.Break();
			}
			else lastNum = outSequence[i];
		}
		return outSequence;
	}
}
