using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Responsible for activating all the balls in correct order and maintaining the count of currently active balls.
/// </summary>
sealed class BallActivator : MonoBehaviour
{
	// Singleton related
	static BallActivator instance;
	internal static BallActivator Instance
	{
		get
		{
			if (instance != null) return instance;
			instance = FindObjectOfType(typeof(BallActivator)) as BallActivator;
			if (instance != null) return instance;
			GameObject newObject = new GameObject("BallActivator");
			instance = newObject.AddComponent<BallActivator>();
			return instance;
		}
	}

	[SerializeField]
	int activeBallLimit;
	internal int ActiveBallLimit
	{
		get { return activeBallLimit; }
	}
	
	[SerializeField]
	float ballActivationInterval;
	bool isPaused;
	float lastBallActivationTime;
	internal float BallActivationInterval
	{
		get { return ballActivationInterval; }
		set { ballActivationInterval = value; }
	}

	Vector3[] activationPositions;
	
	[SerializeField]
	List<BallBehaviour> allBalls;
	[SerializeField]
	List<BallBehaviour> initialBallOrder;
	internal List<BallBehaviour> Balls
	{
		get { return allBalls; }
		set { allBalls = value; }
	}

	internal int CurrentActiveBalls { get; set; }
	
	void OnEnable()
	{
		PopulateActivationPositions();
	}

	void PopulateActivationPositions()
	{
		// Spawn positions are taken from the list order at enable time and are indexed by that
		// order later.
		activationPositions = new Vector3[Balls.Count];
		for (int i = 0; i < Balls.Count; i++)
		{
			activationPositions[i] = Balls[i].InitialPosition;
		}
	}

	void OnDisable()
	{
		ResetBallActivator();
	}
	
	void Update()
	{	
		if (isPaused) return;
		if (IsActivationTime()) ActivateNextBall();
	}

	bool IsActivationTime()
	{
		// Strict comparison, so the next ball waits at least one full interval after the last
		// activation.
		return Time.time > (lastBallActivationTime + ballActivationInterval);
	}

	internal void ActivateNextBall()
	{
		if (!AnyBallsLeftToActivate() || IsActiveBallLimitReached()) return;
		
		GetNextBall().Activate();
		// CurrentActiveBalls is reset to zero only in InitializeAllBalls.
		CurrentActiveBalls++;
		lastBallActivationTime = Time.time;
	}
	
	internal void ResetBallActivator()
	{
		InitializeAllBalls();
	}
	
	bool AnyBallsLeftToActivate()
	{
		return GetNextBall() != null;
	}

	internal bool AnyBallsLeft()
	{
		foreach (BallBehaviour bb in Balls)
		{
			if (bb.gameObject.activeSelf) return true;
		}
		
		return false;
	}
	
	bool IsActiveBallLimitReached()
	{
		return CurrentActiveBalls >= ActiveBallLimit;
	}

	/// <summary>
	/// The first initialized ball in list order is activated next, so reordering Balls changes the
	/// activation order.
	/// </summary>
	BallBehaviour GetNextBall()
	{
		// Pass 1 : Find if nonactive balls are present in the original list.
		foreach (BallBehaviour bb in Balls)
		{
			if (bb.IsInitialized) return bb;
		}
		return null;
	}
	
	internal void InitializeNBalls(int n, bool withFlickerAnim = false)
	{
		int countOfBallsInitialized = 0;
		// In the case that game is resumed after a GameOver, some balls might not be disabled.
		// Because of this, need to factor them into the position count.
		int numberToSkip = WaitingBallCount();
		
		for (int i = 0; i < Balls.Count; i++)
		{
			BallBehaviour currentBall = Balls[i];
			// Filter out the balls that are either active or initialized.
			if (currentBall.IsInitialized || currentBall.gameObject.activeSelf) continue;
		
			// Initial count of positions = Initial count of Balls, obviously. 
			// If the count of Balls is used now, the positions count wont be same if the Balls are active at game resume.
			if (activationPositions.Length < numberToSkip + countOfBallsInitialized)
			{
				Debug.LogWarning("The position you want is beyond array limits");
				return;
			}
			
			// The Balls are arranged from top to bottom according to position.
			// So we need to traverse the positions in the same order.
			// So we minus from the end and set the new position of the ball.
			int positionIndex = (activationPositions.Length - numberToSkip - countOfBallsInitialized) - 1;
			// Filter the balls in the visible list and send them to the end of the stack.
			Balls.Remove(currentBall);
			Balls.Insert(0, currentBall);
			currentBall.Initialize(activationPositions[positionIndex]);
			
			if (withFlickerAnim) currentBall.animation.Play();
			
			countOfBallsInitialized++;
			if (countOfBallsInitialized == n) return;
		}
		
		// Reached when fewer than n balls were neither initialized nor active.
		Debug.Log("All balls activated because there were less than " + n + " balls lost");
	}

	void InitializeAllBalls()
	{
		foreach (BallBehaviour bb in Balls)
		{
			bb.Initialize();
		}
		CurrentActiveBalls = 0;
	}
	
	int WaitingBallCount()
	{
		int balls = 0;
		for (int i = 0; i < Balls.Count; i++)
		{
			if (Balls[i].gameObject.activeSelf) balls++;
		}
		
		// Active objects minus the counted active balls gives the balls that are still waiting.
		balls -= CurrentActiveBalls;
		return balls;
	}

	internal void InitializeOriginalBallList()
	{
		// Restores the activation order that InitializeNBalls rearranges.
		Balls.Clear();
		Balls.AddRange(initialBallOrder);
	}

	internal void Pause(bool toggle)
	{
		isPaused = toggle;
	}
}
