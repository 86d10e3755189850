using UnityEngine;
using System.Collections.Generic;

public delegate void FUNC0(); // does not contain any param and no return

/// <summary>
/// Lazy singleton that is not a component. Timers only advance while something calls Update.
/// </summary>
public class Scheduler
{
	private static Scheduler mInstance = null;
	
	class ScheduleObject
	{
		//  fraction of time
		public float _Time;
		/// <summary>
		/// Reset to 0 on firing, so any time past _Time is lost.
		/// </summary>
		public float _ElapsedTime;
		/// <summary>
		/// 0 repeats forever. A positive value counts down and the entry is removed at 0.
		/// </summary>
		public int _Count;
		public int _Id;
		public FUNC0 _FunctionToCall;
	}
	
	private List<ScheduleObject> mScheduledObjects = null;
	private int mTotalScheduledObjects = 0;

	
	private Scheduler()
	{
		mScheduledObjects = new List<ScheduleObject>();
	}
	
	static public Scheduler pInstance
	{
		get{
			if(mInstance == null)mInstance = new Scheduler();			
			return mInstance;
			
		}
	}
	
	public void Flush()
	{
		if(mScheduledObjects != null)mScheduledObjects.Clear();
	}
	
	public void Update()
	{
		for(int i = 0; i < mScheduledObjects.Count; ++i)
		{
			ScheduleObject obj = mScheduledObjects[i];
			// Uses scaled time, so a zero timeScale stops every timer.
			obj._ElapsedTime += Time.deltaTime;
			if(obj._ElapsedTime >= obj._Time)
			{
				obj._ElapsedTime = 0;
				if(obj._FunctionToCall != null)
				{
					obj._FunctionToCall();					
				}
				if(obj._Count > 0)
				{
					--obj._Count;								
					if(obj._Count == 0) {
						mScheduledObjects.RemoveAt(i);
						--i;
						// Returns after a removal, so later entries wait until the next frame.
						return;
					}
				}
			}	
		}
	}
	
	/// <returns>
	/// Id of this schedule, Use it when invoke Cancel on this
	/// </returns>
	/// <param name='delay'>
	/// Delay after each call in fraction of seconds
	/// </param>
	/// <param name='funcToCall'>
	/// Function to call
	/// </param>
	/// <param name='count'>
	/// Number of times the function to be called. 
	/// Put it to zero for infinite number of called
	/// </param>
	public int Schedule(float delay, FUNC0 funcToCall, int count)
	{
		ScheduleObject sc = new ScheduleObject();
		sc._Time = delay;
		sc._FunctionToCall = funcToCall;
		sc._ElapsedTime = 0;
		sc._Count = count;
		// Ids only increase. Flush does not reset the counter, so ids are never reused.
		sc._Id = mTotalScheduledObjects++;
		mScheduledObjects.Add(sc);
		return sc._Id;
	}
	
	/// <summary>
	/// Cancel the schedule for given id
	/// </summary>
	/// <param name='id'>
	/// schedule id
	/// </param>
	public bool Cancel(int id)
	{
		// Returns false if the schedule already finished or was flushed.
		for(int i = 0; i < mScheduledObjects.Count; ++i)
		{
			ScheduleObject sc = mScheduledObjects[i];
			if(sc._Id == id)
			{
				mScheduledObjects.RemoveAt(i);
				Debug.LogError("Removed : " + sc._FunctionToCall);
				return true;
			}
		}
		return false;
	}
}
