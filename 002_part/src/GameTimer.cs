/*
 * Keeps a master clock that adds the frame time on each Update while active, plus a list of
 * indexed stopwatches that each add the same frame delta while they are individually active. A
 * stopwatch with a positive completion time runs its callback once when reached, then stays marked
 * as fired until EnableAFunction clears the flag. Callers get an index from RequestNewTimer and
 * pass it to the per-index methods, which ignore an invalid index or return -5 or false for it.
 * Stopwatches only advance while the master clock runs, so StartTimer or ResumeTimer must be
 * called first. A separate coroutine path runs one delegate once after a delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameTimer : MonoBehaviour
{
	public delegate void TimedFunction();

	private class Stopwatch
	{
		private TimedFunction onTimeComplete;
		private float watch;
		private float timeToStartFunc;
		private bool funcIsActive;
		private bool isActive;
		
		public Stopwatch(TimedFunction _oTC)
		{
			onTimeComplete = _oTC;
			watch = 0f;
			// A value of -1 means no completion time; Update only fires the callback when this is
			// above zero.
			timeToStartFunc = -1.0f;
			isActive = false;
			funcIsActive = false;
		}
		public float Watch
		{
			get{ return watch; }
			set{ watch = value; }
		}
		public float TimeToStartFunc
		{
			get{ return timeToStartFunc; }
			set{ timeToStartFunc = value; }
		}
		public TimedFunction OnTimeComplete
		{
			get{ return onTimeComplete; }
			set{ onTimeComplete = value; }
		}
		public bool IsActive
		{
			get{ return isActive; }
			set{ isActive = value; }
		}
		public bool FuncIsActive
		{
			get{ return funcIsActive; }
			set{ funcIsActive = value; }
		}
	}

	private bool isActive;


	private float currentTime;
	private float deltaTime;

	private List<Stopwatch> timerList;

	#region Accessors
	public float CurrentTime{ get { return currentTime; } set { currentTime = value; } }
	public bool IsActive{ get { return isActive; } set { isActive = value; } }
	public float DeltaTime{ get { return deltaTime; } }

	public TimedFunction functionToTime;

	#endregion

	// Use this for initialization
	void Awake()
	{
		timerList = new List<Stopwatch>();
	}

	void Start ()
	{
		name = "GameTimer";
	}

	public int RequestNewTimer(TimedFunction _onComplete, bool _isActiveNow)
	{
		Stopwatch newStopwatch = new Stopwatch(_onComplete);
		newStopwatch.IsActive = _isActiveNow;
		timerList.Add(newStopwatch);

		// The list is only appended to, so each returned index stays valid; the first call returns
		// 0.
		return timerList.Count - 1;	// Return this timer's index
	}

	#region Updaters
	// Update is called once per frame
	void Update ()
	{
		// Cleared each frame so DeltaTime reads 0 while the master clock is paused.
		deltaTime = 0f;

		if (isActive)
		{
			// Update main timer
			deltaTime = Time.deltaTime;
			currentTime += deltaTime;

			for(int i = 0; i < timerList.Count; ++i)
			{
				if (timerList[i].IsActive)
				{
					timerList[i].Watch += deltaTime;

					// With a completion time of 2.0, a watch at 1.98 plus a delta of 0.03 gives
					// 2.01 and fires; setting FuncIsActive then blocks repeats.
					if (timerList[i].TimeToStartFunc > 0f && 
						timerList[i].FuncIsActive == false &&
						timerList[i].Watch >= timerList[i].TimeToStartFunc)
					{
						timerList[i].OnTimeComplete();
						timerList[i].FuncIsActive = true;
					}
				}
			}
		}
	}

	#endregion Updaters



	#region basicFunctions

	public void StartTimer()
	{
		isActive = true;
		currentTime = 0f;
	}

	public void ResetTimer()
	{
		isActive = false;
		currentTime = 0f;
	}

	public void PauseTimer()
	{
		isActive = false;
	}

	public float PauseATime(int _index)
	{
		// -5 is returned when the index is out of range.
		float ret = -5f;
		if (IsTimerIndexValid(_index))
		{
			timerList[_index].IsActive = false;
			ret = timerList[_index].Watch;
		}
		return ret;
	}

	public void ResumeTimer()
	{
		isActive = true;
	}

	public float GetATime(int _index)
	{
		float ret = -5f;
		if (IsTimerIndexValid(_index))
		{
			ret = timerList[_index].Watch;
		}
		return ret;
	}

	public void EnableAFunction(int _index, bool _enable)
	{
		if (IsTimerIndexValid(_index))
		{
			timerList[_index].FuncIsActive = _enable;
		}
	}

	public void AlterATime(int _index, float _increaseBy)
	{
		// Paused stopwatches ignore the adjustment.
		if (IsTimerIndexValid(_index) && timerList[_index].IsActive)
		{
			timerList[_index].Watch += _increaseBy;
		}
	}

	public void StartATime(int _index)
	{
		if (IsTimerIndexValid(_index))
		{
			timerList[_index].Watch = 0f;
			timerList[_index].IsActive = true;
		}
	}

	public void SetTimeComplete(int _index, float _time)
	{
		if (IsTimerIndexValid(_index))
		{
			timerList[_index].TimeToStartFunc = _time;
		}
	}

	public bool IsATimerActive(int _index)
	{
		bool isActive = false;
		if (IsTimerIndexValid(_index))
		{
			isActive = timerList[_index].IsActive;
		}

		return isActive;
	}

	public void ResetATime(int _index)
	{
		if (IsTimerIndexValid(_index))
		{
			timerList[_index].Watch = 0f;
			timerList[_index].IsActive = false;
		}
	}

	public void SetTimedFunction(TimedFunction _inFunc, float _timeToWait)
	{
		functionToTime = _inFunc;
		// Both coroutines call whatever functionToTime holds when they finish, so a second call
		// before the first delay ends replaces the delegate for both.
		StartCoroutine(ExecuteTimedFunc(_timeToWait));
	}


	public string GetHumanReadableTime()
	{
		string humanTimer;

		// Truncates to whole seconds: 125.7 becomes 125, giving "2:05".
		int minutes = (int)currentTime / 60;
		int seconds = (int)currentTime % 60;
		humanTimer = minutes.ToString() + ":" + seconds.ToString("00");

		return humanTimer;
	}

	IEnumerator ExecuteTimedFunc(float _timeToWait)
	{
		yield return new WaitForSeconds(_timeToWait);
		functionToTime();
	}

	#endregion basicFunctions

	bool IsTimerIndexValid(int _index)
	{
		// Valid indices run from 0 to Count - 1.
		return (_index > -1 && _index < timerList.Count);
	}
}
